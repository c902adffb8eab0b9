/*
 * Provides a folder-picker dialog built directly on the shell's SHBrowseForFolderW, and a type
 * descriptor that narrows which control properties a property grid sees. BrowseForFolderEx is a
 * thin front for the nested InternalFolderBrowser, which starts at My Computer, preselects
 * SelectedPath, and updates that path on every selection change through a native callback. Each
 * change is forwarded outward as SelectedFolderChanged, with the sender being the inner dialog.
 * ControlTypeDescriptor wraps a Control and exposes only its Text and Font, plus a read-only
 * OriginalText owned by the descriptor itself. CWin32Window lets a raw native window pointer act
 * as a dialog owner.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.VisualC.MFC
{
   /// <summary>
   /// Adapts a raw native window pointer to IWin32Window so it can be passed as the owner argument
   /// of ShowDialog.
   /// </summary>
   public class CWin32Window : IWin32Window
   {
      private unsafe HWND__* m_hWnd;

      public unsafe CWin32Window(HWND__* hWnd)
      {
         m_hWnd = hWnd;
      }

      public virtual unsafe nint Handle
      {
         get
         {
            // The pointer is reinterpreted as an integer handle; no ownership is taken, and the
            // wrapped window must outlive any use of Handle.
            nint handle = (System.IntPtr)(void*)m_hWnd;
            return handle;
         }
      }
   }
}

namespace MIVAFEN
{
   internal class BrowseForFolderEx
   {
      private InternalFolderBrowser m_hInternalFolderBrowser;
      private EventHandler m_selectedFolderChanged;

      public event EventHandler SelectedFolderChanged
      {
         // Synchronized locks on this instance, so concurrent subscribes and unsubscribes cannot
         // lose each other's delegate.
         [MethodImpl(MethodImplOptions.Synchronized)]
         add
         {
            m_selectedFolderChanged = (EventHandler)(object)Delegate.Combine((Delegate)m_selectedFolderChanged, (Delegate)value);
         }

         [MethodImpl(MethodImplOptions.Synchronized)]
         remove
         {
            m_selectedFolderChanged = (EventHandler)(object)Delegate.Remove((Delegate)m_selectedFolderChanged, (Delegate)value);
         }
      }

      [SpecialName]
      protected void raise_SelectedFolderChanged(object value0, EventArgs value1)
      {
         // The field is copied to a local first, so a handler removed on another thread between
         // the null check and the call cannot cause a null invocation.
         EventHandler handler = null;
         handler = m_selectedFolderChanged;
         if (handler != null)
         {
            handler((object)value0, (EventArgs)value1);
         }
      }

      public BrowseForFolderEx()
      {
         m_hInternalFolderBrowser = new InternalFolderBrowser();
         // Subscribes once for the wrapper's lifetime; every inner selection change is relayed by
         // InternalSelectedFolderChanged with the inner dialog's sender and arguments.
         m_hInternalFolderBrowser.SelectedFolderChanged += new EventHandler(InternalSelectedFolderChanged);
      }

      private void InternalSelectedFolderChanged(object sender, EventArgs e)
      {
         raise_SelectedFolderChanged(sender, e);
      }

      public DialogResult ShowDialog(IWin32Window owner)
      {
         // CommonDialog.ShowDialog calls RunDialog below; a true result maps to DialogResult.OK
         // and false to DialogResult.Cancel.
         DialogResult result = m_hInternalFolderBrowser.ShowDialog(owner);
         return result;
      }

      public DialogResult ShowDialog()
      {
         // A null owner is passed on as is, and CommonDialog decides which window owns the dialog.
         DialogResult result = ShowDialog((IWin32Window)null);
         return result;
      }

      /// <summary>
      /// Reads and writes go straight to the inner dialog, so setting this before ShowDialog
      /// chooses the folder preselected when the dialog opens.
      /// </summary>
      public string SelectedPath
      {
         get
         {
            string path = m_hInternalFolderBrowser.SelectedPath;
            return path;
         }
         set
         {
            m_hInternalFolderBrowser.SelectedPath = value;
         }
      }

      /// <summary>
      /// Shown as the title text above the folder tree; setting null stores an empty string.
      /// </summary>
      public string Description
      {
         get
         {
            string description = m_hInternalFolderBrowser.Description;
            return description;
         }
         set
         {
            m_hInternalFolderBrowser.Description = value;
         }
      }

      private class Win32API
      {
         /// <summary>
         /// Mirrors the native BROWSEINFO layout field by field, so the order and types here must
         /// not change.
         /// </summary>
         [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
         [ComVisible(false)]
         public struct BROWSEINFO2
         {
            public nint hwndOwner;

            public nint pidlRoot;

            public nint pszDisplayName;

            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszTitle;

            public int ulFlags;

            [MarshalAs(UnmanagedType.FunctionPtr)]
            public BrowseCallbackProc lpfn;

            public nint lParam;

            public int iImage;
         }

         /// <summary>
         /// Signature of the callback the shell invokes with BFFM_* messages while the dialog is
         /// open.
         /// </summary>
         public delegate int BrowseCallbackProc([In] nint hwnd, [In] int msg, [In] nint lParam, [In] nint lpData);

         [DllImport("shell32.dll", EntryPoint = "SHBrowseForFolderW", CharSet = CharSet.Auto)]
         public static extern nint SHBrowseForFolderW(ref BROWSEINFO2 lpbi);

         [DllImport("shell32.dll", EntryPoint = "SHGetPathFromIDListW", CharSet = CharSet.Auto)]
         public static extern bool SHGetPathFromIDListW(nint pidl, nint pszPath);

         [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderLocation")]
         public static extern int SHGetSpecialFolderLocation(nint hwnd, int csidl, ref nint ppidl);

         [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
         public static extern nint SendMessage(HandleRef hWnd, int msg, int wParam, string lParam);

         [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
         public static extern nint SendMessage2(HandleRef hWnd, int msg, int wParam, int lParam);
      }

      /// <summary>
      /// Runs the shell folder browser as a CommonDialog; m_selectedPath is both the input
      /// preselection and the output result.
      /// </summary>
      private class InternalFolderBrowser : CommonDialog
      {
         private string m_selectedPath;

         /// <summary>
         /// Cast straight to a CSIDL value in RunDialog, which works because
         /// Environment.SpecialFolder values equal the shell's CSIDL numbers.
         /// </summary>
         private Environment.SpecialFolder m_rootFolder;

         private EventHandler m_selectedFolderChanged;

         private string m_descriptionText;

         public event EventHandler SelectedFolderChanged
         {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
               m_selectedFolderChanged = (EventHandler)(object)Delegate.Combine((Delegate)m_selectedFolderChanged, (Delegate)value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
               m_selectedFolderChanged = (EventHandler)(object)Delegate.Remove((Delegate)m_selectedFolderChanged, (Delegate)value);
            }
         }

         [SpecialName]
         protected void raise_SelectedFolderChanged(object value0, EventArgs value1)
         {
            EventHandler handler = null;
            handler = m_selectedFolderChanged;
            if (handler != null)
            {
               handler((object)value0, (EventArgs)value1);
            }
         }

         public InternalFolderBrowser()
         {
            // If Reset throws, the half-built dialog is disposed before the exception leaves the
            // constructor.
            bool succeeded = false;
            try
            {
               Reset();
               succeeded = true;
            }
            finally
            {
               if (!succeeded)
               {
                  Dispose(true);
               }
            }
         }

         /// <summary>
         /// Description is not touched here, so m_descriptionText stays null until Description is
         /// set, and the dialog title is then null.
         /// </summary>
         public override void Reset()
         {
            m_rootFolder = Environment.SpecialFolder.MyComputer;
            m_selectedPath = string.Empty;
         }

         [return: MarshalAs(UnmanagedType.U1)]
         protected override bool RunDialog(nint hwndOwner)
         {
            nint resultPidl;
            nint rootPidl;
            nint pathBuffer = IntPtr.Zero;
            nint displayNameBuffer = IntPtr.Zero;
            int bufferSize;
            bool selected;
            BrowseForFolderEx.Win32API.BrowseCallbackProc callback = null;
            bool returnValue;
            rootPidl = IntPtr.Zero;
            selected = false;
            // Turns the root folder into an item ID list; if that fails, CSIDL 0 (the desktop) is
            // tried, and only when both fail is an exception thrown.
            BrowseForFolderEx.Win32API.SHGetSpecialFolderLocation(hwndOwner, (int)m_rootFolder, ref rootPidl);
            if (rootPidl == IntPtr.Zero)
            {
               BrowseForFolderEx.Win32API.SHGetSpecialFolderLocation(hwndOwner, 0, ref rootPidl);
               if (rootPidl == IntPtr.Zero)
               {
                  throw new Exception("FolderBrowserDialogNoRootFolder");
               }
            }
            // The shell browse dialog needs OLE initialized on this thread, which
            // Application.OleRequired does.
            Application.OleRequired();
            resultPidl = IntPtr.Zero;
            try
            {
               BrowseForFolderEx.Win32API.BROWSEINFO2 browseInfo;
               browseInfo = default(BrowseForFolderEx.Win32API.BROWSEINFO2);
               // 260 characters is MAX_PATH, so with 2-byte characters each buffer is 520 bytes,
               // enough for any path SHGetPathFromIDListW returns.
               bufferSize = Marshal.SystemDefaultCharSize * 260;
               displayNameBuffer = Marshal.AllocHGlobal(bufferSize);
               pathBuffer = Marshal.AllocHGlobal(bufferSize);
               // The delegate is stored in browseInfo.lpfn and the shell calls it back
               // synchronously during SHBrowseForFolderW.
               callback = new BrowseForFolderEx.Win32API.BrowseCallbackProc(FolderBrowserDialog_BrowseCallbackProc);
               browseInfo.pidlRoot = rootPidl;
               browseInfo.hwndOwner = hwndOwner;
               browseInfo.pszDisplayName = displayNameBuffer;
               browseInfo.lpszTitle = (string)m_descriptionText;
               // 0x201 combines BIF_RETURNONLYFSDIRS (0x1), so OK is only for file-system folders,
               // with BIF_NONEWFOLDERBUTTON (0x200), which hides the New Folder button.
               browseInfo.ulFlags = 513;
               browseInfo.lpfn = callback;
               browseInfo.lParam = IntPtr.Zero;
               browseInfo.iImage = 0;
               // Blocks until the user closes the dialog; it returns a shell-allocated ID list on
               // OK and zero on Cancel.
               resultPidl = BrowseForFolderEx.Win32API.SHBrowseForFolderW(ref browseInfo);
               if (resultPidl != IntPtr.Zero)
               {
                  BrowseForFolderEx.Win32API.SHGetPathFromIDListW(resultPidl, pathBuffer);
                  // Overwrites the path the callback may already have stored; the result of
                  // SHGetPathFromIDListW is not checked here.
                  m_selectedPath = Marshal.PtrToStringAuto(pathBuffer);
                  selected = true;
               }
            }
            finally
            {
               // The root and result ID lists come from the shell allocator and are released with
               // FreeCoTaskMem, while the two buffers came from AllocHGlobal and are freed with
               // FreeHGlobal; the checks let this run after an early failure.
               Marshal.FreeCoTaskMem(rootPidl);
               if (resultPidl != IntPtr.Zero)
               {
                  Marshal.FreeCoTaskMem(resultPidl);
               }
               if (pathBuffer != IntPtr.Zero)
               {
                  Marshal.FreeHGlobal(pathBuffer);
               }
               if (displayNameBuffer != IntPtr.Zero)
               {
                  Marshal.FreeHGlobal(displayNameBuffer);
               }
            }
            // On Cancel selected stays false, but m_selectedPath still holds whatever the last
            // selection-change callback wrote.
            returnValue = selected;
            return returnValue;
         }

         /// <summary>
         /// Called by the shell with BFFM_* notifications; it always returns 0, the value the shell
         /// expects.
         /// </summary>
         private int FolderBrowserDialog_BrowseCallbackProc(nint hwnd, int msg, nint lParam, nint lpData)
         {
            nint pathBuffer;
            int enableOk;
            nint pidl;
            int message = msg;
            int returnValue;
            HandleRef handleRef;
            bool gotPath;
            int bufferSize;
            switch (message)
            {
               // BFFM_INITIALIZED: once the dialog exists, a non-empty preset path is sent with
               // BFFM_SETSELECTIONW (1127), where wParam 1 says lParam is a path string and not an
               // ID list.
               case 1:
                  HandleRef dialogHandle;
                  if (m_selectedPath != string.Empty)
                  {
                     dialogHandle = new HandleRef((object)null, (System.IntPtr)hwnd);
                     BrowseForFolderEx.Win32API.SendMessage(dialogHandle, 1127, 1, (string)m_selectedPath);
                  }
                  break;
               // BFFM_SELCHANGED: lParam is the ID list of the newly highlighted item.
               case 2:
                  pidl = lParam;
                  if (pidl != IntPtr.Zero)
                  {
                     bufferSize = Marshal.SystemDefaultCharSize * 260;
                     pathBuffer = Marshal.AllocHGlobal(bufferSize);
                     // A leading zero character makes the buffer read as an empty string if the
                     // item has no file-system path and SHGetPathFromIDListW writes nothing.
                     Marshal.WriteInt16(pathBuffer, 0);
                     gotPath = BrowseForFolderEx.Win32API.SHGetPathFromIDListW(pidl, pathBuffer);
                     m_selectedPath = Marshal.PtrToStringAuto(pathBuffer);
                     // Raised for every selection change, including ones with no file-system path,
                     // where SelectedPath is then empty; EventArgs is passed as null.
                     raise_SelectedFolderChanged((object)this, (EventArgs)null);
                     Marshal.FreeHGlobal(pathBuffer);
                     if (gotPath)
                     {
                        enableOk = 1;
                     }
                     else
                     {
                        enableOk = 0;
                     }
                     handleRef = new HandleRef((object)null, (System.IntPtr)hwnd);
                     // BFFM_ENABLEOK (1125) turns the OK button on only when the item resolved to
                     // a real path; for example, selecting My Computer itself yields no path and
                     // disables OK.
                     BrowseForFolderEx.Win32API.SendMessage2(handleRef, 1125, 0, (int)enableOk);
                  }
                  break;
            }
            returnValue = 0;
            return returnValue;
         }

         public string SelectedPath
         {
            get
            {
               string path = m_selectedPath;
               return path;
            }
            set
            {
               string path;
               // A null path is stored as an empty string, which the initialization callback
               // treats as "no preselection".
               if (value == (string)null)
               {
                  path = string.Empty;
               }
               else
               {
                  path = (string)value;
               }
               m_selectedPath = path;
            }
         }

         public string Description
         {
            get
            {
               string description = m_descriptionText;
               return description;
            }
            set
            {
               string description;
               if (value == (string)null)
               {
                  description = string.Empty;
               }
               else
               {
                  description = (string)value;
               }
               m_descriptionText = description;
            }
         }
      }
   }
}

namespace MIVAFEN
{
   /// <summary>
   /// Forwards every ICustomTypeDescriptor query to TypeDescriptor for _target, with
   /// noCustomTypeDesc true so the target's own custom descriptor is bypassed and the lookups do
   /// not recurse.
   /// </summary>
   internal abstract class SELMEVIATypeDescriptorBase : ICustomTypeDescriptor
   {
      protected object _target;

      public SELMEVIATypeDescriptorBase(object target)
      {
         _target = target;
      }

      public virtual object GetPropertyOwner(PropertyDescriptor pd)
      {
         object owner = _target;
         return owner;
      }

      public virtual AttributeCollection GetAttributes()
      {
         AttributeCollection attributes = TypeDescriptor.GetAttributes(_target, true);
         return attributes;
      }

      public virtual string GetClassName()
      {
         string className = TypeDescriptor.GetClassName(_target, true);
         return className;
      }

      public virtual string GetComponentName()
      {
         string componentName = TypeDescriptor.GetComponentName(_target, true);
         return componentName;
      }

      public virtual TypeConverter GetConverter()
      {
         TypeConverter converter = TypeDescriptor.GetConverter(_target, true);
         return converter;
      }

      public virtual EventDescriptor GetDefaultEvent()
      {
         EventDescriptor defaultEvent = TypeDescriptor.GetDefaultEvent(_target, true);
         return defaultEvent;
      }

      public virtual PropertyDescriptor GetDefaultProperty()
      {
         PropertyDescriptor defaultProperty = TypeDescriptor.GetDefaultProperty(_target, true);
         return defaultProperty;
      }

      public virtual object GetEditor(Type editorBaseType)
      {
         object editor = TypeDescriptor.GetEditor(_target, editorBaseType, true);
         return editor;
      }

      public virtual EventDescriptorCollection GetEvents(Attribute[] attributes)
      {
         EventDescriptorCollection events = TypeDescriptor.GetEvents(_target, attributes, true);
         return events;
      }

      public virtual EventDescriptorCollection GetEvents()
      {
         EventDescriptorCollection events = TypeDescriptor.GetEvents(_target, true);
         return events;
      }

      public virtual PropertyDescriptorCollection GetProperties()
      {
         // Routed through the interface so a subclass override of GetProperties(Attribute[]) also
         // serves the parameterless call, with a null filter.
         PropertyDescriptorCollection properties = ((ICustomTypeDescriptor)this).GetProperties((Attribute[])null);
         return properties;
      }

      public abstract PropertyDescriptorCollection GetProperties(Attribute[] attributes);
   }

   /// <summary>
   /// Presents a Control to a property grid with a reduced property set and an extra OriginalText
   /// entry held by this descriptor.
   /// </summary>
   internal class ControlTypeDescriptor : SELMEVIATypeDescriptorBase
   {
      public string m_OriginalText;

      public ControlTypeDescriptor(Control hostControl, string strOriginalText) : base((object)hostControl)
      {
         OriginalText = strOriginalText;
      }

      /// <summary>
      /// For a target that is neither a Form nor a UserControl, only Text and Font survive; Text is
      /// preceded by an OriginalText descriptor in the Appearance category, so for a Button the
      /// result is OriginalText, Text, Font in source order. For a Form or UserControl the
      /// collection comes back empty.
      /// </summary>
      public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
      {
         PropertyDescriptor property;
         PropertyDescriptorCollection result = null;
         IEnumerator enumerator = null;
         property = null;
         PropertyDescriptor originalTextProperty;
         IDisposable disposable;
         Attribute[] extraAttributes;
         PropertyDescriptor newProperty;
         PropertyDescriptorCollection ownProperties = null;
         originalTextProperty = null;
         newProperty = null;
         result = new PropertyDescriptorCollection((PropertyDescriptor[])null);
         enumerator = TypeDescriptor.GetProperties(_target, attributes, true).GetEnumerator();
         PropertyDescriptorCollection returnValue;
         try
         {
            while (enumerator.MoveNext())
            {
               property = (PropertyDescriptor)enumerator.Current;
               if (!typeof(Form).IsAssignableFrom(_target.GetType()) && !typeof(UserControl).IsAssignableFrom(_target.GetType()))
               {
                  if (property.Name == "Text")
                  {
                     // OriginalText is looked up on this descriptor's own type, not on the
                     // control, which is why GetPropertyOwner must return this for it.
                     ownProperties = TypeDescriptor.GetProperties(GetType());
                     originalTextProperty = ownProperties.Find("OriginalText", false);
                     extraAttributes = new Attribute[1];
                     extraAttributes[0] = new CategoryAttribute("Appearance");
                     // Copies the OriginalText descriptor and adds the Appearance category, so the
                     // grid groups it beside the control's Text.
                     newProperty = TypeDescriptor.CreateProperty(originalTextProperty.ComponentType, originalTextProperty, extraAttributes);
                     result.Add(newProperty);
                     result.Add(property);
                  }
                  else if (property.Name == "Font")
                  {
                     result.Add(property);
                  }
               }
            }
         }
         finally
         {
            // IEnumerator is not IDisposable by itself, so the enumerator is disposed only when
            // the runtime type supports it.
            disposable = (object)enumerator as IDisposable;
            if (disposable != null)
            {
               disposable.Dispose();
            }
         }
         returnValue = result;
         return returnValue;
      }

      public override object GetPropertyOwner(PropertyDescriptor pd)
      {
         object owner;
         // The grid asks for the property owner before reading a value; OriginalText is read from
         // this descriptor and every other property from the wrapped control.
         if (pd != null && pd.Name == "OriginalText")
         {
            owner = (object)this;
         }
         else
         {
            owner = _target;
         }
         return owner;
      }

      /// <summary>
      /// ReadOnly keeps the grid from editing the value; it is set only through the constructor or
      /// in code.
      /// </summary>
      [Description("Original text, existing in original dll")]
      [ReadOnly(true)]
      public string OriginalText
      {
         get
         {
            string text = m_OriginalText;
            return text;
         }
         set
         {
            string text;
            // Null is stored as an empty string, so the grid never shows a null OriginalText.
            if (value == (string)null)
            {
               text = string.Empty;
            }
            else
            {
               text = (string)value;
            }
            m_OriginalText = text;
         }
      }
   }
}
