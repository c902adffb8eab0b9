namespace VirtualMatrixWinFormsLibrary
{
    partial class TimeSettings
    {

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeSettings));
            this.m_grpDate = new System.Windows.Forms.GroupBox();
            this.m_monthCalendar = new System.Windows.Forms.MonthCalendar();
            this.m_dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.m_pictureMap = new System.Windows.Forms.PictureBox();
            this.m_chkUseDayLight = new System.Windows.Forms.CheckBox();
            this.m_cboTimeZone = new System.Windows.Forms.ComboBox();
            this.m_btnOK = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_btnCancel = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_grpTime = new System.Windows.Forms.GroupBox();
            this.m_analogClock = new WinFormEx.VelverioAnalogClock();
            this.m_grpTimeZone = new System.Windows.Forms.GroupBox();
            m_grpDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureMap)).BeginInit();
            this.m_grpTime.SuspendLayout();
            this.m_grpTimeZone.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpDate
            // 
            this.m_grpDate.Controls.Add(this.m_monthCalendar);
            resources.ApplyResources(this.m_grpDate, "m_grpDate");
            this.m_grpDate.Name = "m_grpDate";
            this.m_grpDate.TabStop = false;
            // 
            // m_monthCalendar
            // 
            resources.ApplyResources(this.m_monthCalendar, "m_monthCalendar");
            this.m_monthCalendar.Name = "m_monthCalendar";
            this.m_monthCalendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.OnDateChanged);
            // 
            // m_dateTimePicker
            // 
            resources.ApplyResources(this.m_dateTimePicker, "m_dateTimePicker");
            this.m_dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_dateTimePicker.Name = "m_dateTimePicker";
            this.m_dateTimePicker.ShowUpDown = true;
            this.m_dateTimePicker.ValueChanged += new System.EventHandler(this.OnDateTimePickerTimeChanged);
            this.m_dateTimePicker.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDateTimePickerKeyDown);
            // 
            // m_pictureMap
            // 
            resources.ApplyResources(this.m_pictureMap, "m_pictureMap");
            this.m_pictureMap.Name = "m_pictureMap";
            this.m_pictureMap.TabStop = false;
            // 
            // m_chkUseDayLight
            // 
            resources.ApplyResources(this.m_chkUseDayLight, "m_chkUseDayLight");
            this.m_chkUseDayLight.Name = "m_chkUseDayLight";
            this.m_chkUseDayLight.UseVisualStyleBackColor = true;
            this.m_chkUseDayLight.CheckedChanged += new System.EventHandler(this.OnCheckedChangeDayLight);
            // 
            // m_cboTimeZone
            // 
            this.m_cboTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cboTimeZone.FormattingEnabled = true;
            resources.ApplyResources(this.m_cboTimeZone, "m_cboTimeZone");
            this.m_cboTimeZone.Name = "m_cboTimeZone";
            this.m_cboTimeZone.SelectedIndexChanged += new System.EventHandler(this.OnSelectedChangeComboTimeZone);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.OnBtnOk);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // m_grpTime
            // 
            this.m_grpTime.Controls.Add(this.m_dateTimePicker);
            this.m_grpTime.Controls.Add(this.m_analogClock);
            resources.ApplyResources(this.m_grpTime, "m_grpTime");
            this.m_grpTime.Name = "m_grpTime";
            this.m_grpTime.TabStop = false;
            // 
            // m_analogClock
            // 
            this.m_analogClock.BackColor = System.Drawing.Color.White;
            this.m_analogClock.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_analogClock, "m_analogClock");
            this.m_analogClock.Name = "m_analogClock";
            // 
            // m_grpTimeZone
            // 
            this.m_grpTimeZone.Controls.Add(this.m_chkUseDayLight);
            this.m_grpTimeZone.Controls.Add(this.m_pictureMap);
            this.m_grpTimeZone.Controls.Add(this.m_cboTimeZone);
            resources.ApplyResources(this.m_grpTimeZone, "m_grpTimeZone");
            this.m_grpTimeZone.Name = "m_grpTimeZone";
            this.m_grpTimeZone.TabStop = false;
            // 
            // TimeSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_grpTime);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_grpTimeZone);
            this.Controls.Add(this.m_grpDate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TimeSettings";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.TimeSettings_Load);
            m_grpDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureMap)).EndInit();
            this.m_grpTime.ResumeLayout(false);
            this.m_grpTimeZone.ResumeLayout(false);
            this.m_grpTimeZone.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion



        #region controls
        #endregion
    }
}
