/*
 * A user control that combines a rich text box with New, Open, Save, Font and Color buttons and
 * works with RTF files. Each button handler first raises its matching public event, whether or not
 * the action then completes, and then performs the action. The single flag m_bNeedSave is set by
 * every text change. It is cleared after New, a successful Open or a successful Save. New and Open
 * check it and, through AskForSave, offer to save before the current text is discarded.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace WinFormEx
{
	public class VelverioTextEditor : VelverioUserControl
	{
        #region Delegates
        public event EventHandler OnNew;
        public event EventHandler OnOpen;
        public event EventHandler OnSave;
        public event EventHandler OnFont;
        public event EventHandler OnColor;
        #endregion

		#region Construction & Destruction
		public VelverioTextEditor()
		{
            m_bNeedSave = false;
            bool bFailed = true;
            try
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();

                // Runs after InitializeComponent because the buttons it decorates are created
                // there.
                SetButtonsImages();

                // Subscribed only once InitializeComponent has created m_RichTextBox; from here on
                // every text change marks the document unsaved.
                m_RichTextBox.TextChanged += new EventHandler(OnRichTextBoxTextChanged);
                bFailed = false;
            }
            finally
            {
                if(bFailed)
                    // if a program needs to be secured against exceptions, then they should be in the finally block
                    Dispose(true);
            }
        }
		#endregion
		#region Implementation
		#region Methods
		/// <summary>
		/// Inserts a bitmap by placing it on the system clipboard, which replaces whatever the
		/// clipboard held, and pasting it at the current selection of the rich text box; a null
		/// bitmap is ignored.
		/// </summary>
		public void AddBitmapToText( Bitmap pBitmap )
		{
			//check params
			if( pBitmap == null)
				return;
		
			//insert bitmap
			Clipboard.SetImage(pBitmap);
			m_RichTextBox.Paste(DataFormats.GetFormat(DataFormats.Bitmap));
			m_RichTextBox.Select();
		}

		/// <summary>
		/// Appending raises TextChanged, so added text marks the document unsaved.
		/// </summary>
		public void AddText(String sText)
		{
			m_RichTextBox.AppendText(sText);
        }
        #endregion
        #region Event Handling
        protected void raise_OnNew(object value0, EventArgs value1)
        {
            // Copying the event to a local first means the null check and the call see the same
            // handler list even if a subscriber detaches in between; the other raise_ methods
            // follow the same pattern.
            EventHandler multi_cast;
            multi_cast = OnNew;
            if (multi_cast != null)
                multi_cast(value0, value1);
        }

        protected void raise_OnOpen(object value0, EventArgs value1)
        {
            EventHandler multi_cast;
            multi_cast = OnOpen;
            if (multi_cast != null)
                multi_cast(value0, value1);
        }

        protected void raise_OnSave(object value0, EventArgs value1)
        {
            EventHandler multi_cast;
            multi_cast = OnSave;
            if (multi_cast != null)
                multi_cast(value0, value1);
        }

        protected void raise_OnFont(object value0, EventArgs value1)
        {
            EventHandler multi_cast;
            multi_cast = OnFont;
            if (multi_cast != null)
                multi_cast(value0, value1);
        }

        protected void raise_OnColor(object value0, EventArgs value1)
        {
            EventHandler multi_cast;
            multi_cast = OnColor;
            if (multi_cast != null)
                multi_cast(value0, value1);
        }
		#endregion
        #region Event Handling
        private void Destroy()
        {
            if (components != null)
                components.Dispose();
        }
        #endregion

        private void SetButtonsImages()
        {
            // When LoadIcon returns null for a name, that button keeps the background image set by
            // InitializeComponent.
            Icon icon = VelverioImageResources.LoadIcon("New");
            if(icon != null)
                m_btnNew.BackgroundImage = icon.ToBitmap();

            icon = VelverioImageResources.LoadIcon("Color");
            if(icon != null)
                m_btnColor.BackgroundImage = icon.ToBitmap();

            icon = VelverioImageResources.LoadIcon("Folder");
            if(icon != null)
                m_btnOpen.BackgroundImage = icon.ToBitmap();

            icon = VelverioImageResources.LoadIcon("Font");
            if(icon != null)
                m_btnFont.BackgroundImage = icon.ToBitmap();

            icon = VelverioImageResources.LoadIcon("Save");
            if(icon != null)
                m_btnSave.BackgroundImage = icon.ToBitmap();
        }

        private void OnButtonNew(object sender, System.EventArgs e)
        {
            raise_OnNew(this, new EventArgs());

            // The prompt only offers to save; whatever the answer, and even if the save dialog is
            // cancelled, the text is cleared next.
            if (m_bNeedSave)
                AskForSave();
            m_RichTextBox.Text = string.Empty;
            // Assigning Text raises TextChanged, which sets the flag again, so it is reset after
            // the clear.
            m_bNeedSave = false;
        }

        private void OnButtonOpen(object sender, System.EventArgs e)
        {
            raise_OnOpen(this, new EventArgs());

            // The open dialog is shown after the prompt whatever its answer; cancelling the open
            // dialog leaves both the text and the flag unchanged.
            if (m_bNeedSave)
                AskForSave();
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dialog.Filter = "rtf files (*.rtf)|*.rtf";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                m_RichTextBox.LoadFile(dialog.FileName);
                // Cleared after loading so that the freshly loaded file counts as unchanged.
                m_bNeedSave = false;
            }
        }
        private void OnButtonSave(object sender, System.EventArgs e)
        {
            raise_OnSave(this, new EventArgs());
            // The flag is cleared only when the file is actually written.
            Save();
        }

        private void OnButtonFont(object sender, System.EventArgs e)
        {
            raise_OnFont(this, new EventArgs());
            FontDialog dialog = new FontDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The chosen font applies to the current selection, or to text typed next at the
                // caret when nothing is selected; the color handler works the same way.
                m_RichTextBox.Select();
                m_RichTextBox.SelectionFont = dialog.Font;
            }
        }

        private void OnButtonColor(object sender, System.EventArgs e)
        {
            raise_OnColor(this, new EventArgs());
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                m_RichTextBox.Select();
                Color color = dialog.Color;
                m_RichTextBox.SelectionColor = color;
            }
        }

        /// <summary>
        /// Shared by the Save button and AskForSave; the user confirms before an existing file is
        /// overwritten, and a cancelled dialog leaves m_bNeedSave set.
        /// </summary>
        private void Save()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dialog.Filter = "rtf files (*.rtf)|*.rtf";
            dialog.OverwritePrompt = true;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                m_RichTextBox.SaveFile(dialog.FileName);
                m_bNeedSave = false;
            }
        }

        private void AskForSave()
        {
            DialogResult result;
            // The caption is the parent control's Name, so the control needs a parent whenever New
            // or Open runs with unsaved changes.
            result = VelverioMsgBox.Show(VelverioStringTable.LoadString("IDS_SAVE_CHANGES"), this.Parent.Name,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, this);
            if (result == DialogResult.Yes)
                Save();
        }

        private void OnRichTextBoxTextChanged(object sender, System.EventArgs e)
        {
            m_bNeedSave = true;
        }

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelverioTextEditor));
            this.m_RichTextBox = new System.Windows.Forms.RichTextBox();
            this.m_btnOpen = new WinFormEx.VelverioShadeButton();
            this.m_btnSave = new WinFormEx.VelverioShadeButton();
            this.m_btnFont = new WinFormEx.VelverioShadeButton();
            this.m_btnColor = new WinFormEx.VelverioShadeButton();
            this.m_btnNew = new WinFormEx.VelverioShadeButton();
            this.SuspendLayout();
            // 
            // m_RichTextBox
            // 
            resources.ApplyResources(this.m_RichTextBox, "m_RichTextBox");
            this.m_RichTextBox.EnableAutoDragDrop = true;
            this.m_RichTextBox.Name = "m_RichTextBox";
            // 
            // m_btnOpen
            // 
            resources.ApplyResources(this.m_btnOpen, "m_btnOpen");
            this.m_btnOpen.Name = "m_btnOpen";
            this.m_btnOpen.UseVisualStyleBackColor = true;
            this.m_btnOpen.Click += new System.EventHandler(this.OnButtonOpen);
            // 
            // m_btnSave
            // 
            resources.ApplyResources(this.m_btnSave, "m_btnSave");
            this.m_btnSave.Name = "m_btnSave";
            this.m_btnSave.UseVisualStyleBackColor = true;
            this.m_btnSave.Click += new System.EventHandler(this.OnButtonSave);
            // 
            // m_btnFont
            // 
            resources.ApplyResources(this.m_btnFont, "m_btnFont");
            this.m_btnFont.Name = "m_btnFont";
            this.m_btnFont.UseVisualStyleBackColor = true;
            this.m_btnFont.Click += new System.EventHandler(this.OnButtonFont);
            // 
            // m_btnColor
            // 
            resources.ApplyResources(this.m_btnColor, "m_btnColor");
            this.m_btnColor.Name = "m_btnColor";
            this.m_btnColor.UseVisualStyleBackColor = true;
            this.m_btnColor.Click += new System.EventHandler(this.OnButtonColor);
            // 
            // m_btnNew
            // 
            resources.ApplyResources(this.m_btnNew, "m_btnNew");
            this.m_btnNew.Name = "m_btnNew";
            this.m_btnNew.UseVisualStyleBackColor = true;
            this.m_btnNew.Click += new System.EventHandler(this.OnButtonNew);
            // 
            // VelverioTextEditor
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnNew);
            this.Controls.Add(this.m_btnColor);
            this.Controls.Add(this.m_btnFont);
            this.Controls.Add(this.m_btnSave);
            this.Controls.Add(this.m_btnOpen);
            this.Controls.Add(this.m_RichTextBox);
            this.Name = "VelverioTextEditor";
            this.ResumeLayout(false);

		}
		/// <summary>
		/// Destroy runs inside try so that base.Dispose still releases the child controls even if
		/// Destroy throws; the finalizer path skips Destroy.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing) 
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
		}
		
		#endregion

		#region Variables, Constants, enums
        private System.Windows.Forms.RichTextBox m_RichTextBox;
        private VelverioShadeButton m_btnOpen;
        private VelverioShadeButton m_btnSave;
        private VelverioShadeButton m_btnFont;
        private VelverioShadeButton m_btnColor;
        private VelverioShadeButton m_btnNew;
        private Container components;        
       
        /// <summary>
        /// True once the rich text content has changed since the last New, successful Open or
        /// successful Save.
        /// </summary>
        private bool m_bNeedSave;
        
        #endregion
        #endregion
	}
}
