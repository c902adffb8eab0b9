using System;
using System.ComponentModel.Design;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualC.MFC;

namespace MIVAFEN
{
	/// <summary>
	/// Class for displaying resources in a dialog in a preview mode.
	/// </summary>
	public class PreviewControl : UserControl, IView, ICommandTarget 
	{
		/// <summary>
		/// This delegate is to be used in the context of resource IDs being parsed in code to 
		/// acquire their 'display for user' text.
		/// </summary>
		/// <param name="dlgName">The name of the dialog in which the resource exists</param>
		/// <param name="ctrlName">The name of the resource within the dialog</param>
		/// <returns>The 'display for user' text to be shown in SELMEVIA IDC MUI Text Changer</returns>
		public delegate string ResourceOriginalTextRequester(string dlgName, string ctrlName);


		/// <summary>
		/// Only bip disposes this; InitializeComponent never assigns it, so it stays null unless
		/// set elsewhere.
		/// </summary>
		private Container components=null;
		/// <summary>
		/// Recreated on every CreateManagedDialog whose first component is a Form or UserControl;
		/// Clear drops it and the host and selection service taken from it.
		/// </summary>
		DesignSurface m_hSurface = null;
		ISelectionService m_hSelection= null;
		IDesignerHost m_hHost = null;
		SortedList<string,Component> m_hComponentList = null;
		List<string> m_hPropertiesToDesign = null;
		/// <summary>
		/// Maps each designer clone to its ControlTypeDescriptor; this is the object handed to the
		/// selection callback.
		/// </summary>
		Hashtable m_hTypeDescriptors = null;
		EventHandler m_hControlSelectionChangedCallback = null;
		EventHandler m_hControlTextChangedCallback = null;
		EventHandler m_hControlFontChangedCallback = null;
		ResourceOriginalTextRequester m_hControlOriginalTextRequester = null;

