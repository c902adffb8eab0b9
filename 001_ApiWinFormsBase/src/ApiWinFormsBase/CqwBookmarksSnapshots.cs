/*
 * Edits the snapshot part of the bookmark settings XML: whether to add a snapshot to a bookmark,
 * and a playback snapshot time picked as a time of day. On successful activation ReadSettings
 * copies the Snapshots element of m_xDocument into the check box and picker. DropModification then
 * clears the modified flag that those control changes raise. Before a record request,
 * WriteSettings rebuilds the Snapshots element from the controls. The check box enables or
 * disables the time group, and the picker recolours a note when minutes or seconds are nonzero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using WinFormEx;


namespace ApiWinFormsBase
{
    public partial class CqwBookmarksSnapshots : CqwBookmarkSettingsDialog
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.GroupBox m_grpProperties;
        private System.Windows.Forms.CheckBox m_chkAddSnapshot;
        private System.Windows.Forms.GroupBox m_grpPlaybackSnapshot;
        private System.Windows.Forms.DateTimePicker m_pickerTimeBefore;
        private System.Windows.Forms.Label m_lbMinutesBefore;
        private System.Windows.Forms.Label m_lblNote;
        private System.Windows.Forms.Label m_lblNote2;
        private VelverioShadeButton m_btnOk;
        private VelverioShadeButton m_btnCancel;

        #region Public Declarations
        /// <summary>
        /// The designer leaves the box checked, so setting it false here fires
        /// OnAddSnapshotCheckChanged, which disables the time group and marks the data modified. If
        /// construction throws, the base is disposed before the exception is rethrown.
        /// </summary>
        public unsafe CqwBookmarksSnapshots(CqRecorder * pRecorder, VelverioAttributes hAttributes) : 
            base (pRecorder, hAttributes, CqwStringTable.LoadString( "IDS_EVENTS_SNAPSHOTS" ))
        {            
            try
            {
                InitializeComponent();
                m_chkAddSnapshot.Checked = false;
            }
            catch
            {
                base.Dispose ( true );
                throw ;
            }
        }
        #endregion
        #region Protected Declarations
        protected override void OnActivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
        {
            // Failed activation deactivates; Close is called directly only if deactivation also
            // fails.
            if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
            {
                if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED )
                {
                    Close ();
                }
            }
            else
            {
                ReadSettings();
                // Must follow ReadSettings, because loading values into the controls fires their
                // change handlers, which mark the data modified.
                DropModification();            
            }
        }

        protected override void OnDeactivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
        {
            Close();
        }

        protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
        {
            // The document is updated first, so it holds the current control values when the base
            // request runs.
            WriteSettings();
            e_CQ_RESULT eResult = base.RequestSetRecord(bPreviousRecord, eSetRequest);
            return eResult;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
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

        private void OnAddSnapshotCheckChanged(Object sender, EventArgs e)
        {
            m_grpPlaybackSnapshot.Enabled = m_chkAddSnapshot.Checked;
            // A toggle in either direction counts as a modification.
            DataHasBeenModified(false);
        }

        private void OnPickerValueChanged(Object sender, EventArgs e)
        {
            DataHasBeenModified(false);
            Color redColor;
            // Any nonzero minute or second turns the note red.
            // For example, 00:01:30 is saved as 90.
            if(m_pickerTimeBefore.Value.Minute !=0 || m_pickerTimeBefore.Value.Second !=0 )
            {
                redColor = Color.Red;
                m_lblNote2.ForeColor = redColor;
            }
            else 
            {
                // Hours are not checked, so a value such as 01:00:00 keeps the attribute text
                // colour.
                m_lblNote2.ForeColor = m_hAttributes.m_textColor;
            }
        }
        #endregion
        #region Private Declarations
                        

        private void ReadSettings()
        {
            XPathNavigator navigator = null;
            XmlNode   currentNode = null;
            navigator = null;
      
            currentNode = null;

            // Nothing is read when the document, its root or the Snapshots element is missing, and
            // the controls keep their current values.
            if (m_xDocument == null || m_xDocument.DocumentElement == null)
            {
                return;
            }

            currentNode = m_xDocument.DocumentElement.SelectSingleNode("Snapshots");
            if (currentNode == null)
            {
                return;
            }

            navigator = currentNode.CreateNavigator();

            //read add snapshot
            if (navigator.MoveToChild("AddSnapshotToBookmark", ""))
            {
                // Convert.ToBoolean accepts "True" or "False" in any case, the form WriteSettings
                // produces, and throws FormatException on other text.
                m_chkAddSnapshot.Checked = Convert.ToBoolean(navigator.InnerXml ); 
                // Moving back to Snapshots lets the next MoveToChild search its children again.
                navigator.MoveToParent ();
            }

            //read PlaybackSnapshotTime
            if (navigator.MoveToChild("PlaybackSnapshotTime", ""))
            {
              DateTime dateTime = m_pickerTimeBefore.Value;              
              // The seconds are added to the picker's current value rather than replacing it. From
              // the designer's midnight start, "130" gives 00:02:10.
              dateTime = dateTime.AddSeconds(Convert.ToDouble(navigator.InnerXml ) );    
              m_pickerTimeBefore.Value = dateTime;
              
              navigator.MoveToParent ();
            }

        }
       

        private void WriteSettings()
        {
            XmlNode currentNode = null;
            XmlNode toAddNode;
            XmlNode newNode =null;
            toAddNode = null;

            if (m_xDocument == null || m_xDocument.DocumentElement == null)
            {
                return;
            }

            currentNode = m_xDocument.DocumentElement.SelectSingleNode
                ("Snapshots");
            if (currentNode != null)
            {
                // The first existing Snapshots element is removed, and a freshly built one is
                // appended last under the root.
                m_xDocument.DocumentElement.RemoveChild(currentNode );
            }
            currentNode = m_xDocument.CreateElement ( "Snapshots" );

            // write AddSnapshotToBookmark
            newNode = m_xDocument.CreateElement ("AddSnapshotToBookmark");
            // bool.ToString writes "True" or "False", which ReadSettings reads back with
            // Convert.ToBoolean.
            newNode.InnerText = m_chkAddSnapshot.Checked.ToString(); 
            currentNode.AppendChild(newNode);

            // write PlaybackSnapshotTime
            toAddNode = m_xDocument.CreateElement("PlaybackSnapshotTime");
            // The whole time of day is stored as a count of seconds. For example,
            // 00:02:10 is saved as "130".
            Int32 iSeconds =  (Int32)m_pickerTimeBefore.Value.TimeOfDay.TotalSeconds ;
            // The cast drops any fractional part of TotalSeconds.
            toAddNode.InnerText = iSeconds.ToString();   
            currentNode.AppendChild(toAddNode);
 
            m_xDocument.DocumentElement.AppendChild(currentNode);
        
        }



        /// <summary>
        /// The picker starts at midnight with up-down spinning, so its time of day begins at zero
        /// seconds. The check box starts checked, and the constructor then unchecks it.
        /// </summary>
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarksSnapshots));

            this.m_btnOk = new WinFormEx.VelverioShadeButton();

            this.m_btnCancel = new WinFormEx.VelverioShadeButton();

            this.m_grpProperties = new System.Windows.Forms.GroupBox();
            this.m_lblNote = new System.Windows.Forms.Label();
            this.m_grpPlaybackSnapshot = new System.Windows.Forms.GroupBox();

            this.m_lblNote2 = new System.Windows.Forms.Label();
            this.m_lbMinutesBefore = new System.Windows.Forms.Label();

            this.m_pickerTimeBefore = new System.Windows.Forms.DateTimePicker();

            this.m_chkAddSnapshot = new System.Windows.Forms.CheckBox();
            this.m_grpProperties.SuspendLayout();
            this.m_grpPlaybackSnapshot.SuspendLayout();
            this.SuspendLayout();


            // m_btnOk         

            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);

            // m_btnCancel         

            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);


            // m_grpProperties

            this.m_grpProperties.Controls.Add(this.m_lblNote);
            this.m_grpProperties.Controls.Add(this.m_grpPlaybackSnapshot);
            this.m_grpProperties.Controls.Add(this.m_chkAddSnapshot);
            resources.ApplyResources(this.m_grpProperties, "m_grpProperties");
            this.m_grpProperties.Name = "m_grpProperties";
            this.m_grpProperties.TabStop = false;

            
            // m_lblNote         
            resources.ApplyResources(this.m_lblNote, "m_lblNote");
            this.m_lblNote.Name = "m_lblNote";
   

            // m_grpPlaybackSnapshot
            this.m_grpPlaybackSnapshot.Controls.Add(this.m_lblNote2);
            this.m_grpPlaybackSnapshot.Controls.Add(this.m_lbMinutesBefore);
            this.m_grpPlaybackSnapshot.Controls.Add(this.m_pickerTimeBefore);
            resources.ApplyResources(this.m_grpPlaybackSnapshot, "m_grpPlaybackSnapshot");
            this.m_grpPlaybackSnapshot.Name = "m_grpPlaybackSnapshot";
            this.m_grpPlaybackSnapshot.TabStop = false;

            
            // m_lblNote2         
            resources.ApplyResources(this.m_lblNote2, "m_lblNote2");
            this.m_lblNote2.Name = "m_lblNote2";


            // m_lbMinutesBefore         
            resources.ApplyResources(this.m_lbMinutesBefore, "m_lbMinutesBefore");
            this.m_lbMinutesBefore.Name = "m_lbMinutesBefore";
   

            // m_pickerTimeBefore

            resources.ApplyResources(this.m_pickerTimeBefore, "m_pickerTimeBefore");
            this.m_pickerTimeBefore.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_pickerTimeBefore.Name = "m_pickerTimeBefore";
            this.m_pickerTimeBefore.ShowUpDown = true;       
            this.m_pickerTimeBefore.Value = new System.DateTime(2000,1,1, 0, 0, 0, 0);   
            this.m_pickerTimeBefore.ValueChanged += new System.EventHandler(this.OnPickerValueChanged);

        
            // m_chkAddSnapshot

            resources.ApplyResources(this.m_chkAddSnapshot, "m_chkAddSnapshot");
            this.m_chkAddSnapshot.Checked = true;
            this.m_chkAddSnapshot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkAddSnapshot.Name = "m_chkAddSnapshot";
            this.m_chkAddSnapshot.UseVisualStyleBackColor = true;
            this.m_chkAddSnapshot.CheckedChanged += new System.EventHandler(this.OnAddSnapshotCheckChanged);
            

            // CqwBookmarkSnapshots
  
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_grpProperties);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);           
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CqwBookmarksSnapshots";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;

            this.m_grpProperties.ResumeLayout(false);
            this.m_grpProperties.PerformLayout();
            this.m_grpPlaybackSnapshot.ResumeLayout(false);
            this.m_grpPlaybackSnapshot.PerformLayout();
            this.ResumeLayout(false);


        }
        #endregion 
    }
}
