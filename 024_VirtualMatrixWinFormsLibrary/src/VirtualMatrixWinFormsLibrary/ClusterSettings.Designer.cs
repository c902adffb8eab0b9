namespace VirtualMatrixWinFormsLibrary
{
    partial class ClusterSettings
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1800:DoNotCastUnnecessarily")]  // ICR-0250-Cast Is Necessary Due To The Structure Of velverioLib.
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(VirtualMatrixWinFormsLibrary.ClusterSettings));
            this.m_ButtonClose = new global::WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_ClusterSetFrame = new global::System.Windows.Forms.GroupBox();
            this.m_ButtonEditSet = new global::WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_ButtonSetWorkingSet = new global::WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_ListOfSets = new global::WinFormEx.VelverioListViewEdit(this.m_hAttributes);
            this.m_ButtonDelete = new global::WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_ButtonRename = new global::WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_ButtonAdd = new global::WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_TextNote = new System.Windows.Forms.Label();
            this.m_ClusterSetFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ButtonClose
            // 
            resources.ApplyResources(this.m_ButtonClose, "m_ButtonClose");
            this.m_ButtonClose.Name = "m_ButtonClose";
            this.m_ButtonClose.UseVisualStyleBackColor = true;
            this.m_ButtonClose.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // m_ClusterSetFrame
            // 
            this.m_ClusterSetFrame.Controls.Add(this.m_ButtonEditSet);
            this.m_ClusterSetFrame.Controls.Add(this.m_ButtonSetWorkingSet);
            this.m_ClusterSetFrame.Controls.Add(this.m_ListOfSets);
            this.m_ClusterSetFrame.Controls.Add(this.m_ButtonDelete);
            this.m_ClusterSetFrame.Controls.Add(this.m_ButtonRename);
            this.m_ClusterSetFrame.Controls.Add(this.m_ButtonAdd);
            resources.ApplyResources(this.m_ClusterSetFrame, "m_ClusterSetFrame");
            this.m_ClusterSetFrame.Name = "m_ClusterSetFrame";
            this.m_ClusterSetFrame.TabStop = false;
            // 
            // m_ButtonEditSet
            // 
            resources.ApplyResources(this.m_ButtonEditSet, "m_ButtonEditSet");
            this.m_ButtonEditSet.Name = "m_ButtonEditSet";
            this.m_ButtonEditSet.UseVisualStyleBackColor = true;
            this.m_ButtonEditSet.Click += new System.EventHandler(this.OnEditClusterClick);
            // 
            // m_ButtonSetWorkingSet
            // 
            resources.ApplyResources(this.m_ButtonSetWorkingSet, "m_ButtonSetWorkingSet");
            this.m_ButtonSetWorkingSet.Name = "m_ButtonSetWorkingSet";
            this.m_ButtonSetWorkingSet.UseVisualStyleBackColor = true;
            this.m_ButtonSetWorkingSet.Click += new System.EventHandler(this.OnSetWorkingClusterClick);
            // 
            // m_ListOfSets
            // 
            this.m_ListOfSets.CausesValidation = false;
            this.m_ListOfSets.DisplayEditOnItemSelect = true;
            this.m_ListOfSets.FullRowSelect = true;
            this.m_ListOfSets.GridLines = true;
            this.m_ListOfSets.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_ListOfSets.HideSelection = false;
            resources.ApplyResources(this.m_ListOfSets, "m_ListOfSets");
            this.m_ListOfSets.MaxLength = int.MaxValue;
            this.m_ListOfSets.MultiSelect = false;
            this.m_ListOfSets.Name = "m_ListOfSets";
            this.m_ListOfSets.OwnerDraw = true;
            this.m_ListOfSets.UseCompatibleStateImageBehavior = false;
            this.m_ListOfSets.View = System.Windows.Forms.View.Details;
            this.m_ListOfSets.DoubleClick += new System.EventHandler(this.OnGroupListDoubleClick);
            this.m_ListOfSets.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            this.m_ListOfSets.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.OnAfterLabelEdit);
            // 
            // m_ButtonDelete
            // 
            resources.ApplyResources(this.m_ButtonDelete, "m_ButtonDelete");
            this.m_ButtonDelete.Name = "m_ButtonDelete";
            this.m_ButtonDelete.UseVisualStyleBackColor = true;
            this.m_ButtonDelete.Click += new System.EventHandler(this.OnDeleteClusterClick);
            // 
            // m_ButtonRename
            // 
            resources.ApplyResources(this.m_ButtonRename, "m_ButtonRename");
            this.m_ButtonRename.Name = "m_ButtonRename";
            this.m_ButtonRename.UseVisualStyleBackColor = true;
            this.m_ButtonRename.Click += new System.EventHandler(this.OnRenameClusterClick);
            // 
            // m_ButtonAdd
            // 
            resources.ApplyResources(this.m_ButtonAdd, "m_ButtonAdd");
            this.m_ButtonAdd.Name = "m_ButtonAdd";
            this.m_ButtonAdd.UseVisualStyleBackColor = true;
            this.m_ButtonAdd.Click += new System.EventHandler(this.OnAddClusterClick);
            // 
            // m_TextNote
            // 
            this.m_TextNote.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_TextNote, "m_TextNote");
            this.m_TextNote.Name = "m_TextNote";
            // 
            // ClusterSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_TextNote);
            this.Controls.Add(this.m_ButtonClose);
            this.Controls.Add(this.m_ClusterSetFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClusterSettings";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ClusterSettings_FormClosed);
            this.Load += new System.EventHandler(this.ClusterSettings_Load);
            this.m_ClusterSetFrame.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
