namespace DalvaToDemo
{
    partial class PrivenexDemoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.treeDevices = new System.Windows.Forms.TreeView();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lstSelected = new System.Windows.Forms.ListBox();
            this.cmbSites = new System.Windows.Forms.ComboBox();
            this.rbLive = new System.Windows.Forms.RadioButton();
            this.rbDatabase = new System.Windows.Forms.RadioButton();
            this.btnListTx = new System.Windows.Forms.Button();
            this.lstTx = new System.Windows.Forms.ListBox();
            this.chkGroup = new System.Windows.Forms.CheckBox();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnDeactivate = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.lblStep = new System.Windows.Forms.Label();
            this.numStep = new System.Windows.Forms.NumericUpDown();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.numSpeed = new System.Windows.Forms.NumericUpDown();
            this.chkFrameData = new System.Windows.Forms.CheckBox();
            this.chkEpisodesOnly = new System.Windows.Forms.CheckBox();
            this.lblLimits = new System.Windows.Forms.Label();
            this.pnlVideo = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.numStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpeed)).BeginInit();
            this.SuspendLayout();
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(12, 15);
            this.lblUser.Size = new System.Drawing.Size(60, 20);
            this.lblUser.Text = "User";
            this.lblUser.Name = "lblUser";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(75, 12);
            this.txtUser.Size = new System.Drawing.Size(120, 22);
            this.txtUser.Name = "txtUser";
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(205, 15);
            this.lblPassword.Size = new System.Drawing.Size(70, 20);
            this.lblPassword.Text = "Password";
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(280, 12);
            this.txtPassword.Size = new System.Drawing.Size(120, 22);
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.Name = "txtPassword";
            // 
            // btnLogin
            // 
            this.btnLogin.Enabled = false;
            this.btnLogin.Location = new System.Drawing.Point(410, 10);
            this.btnLogin.Size = new System.Drawing.Size(80, 26);
            this.btnLogin.Text = "Log in";
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(500, 15);
            this.lblStatus.Size = new System.Drawing.Size(470, 20);
            this.lblStatus.Name = "lblStatus";
            // 
            // treeDevices
            // 
            this.treeDevices.HideSelection = false;
            this.treeDevices.Location = new System.Drawing.Point(12, 45);
            this.treeDevices.Size = new System.Drawing.Size(240, 300);
            this.treeDevices.Name = "treeDevices";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(12, 350);
            this.btnAdd.Size = new System.Drawing.Size(115, 26);
            this.btnAdd.Text = "Add";
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(137, 350);
            this.btnRemove.Size = new System.Drawing.Size(115, 26);
            this.btnRemove.Text = "Remove";
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // lstSelected
            // 
            this.lstSelected.Location = new System.Drawing.Point(12, 382);
            this.lstSelected.Size = new System.Drawing.Size(240, 95);
            this.lstSelected.Name = "lstSelected";
            // 
            // cmbSites
            // 
            this.cmbSites.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSites.Location = new System.Drawing.Point(265, 45);
            this.cmbSites.Size = new System.Drawing.Size(160, 24);
            this.cmbSites.Name = "cmbSites";
            // 
            // rbLive
            // 
            this.rbLive.Checked = true;
            this.rbLive.Location = new System.Drawing.Point(435, 45);
            this.rbLive.Size = new System.Drawing.Size(60, 24);
            this.rbLive.Text = "Live";
            this.rbLive.Name = "rbLive";
            // 
            // rbDatabase
            // 
            this.rbDatabase.Location = new System.Drawing.Point(500, 45);
            this.rbDatabase.Size = new System.Drawing.Size(90, 24);
            this.rbDatabase.Text = "Database";
            this.rbDatabase.Name = "rbDatabase";
            // 
            // btnListTx
            // 
            this.btnListTx.Location = new System.Drawing.Point(595, 44);
            this.btnListTx.Size = new System.Drawing.Size(130, 26);
            this.btnListTx.Text = "List transmitters";
            this.btnListTx.Name = "btnListTx";
            this.btnListTx.Click += new System.EventHandler(this.btnListTx_Click);
            // 
            // lstTx
            // 
            this.lstTx.Location = new System.Drawing.Point(265, 75);
            this.lstTx.Size = new System.Drawing.Size(460, 80);
            this.lstTx.Name = "lstTx";
            // 
            // chkGroup
            // 
            this.chkGroup.Location = new System.Drawing.Point(265, 162);
            this.chkGroup.Size = new System.Drawing.Size(130, 24);
            this.chkGroup.Text = "Group playback";
            this.chkGroup.Name = "chkGroup";
            // 
            // btnActivate
            // 
            this.btnActivate.Location = new System.Drawing.Point(400, 161);
            this.btnActivate.Size = new System.Drawing.Size(90, 26);
            this.btnActivate.Text = "Activate";
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnDeactivate
            // 
            this.btnDeactivate.Location = new System.Drawing.Point(495, 161);
            this.btnDeactivate.Size = new System.Drawing.Size(90, 26);
            this.btnDeactivate.Text = "Deactivate";
            this.btnDeactivate.Name = "btnDeactivate";
            this.btnDeactivate.Click += new System.EventHandler(this.btnDeactivate_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Location = new System.Drawing.Point(590, 161);
            this.btnPlay.Size = new System.Drawing.Size(65, 26);
            this.btnPlay.Text = "Play";
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(660, 161);
            this.btnStop.Size = new System.Drawing.Size(65, 26);
            this.btnStop.Text = "Stop";
            this.btnStop.Name = "btnStop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lblStep
            // 
            this.lblStep.Location = new System.Drawing.Point(735, 45);
            this.lblStep.Size = new System.Drawing.Size(50, 20);
            this.lblStep.Text = "Step";
            this.lblStep.Name = "lblStep";
            // 
            // numStep
            // 
            this.numStep.Location = new System.Drawing.Point(790, 44);
            this.numStep.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.numStep.Minimum = new decimal(new int[] { 16, 0, 0, -2147483648 });
            this.numStep.Size = new System.Drawing.Size(60, 22);
            this.numStep.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numStep.Name = "numStep";
            // 
            // lblSpeed
            // 
            this.lblSpeed.Location = new System.Drawing.Point(735, 75);
            this.lblSpeed.Size = new System.Drawing.Size(55, 20);
            this.lblSpeed.Text = "Speed %";
            this.lblSpeed.Name = "lblSpeed";
            // 
            // numSpeed
            // 
            this.numSpeed.Location = new System.Drawing.Point(790, 74);
            this.numSpeed.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numSpeed.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSpeed.Size = new System.Drawing.Size(80, 22);
            this.numSpeed.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.numSpeed.Name = "numSpeed";
            // 
            // chkFrameData
            // 
            this.chkFrameData.Location = new System.Drawing.Point(735, 105);
            this.chkFrameData.Size = new System.Drawing.Size(110, 24);
            this.chkFrameData.Text = "Frame data";
            this.chkFrameData.Name = "chkFrameData";
            // 
            // chkEpisodesOnly
            // 
            this.chkEpisodesOnly.Location = new System.Drawing.Point(735, 131);
            this.chkEpisodesOnly.Size = new System.Drawing.Size(120, 24);
            this.chkEpisodesOnly.Text = "Episodes only";
            this.chkEpisodesOnly.Name = "chkEpisodesOnly";
            // 
            // lblLimits
            // 
            this.lblLimits.Location = new System.Drawing.Point(265, 445);
            this.lblLimits.Size = new System.Drawing.Size(640, 20);
            this.lblLimits.Text = "Time limits:";
            this.lblLimits.Name = "lblLimits";
            // 
            // pnlVideo
            // 
            this.pnlVideo.BackColor = System.Drawing.Color.Black;
            this.pnlVideo.Location = new System.Drawing.Point(265, 195);
            this.pnlVideo.Size = new System.Drawing.Size(640, 240);
            this.pnlVideo.Name = "pnlVideo";
            // 
            // PrivenexDemoForm
            // 
            this.ClientSize = new System.Drawing.Size(984, 490);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.treeDevices);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lstSelected);
            this.Controls.Add(this.cmbSites);
            this.Controls.Add(this.rbLive);
            this.Controls.Add(this.rbDatabase);
            this.Controls.Add(this.btnListTx);
            this.Controls.Add(this.lstTx);
            this.Controls.Add(this.chkGroup);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnDeactivate);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lblStep);
            this.Controls.Add(this.numStep);
            this.Controls.Add(this.lblSpeed);
            this.Controls.Add(this.numSpeed);
            this.Controls.Add(this.chkFrameData);
            this.Controls.Add(this.chkEpisodesOnly);
            this.Controls.Add(this.lblLimits);
            this.Controls.Add(this.pnlVideo);
            this.Name = "PrivenexDemoForm";
            this.Text = "Privenex Demo";
            ((System.ComponentModel.ISupportInitialize)(this.numStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpeed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label lblUser;
        internal System.Windows.Forms.TextBox txtUser;
        internal System.Windows.Forms.Label lblPassword;
        internal System.Windows.Forms.TextBox txtPassword;
        internal System.Windows.Forms.Button btnLogin;
        internal System.Windows.Forms.Label lblStatus;
        internal System.Windows.Forms.TreeView treeDevices;
        internal System.Windows.Forms.Button btnAdd;
        internal System.Windows.Forms.Button btnRemove;
        internal System.Windows.Forms.ListBox lstSelected;
        internal System.Windows.Forms.ComboBox cmbSites;
        internal System.Windows.Forms.RadioButton rbLive;
        internal System.Windows.Forms.RadioButton rbDatabase;
        internal System.Windows.Forms.Button btnListTx;
        internal System.Windows.Forms.ListBox lstTx;
        internal System.Windows.Forms.CheckBox chkGroup;
        internal System.Windows.Forms.Button btnActivate;
        internal System.Windows.Forms.Button btnDeactivate;
        internal System.Windows.Forms.Button btnPlay;
        internal System.Windows.Forms.Button btnStop;
        internal System.Windows.Forms.Label lblStep;
        internal System.Windows.Forms.NumericUpDown numStep;
        internal System.Windows.Forms.Label lblSpeed;
        internal System.Windows.Forms.NumericUpDown numSpeed;
        internal System.Windows.Forms.CheckBox chkFrameData;
        internal System.Windows.Forms.CheckBox chkEpisodesOnly;
        internal System.Windows.Forms.Label lblLimits;
        internal System.Windows.Forms.Panel pnlVideo;
    }
}