		/// <summary>
		/// Only these property names are ever copied from a built control to its designer clone;
		/// any property not listed keeps the designer's default.
		/// </summary>
		public PreviewControl()
		{
			try
			{
				InitializeComponent();

				// Order matters where properties interact: Size is copied before Location, and
				// Locked is forced to true whenever the clone exposes it.
				m_hPropertiesToDesign = new List<string>();
				m_hPropertiesToDesign.Add("Items");
				m_hPropertiesToDesign.Add("AutoSize");
				m_hPropertiesToDesign.Add("Size");
				m_hPropertiesToDesign.Add("Text");
				m_hPropertiesToDesign.Add("TextAlign");
				m_hPropertiesToDesign.Add("CheckAlign");
				m_hPropertiesToDesign.Add("Font");
				m_hPropertiesToDesign.Add("Location");
				m_hPropertiesToDesign.Add("Locked");
				m_hPropertiesToDesign.Add("ForeColor");
				m_hPropertiesToDesign.Add("BackColor");
				m_hPropertiesToDesign.Add("Anchor");
				m_hPropertiesToDesign.Add("Dock");
				m_hPropertiesToDesign.Add("ClientSize");
				m_hPropertiesToDesign.Add("Appearance");
				m_hPropertiesToDesign.Add("BackgroundImage");
				m_hPropertiesToDesign.Add("Image");
				m_hPropertiesToDesign.Add("Name");
			}
			catch
			{
				// Disposes the half-built control before rethrowing, so a failure here leaves no
				// live window handle behind.
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// This is the main function of this control: Called by the parent dialog. The resourceList 
		/// parameter it recieves includes all the properties and items to be filled in the 
		/// resource control prior to display.
		/// </summary>
		/// <param name="dialogData">A dictionary of resource controls and their properties.</param>
		/// <remarks>
		/// A delegate must be set via SetDelegateForControlSelected prior to calling this function
		/// If you want to use translated resources
		/// </remarks>
		public void CreateManagedDialog(SortedList dialogData)
		{
			Form prevTempForm = null;
			Form prevForm = null;

			UserControl prevTempFormLandscape = null;
			UserControl prevFormLandscape = null;
			ControlTypeDescriptor prevMbrTypeDescriptor = null;

			// Remove all controls from the designer (resetting preview)
			Clear();

			// Setup some members for later use
			m_hTypeDescriptors = new Hashtable();

			// Initially, the dialogData SortedList is a plain list of all resource 
			// controls (dialog controls) and their properties.
			SortedList<string,Hashtable> hResPerResDescr = null;
			// Keys of the form "Name.Property" become one inner table per Name; keys without a dot
			// are dropped.
			hResPerResDescr = CreatePropertiesCollection(dialogData);

			// The next function goes over hResPerResDescr, rebuilding all resource
			// controls and their properties recursively (control i may be built from
			// control j properties...)
			CreateComponentCollection(hResPerResDescr);
			// An empty or unrecognised description leaves the preview blank, because Clear has
			// already run.
			if(m_hComponentList.Count > 0)
			{
			    // Only the first entry in key order becomes the root, so the dialog's own name
			    // must sort before its child names; if it doesn't, the cast or the type check
			    // picks the wrong root.
			    Control cmp = (Control)m_hComponentList.Values[0];

			    // An exact type match is required: a subclass of Form or UserControl falls through
			    // and nothing is shown.
			    if (cmp.GetType() == typeof(Form))
			    {
				    prevForm = (Form) cmp;

				    m_hSurface = new DesignSurface(typeof(Form));
				    // The designer view must be added to this control before the host is queried
				    // so the surface is parented and sized.
				    SetupUI();
				    m_hHost = (IDesignerHost) m_hSurface.GetService(typeof(IDesignerHost));
				    m_hSelection = (ISelectionService) m_hSurface.GetService(typeof(ISelectionService));
				    if (m_hSelection != null)
				    {
					    // Subscribed on each rebuild; Clear removes the handler from the old
					    // surface and disposes it.
					    m_hSelection.SelectionChanged += new EventHandler(this.SelectionChanged);
				    }

				    prevTempForm = (Form) m_hHost.RootComponent;
				    if (prevTempForm != null)
				    {
					    // Hides the system buttons on the previewed dialog so it cannot be closed
					    // or minimized from the preview.
					    prevTempForm.ControlBox = false;
					    CloneControlProperties(prevForm, prevTempForm);

					    // CloneControlProperties has just registered the root, so the host learns
					    // the dialog itself is selected before any child is added.
					    prevMbrTypeDescriptor=(ControlTypeDescriptor)m_hTypeDescriptors[prevTempForm];
					    if(prevMbrTypeDescriptor != null && m_hControlSelectionChangedCallback != null) 
					    {
						    m_hControlSelectionChangedCallback(prevMbrTypeDescriptor, new System.EventArgs());
					    }

					    // Children are cloned after the root so that the root's descriptor is
					    // reported first.
					    CloneControlsRecursive(prevForm.Controls, prevTempForm);
				    }
			    }
			    else if (cmp.GetType() == typeof(UserControl))
			    {
				    prevFormLandscape = (UserControl) cmp;

				    m_hSurface = new DesignSurface(typeof(UserControl));
				    SetupUI();
				    m_hHost = (IDesignerHost) m_hSurface.GetService(typeof(IDesignerHost));
				    m_hSelection = (ISelectionService) m_hSurface.GetService(typeof(ISelectionService));
				    if (m_hSelection != null)
				    {
					    m_hSelection.SelectionChanged += new EventHandler(this.SelectionChanged);
				    }

				    prevTempFormLandscape = (UserControl) m_hHost.RootComponent;
				    if (prevTempFormLandscape != null)
				    {
					    CloneControlProperties(prevFormLandscape, prevTempFormLandscape);
					    prevMbrTypeDescriptor=(ControlTypeDescriptor)m_hTypeDescriptors[prevTempFormLandscape];
					    if(prevMbrTypeDescriptor != null && m_hControlSelectionChangedCallback != null) 
					    {
						    m_hControlSelectionChangedCallback(prevMbrTypeDescriptor, new System.EventArgs());
					    }

					    CloneControlsRecursive(prevFormLandscape.Controls, prevTempFormLandscape);
				    }
			    }
			}
		}

		/// <summary>
		/// CLears this control of all sub-controls.
		/// </summary>
		public void Clear()
		{
			Form hDlg = null;
			UserControl hDlgUC = null;

			// Detaches the font and text handlers from the root's direct children only; handlers
			// on nested clones stay attached until the controls are collected.
			if(m_hSurface != null && m_hHost != null && m_hHost.RootComponent != null)
			{
				IComponent resCmp=m_hHost.RootComponent;

				if(typeof(Form) ==resCmp.GetType())
				{
					hDlg = (Form) m_hHost.RootComponent;
					foreach(Control ctrl in hDlg.Controls)
					{
						ctrl.FontChanged -= m_hControlFontChangedCallback;
						ctrl.TextChanged -= m_hControlTextChangedCallback;
					}
					hDlg.Controls.Clear();
				}
				else
				{
					hDlgUC = (UserControl) m_hHost.RootComponent;
					foreach(Control ctrl in hDlgUC.Controls)
					{
						ctrl.FontChanged -= m_hControlFontChangedCallback;
						ctrl.TextChanged -= m_hControlTextChangedCallback;
					}
					hDlgUC.Controls.Clear();
				}
			}

			// Removes the previous designer view from this control and disposes the surface.
			Controls.Clear();
			if (m_hSelection != null)
			{
				m_hSelection.SelectionChanged -= new EventHandler(this.SelectionChanged);
			}
			if (m_hSurface != null)
			{
				m_hSurface.Dispose();
			}
			m_hSurface = null;
			m_hHost = null;
			m_hSelection = null;
			m_hComponentList = null;
		}

		/// <summary>
		/// After selecting a resource control in the preview control (mouse left button click),
		/// the codedom designer calls into this callback. The callback is attached to the control
		/// in the SelectionChanged handler.
		/// </summary>
		/// <param name="callback">The callback delagate - must take 2 parameters (object, System.EventArgs)</param>
		public void SetDelegateForControlSelected(EventHandler callback)
		{
			// Stored only; it affects the next CreateManagedDialog or selection change, not clones
			// already reported.
			m_hControlSelectionChangedCallback = callback;
		}

		/// <summary>
		/// Whens setting the property Text of a resource control (within the preview property),
		/// this delegate inplace is call by the .NET mechanism
		/// </summary>
		/// <param name="callback">The callback delagate - must take 2 parameters (object, System.EventArgs)</param>
		public void SetDelegateForControlTextChanged(EventHandler callback)
		{
			// Attached to each clone as it is created, so it must be set before
			// CreateManagedDialog to take effect.
			m_hControlTextChangedCallback = callback;
		}

		/// <summary>
		/// Whens setting the property Font of a resource control (within the preview property),
		/// this delegate inplace is call by the .NET mechanism
		/// </summary>
		/// <param name="callback">The callback delagate - must take 2 parameters (object, System.EventArgs)</param>
		public void SetDelegateForControlFontChanged(EventHandler callback)
		{
			m_hControlFontChangedCallback = callback;
		}
		/// <summary>
		/// When setting the property Text of a resource in the preview control, the CodeDom designer
		/// calls this delegate in place to obtain the 'original definition' of the text which is then 
		/// assigned to the Tag property.
		/// If you want to use translated resources
		/// </summary>
		/// <param name="callback">The callback delagate - must take 2 parameters (dlgName, ctrlName)</param>
        public void SetDelegateForResourceOriginalTextRequester(ResourceOriginalTextRequester callback)
		{
			// Must be set before CreateManagedDialog, since each clone asks for its original text
			// once while being cloned.
			m_hControlOriginalTextRequester = callback;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void bip()
		{
			if( components != null )
				components.Dispose();
		}

		/// <summary>
		/// This function sets up the preview UI (within the preview control). It adds one control 
		/// - a form or preview control - to this control. Upon its changes, the framework 
		/// reflected code in the preview control is rebuilt using this control as its 
		/// container, thus defining the root component which by its turn, 
		/// defines all other components in the control (and subsequently in the sole parent dialog).
		/// </summary>
		private void SetupUI()
		{
			Control ctrlForm = null;
			// View is the designer's root window; docking it fills this control, and AutoScroll
			// lets a larger dialog scroll.
			ctrlForm = (Control)m_hSurface.View;
			if (ctrlForm != null)
			{
				ctrlForm.Dock = DockStyle.Fill;
				Controls.Add(ctrlForm);
			}
		}

		/// <summary>
		/// This function is called to aggregate individual resource properties in descriptors
		/// that pertain to different properties of the target ressource.
		/// </summary>
		/// <param name="resourceList">The list of resource descriptors</param>
        /// <returns>
        /// The function returns a map with an entry for each resource conrol.
        /// That entry is also a map with a value for each property of that resource control.
        /// </returns>
        private System.Collections.Generic.SortedList<string, Hashtable> CreatePropertiesCollection(SortedList resourceList)
		{
			SortedList<string,Hashtable> propertyList = null;

			string strKey = null;
			Hashtable htCompleteList;
			System.Collections.IDictionaryEnumerator hEnumerator = null;

			// The overall collection sent with this call has a description 'per resource name' of 
			// all properties: outer key is the resource name, inner Hashtable the properties
			propertyList = new SortedList<string,Hashtable>();
			hEnumerator = resourceList.GetEnumerator();
			// Key "Dlg.Text" with value "OK" becomes propertyList["Dlg"]["Text"] = "OK"; a leading
			// ">>" is removed first, so ">>Dlg.Type" becomes Dlg's "Type".
			strKey=null;

			while(hEnumerator.MoveNext())
			{
				// * Get a property description of a specific resource in its entirety
				strKey = hEnumerator.Key.ToString();	// Strings have the method format "Name.Property": We want Name in stKey
				object oValues = hEnumerator.Value;

				string strCoreName;

				// Chew off a leading '>>'
				if (strKey.StartsWith(">>"))
                    strCoreName = strKey.Remove(0/*start*/, 2/*length*/);
				else
                    strCoreName = strKey;

				// Only the first two dot-separated parts are used: "A.B.C" is stored as property B
				// of A.
				string [] words = strCoreName.Split(new char[]{'.'});

				if ( words.Length > 1)
				{
					if(!propertyList.ContainsKey(words[0]))
					{
						htCompleteList = new Hashtable();
						propertyList.Add(words[0], htCompleteList);
					}
					else
					{
						htCompleteList = propertyList[words[0]];
					}

					// Hashtable.Add throws on a duplicate, so the same Name.Property appearing
					// twice (for example once with ">>" and once without) fails the whole rebuild.
					htCompleteList.Add(words[1], oValues);
				}
			}

			return propertyList;
		}

		/// <summary>
		/// This function creates a hash of resource components based upon the hash of their descriptors. 
		/// Each component has now its .NET resource descriptors attached.
		/// </summary>
		/// <param name="propertyList">The hash of resource descriptor hashes</param>
        private void CreateComponentCollection(SortedList<string, Hashtable> propertyList)
		{
			string strCoreName=null;
			m_hComponentList = new SortedList<string, Component>();
			foreach (KeyValuePair<string, Hashtable> kvPair in propertyList)
			{
				strCoreName=kvPair.Key.ToString();

				Hashtable htProperties = kvPair.Value;
				// Components already built as a parent of an earlier entry are skipped here.
				if(m_hComponentList.IndexOfKey(strCoreName) == -1)
				{
					// BuildComponent adds the component to m_hComponentList itself; the return
					// value is not needed.
					Component hComponent = BuildComponent(strCoreName, htProperties, propertyList);
				}
			}
		}

		/// <summary>
		/// This function creates an individual resource component based upon its descriptors. 
		/// </summary>
		/// <param name="strComponentName">Name of the resource</param>
		/// <param name="htProperties">Descriptors o the resource</param>
		/// <returns></returns>
        private Component BuildComponent(string strComponentName, Hashtable htProperties, SortedList<string, Hashtable> propertyList)
		{
			Component resComp = null;
			object objParent = null;
			string strParent = null;

			// An entry without a loadable "Type" yields null and is never added, so children
			// naming it as Parent fail in AssignComponentProperties.
			resComp = CreateComponent(strComponentName, htProperties["Type"]);

			if (resComp != null)
			{
				// Added before the parent is built so a cycle of parents ends instead of recursing
				// forever.
				m_hComponentList.Add(strComponentName, resComp);

				objParent = htProperties["Parent"];
				if (objParent != null)
				{
					strParent = objParent.ToString();
				}

				if ((strParent != null) && (m_hComponentList.IndexOfKey(strParent) == -1))
				{
					// Builds the parent first so that setting Parent below finds it; a parent name
					// with no description throws KeyNotFoundException.
					BuildComponent(strParent, propertyList[strParent], propertyList);
				}

				// Properties are set only after the parent exists, so "Parent" can be resolved and
				// "ZOrder" applied.
				AssignComponentProperties(resComp, htProperties);
			}

			return resComp;
		}

		/// <summary>
		/// A function that creates a .NET control dependent on the 'type' values of the respective
		/// resource.
		/// </summary>
		/// <param name="strComponentName">The name of the resource</param>
		/// <param name="typeDescr">The description of the resource to be used to create it</param>
		/// <returns></returns>
        private Component CreateComponent(string strComponentName, object typeDescr)
        {
            Type resType = null;
            if (typeDescr == null)
            {
                return null;
            }

            // Controls are designed from VirtualMatrixWinFormsLibrary, which we don't want to show in our preview!
            // Likewise, we don't want WinFormEx or ApiWinFormsBase controls
            resType = Type.GetType(typeDescr.ToString(), false);
            if(resType == null)
            {
                return null;
            }

            // Climbs to the first base type outside these namespaces, so for example a derived
            // button is previewed as its standard base control.
            while (resType.FullName.StartsWith("VirtualMatrixWinFormsLibrary") || 
                   resType.FullName.StartsWith("WinFormEx") || 
                   resType.FullName.StartsWith("ApiWinFormsBase"))
            {
                resType = resType.BaseType;
            }

            // Requires a public parameterless constructor; a type that is not a Component returns
            // null.
            object oComponent = Activator.CreateInstance(resType);
            return oComponent as Component;
        }

		/// <summary>
		/// Assigns a hash of value descruptors to a given resource.
		/// </summary>
		/// <param name="component">The resource</param>
		/// <param name="propertiesHT">The hash of descriptors</param>
        private void AssignComponentProperties(Component component, Hashtable propertiesHT)
        {
            System.Collections.IDictionaryEnumerator hEnumerator = null;
            string strKey = null;
            object objValue = null;
            PropertyDescriptor propDescr = null;
            PropertyDescriptorCollection coll = null;

            coll = TypeDescriptor.GetProperties(component);
            hEnumerator = propertiesHT.GetEnumerator();
            while (hEnumerator.MoveNext())
            {
                strKey = hEnumerator.Key.ToString();
                objValue = hEnumerator.Value;

                // Case-sensitive lookup; an unknown property name gives null and is handled by the
                // catch below.
                propDescr = coll.Find(strKey, false);

                // The "Parent" entry names another resource: assign that resource as parent
                if (strKey == "Parent")
                {
                    Control resource = (Control)component;
                    // The parent name must already be in m_hComponentList, which BuildComponent
                    // ensures.
                    resource.Parent = (Control) m_hComponentList[objValue.ToString()];
                }
                else if (strKey == "ZOrder")
                {
                    // Only possible after the resource has been added to its parent
                    Control ctrl = (Control) component;
                    Control  parent=ctrl.Parent;
                    if(parent!=null)
                    {
                        // SetChildIndex with an index past the end moves the control to the last
                        // position; a non-numeric value throws FormatException.
                        parent.Controls.SetChildIndex(ctrl, int.Parse(objValue.ToString()));
                    }
                }
                else if (strKey != "Type")
                {
                    try
                    {
                        // SetValue throws NullReferenceException when propDescr is null, which the
                        // catch below swallows; a value of the wrong type still throws out of the
                        // rebuild.
                        propDescr.SetValue(component, objValue);
                    }
                    // A descriptor that cannot be found or assigned is traced and ignored
                    catch (NullReferenceException exc)
                    {
                        System.Diagnostics.Trace.Write("Exception: = " + exc.Message + '\n');
                    }
                }
            }
        }

		/// <summary>
		/// Clones all resource properties. Typically the clone is the target of the call and the clonee
		/// the source.
		/// </summary>
		/// <param name="original">The original (source) resource </param>
		/// <param name="clone">The clone/copy (target) resource</param>
		private void CloneControlProperties(Control original, Control clone)
		{
			PropertyDescriptor propOriginal = null;
			PropertyDescriptorCollection orgDescrColl = null;

			string strProp = null;
			PropertyDescriptor propClone = null;
			PropertyDescriptorCollection cloneDescrColl = null;
			IComponent resCmp = null; 

			Form prevTempForm = null;
			string dlgName = null;
			UserControl hDlgUC = null;
			string ctrlTextOrg = null;

			orgDescrColl=TypeDescriptor.GetProperties(original);
			cloneDescrColl = TypeDescriptor.GetProperties(clone);
			foreach(string s in m_hPropertiesToDesign)
			{
				strProp=(string)s;

				// Prevent form location override
				if( strProp == "Location" && typeof(Form).IsAssignableFrom(original.GetType()))
				{
					continue;
				}
				propOriginal = orgDescrColl[strProp];
				propClone = cloneDescrColl[strProp];
				// Copies only values differing from their default, so unchanged properties keep
				// the designer's own defaults.
				if(propOriginal != null && propOriginal.ShouldSerializeValue(original))
				{
					// propClone is used unchecked here; this relies on clone and original being
					// the same type, which CloneControlsRecursive ensures.
					propClone.SetValue(clone, propOriginal.GetValue(original));
				}

				// Always lock the clone in the designer
				if(propClone != null)
				{
					if(strProp == "Locked")
					{
						// Locked is a designer-added property, so it is set whether or not the
						// original had it; this stops the preview controls from being moved or
						// resized.
						propClone.SetValue(clone, true);
					}
				}
			}

			// Mono's Control.Name does not fall back to the site's name as .NET's does: the name that the designer
			// took is given to the control too, for the names asked below.
			if (clone.Site != null && clone.Name.Length == 0)
			{
				clone.Name = clone.Site.Name;
			}

			// The dialog name comes from the designer root; when the root itself is being cloned
			// its Name was just copied, so the root asks with its own name.
			if (m_hControlOriginalTextRequester != null && m_hHost != null && m_hHost.RootComponent != null)
			{
			    resCmp = (IComponent) m_hHost.RootComponent;
			    if (typeof(Form) == resCmp.GetType())
			    {
				    prevTempForm = (Form) m_hHost.RootComponent;
				    if (prevTempForm != null)
				    {
					    dlgName = prevTempForm.Name;
				    }
			    }
			    else if (typeof(UserControl) == resCmp.GetType())
			    {
				    hDlgUC = (UserControl) m_hHost.RootComponent;
				    if (hDlgUC != null)
				    {
					    dlgName = hDlgUC.Name;
				    }
			    }

			    // Called once for every cloned control, including the root; the result is stored
			    // in the descriptor.
			    ctrlTextOrg = m_hControlOriginalTextRequester(dlgName, clone.Name);
			}

			// Hashtable.Add throws if the same clone is registered twice.
			m_hTypeDescriptors.Add(clone, new ControlTypeDescriptor(clone, ctrlTextOrg));
			// The clone's Tag points back to the built control it was copied from.
			clone.Tag = original;
		}

		/// <summary>
		/// Clones all properties recursively for the specified list of resources.
		/// </summary>
		/// <param name="originalControls">The rsources that are to be cloned</param>
		/// <param name="cloneContainer">The preview resource that will be the parent of specified 
		/// source resource list.</param>
		private void CloneControlsRecursive(Control.ControlCollection originalControls, Control cloneContainer)
		{
			Control clonedControl, orgControl=null;
			for (IEnumerator es = originalControls.GetEnumerator(); es.MoveNext();)
			{
				orgControl = (Control) es.Current;
				Type t=orgControl.GetType();

				// CreateComponent registers the clone with the designer host and gives it a site,
				// so it can be selected and locked.
				clonedControl = (Control) m_hHost.CreateComponent(t);

				if (clonedControl != null)
				{
					CloneControlProperties(orgControl, clonedControl);

					// The clone is added after its properties are copied, so Location and Size
					// apply relative to the new parent.
					cloneContainer.Controls.Add(clonedControl);

					// Handlers are attached after the properties are copied, so setting the
					// initial Text and Font raises no edit notifications.
					clonedControl.FontChanged += m_hControlFontChangedCallback;
					clonedControl.TextChanged += m_hControlTextChangedCallback;

					// Don't recurse when FormBasedControl was expanded
					if (clonedControl.Controls.Count != orgControl.Controls.Count)
					{
						CloneControlsRecursive(orgControl.Controls, clonedControl);
					}
				}
			}
		}

		/// <summary>
		/// C# InitializeComponent
		/// </summary>
		void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Name = "PreviewControl";
			this.Size = new System.Drawing.Size(540, 405);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// This function is called when changing the selection of the resource
		/// represented within the preview control. It notifies the caller.
		/// </summary>
		/// <param name="sender">The selection service raising the event</param>
		private void SelectionChanged(object sender, EventArgs e)
		{
			ControlTypeDescriptor mbrTypeDescriptor=null;

			// A selected object that is not a clone, or an empty selection, gives null and nothing
			// is reported.
			mbrTypeDescriptor=(ControlTypeDescriptor)m_hTypeDescriptors[m_hSelection.PrimarySelection];
			if(mbrTypeDescriptor != null && m_hControlSelectionChangedCallback != null) 
			{
				m_hControlSelectionChangedCallback(mbrTypeDescriptor, new System.EventArgs());
			}
		}

        //
        // CView virtuals
        //
		/// <summary>
		/// Override this member from IView to provide implementation.
		/// Called when the window should update its data from its associated document. This
		/// is usually where you copy something from document your window is a view onto.
		/// </summary>
        public virtual void OnInitialUpdate() 
        {
        }
		/// <summary>
		/// Override this member from IView to provide implementation.
		/// Called when the window should update its data from its associated document. 
		/// This is usually where you copy something from document your window is a view onto.
		/// </summary>
        public virtual void OnUpdate()
        {
        }

		/// <summary>
		/// Override this member from IView to provide implementation.
		/// </summary>
		/// <param name="bActivate">Override this member from IView to provide implementation.
		/// Notifies this view that it is being activated or deactivated.</param>
        public virtual void OnActivateView([MarshalAs(UnmanagedType.U1)] bool bActivate)
        {
        }

	    //
	    // CCmdTarget virtuals
	    //
		/// <summary>
		/// Override this member from ICommandTarget to provide implementation.
		/// </summary>
		/// <param name="cmdSrc">Override this member from ICommandTarget to provide implementation.</param>
        public virtual void Initialize(ICommandSource cmdSrc) 
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
        {
            // Managed parts are disposed only on explicit disposal; base.Dispose always runs, even
            // if bip throws.
            if (b == true)
            {
                try
                {
                    bip();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
	}
}
