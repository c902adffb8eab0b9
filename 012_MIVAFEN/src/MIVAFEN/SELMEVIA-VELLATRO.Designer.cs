namespace MIVAFEN {
    internal class FieldPropertyDescriptor : System.ComponentModel.PropertyDescriptor {
        private System.Reflection.FieldInfo _field;
        private bool _bReadOnly;

        public FieldPropertyDescriptor(System.Reflection.FieldInfo field, bool bReadOnly)
            : base(field.Name, (System.Attribute[])field.GetCustomAttributes(typeof(System.Attribute), true)) {
            _field = field;
            _bReadOnly = bReadOnly;
        }

        public override bool Equals(object obj) {
            FieldPropertyDescriptor other = obj as FieldPropertyDescriptor;
            return other != null && other._field.Equals(_field);
        }

        public override int GetHashCode() {
            return _field.GetHashCode();
        }

        public override void ResetValue(object component) {
        }

        public override bool CanResetValue(object component) {
            return false;
        }

        public override bool ShouldSerializeValue(object component) {
            return true;
        }

        public override object GetValue(object component) {
            return _field.GetValue(component);
        }

        public override void SetValue(object component, object value) {
            _field.SetValue(component, value);
            OnValueChanged(component, System.EventArgs.Empty);
        }

        public System.Reflection.FieldInfo Field {
            get { return _field; }
        }

        public override bool IsReadOnly {
            get { return _bReadOnly; }
        }

        public override System.Type ComponentType {
            get { return _field.DeclaringType; }
        }

        public override System.Type PropertyType {
            get { return _field.FieldType; }
        }
    }

    public class StringResource {
        [System.ComponentModel.Description("Original string, existing in original dll")]
        public string OriginalString;
        [System.ComponentModel.Description("Translated string, that will be saved in resource dll")]
        public string TranslatedString;
        private object resource;

        public object ResourcePtr {
            set { resource = value; }
            get { return resource; }
        }

        public StringResource() {
        }
    }

    internal class StringTypeDescriptor : SELMEVIATypeDescriptorBase {
        private System.EventHandler m_hCallbackOnValueChanged;

        public StringTypeDescriptor(StringResource stringItem, System.EventHandler callbackOnValueChanged)
            : base(stringItem) {
            m_hCallbackOnValueChanged = callbackOnValueChanged;
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Attribute[] attributes) {
            bool filter = attributes != null && attributes.Length > 0;
            System.ComponentModel.PropertyDescriptorCollection properties = new System.ComponentModel.PropertyDescriptorCollection(null);
            System.Reflection.FieldInfo[] fields = _target.GetType().GetFields();
            for (int i = 0; i < fields.Length; i++) {
                System.Reflection.FieldInfo field = fields[i];
                FieldPropertyDescriptor descriptor = new FieldPropertyDescriptor(field, field.Name == "OriginalString");
                descriptor.AddValueChanged(_target, m_hCallbackOnValueChanged);
                if (!filter || descriptor.Attributes.Contains(attributes)) {
                    properties.Add(descriptor);
                }
            }
            return properties;
        }
    }

    public class DlgItemResource {
        [System.ComponentModel.Description("Original dialog item text, existing in original dll")]
        public string OriginalText;
        [System.ComponentModel.Description("Translated dialog item text, that will be saved in resource dll")]
        public string TranslatedText;
        [System.ComponentModel.Description("New font, that will be saved in resource dll (used for all controls of this type)")]
        public System.Drawing.Font NewFont;
        private System.IntPtr resource;

        public System.IntPtr ResourcePtr {
            set { resource = value; }
            get { return resource; }
        }

        public DlgItemResource() {
        }
    }

    internal class DlgItemTypeDescriptor : SELMEVIATypeDescriptorBase {
        private System.EventHandler m_hCallbackOnValueChanged;

        private bool IsReadOnly(string fieldName) {
            return fieldName == "OriginalText";
        }

        public DlgItemTypeDescriptor(DlgItemResource dlgItem, System.EventHandler callbackOnValueChanged)
            : base(dlgItem) {
            m_hCallbackOnValueChanged = callbackOnValueChanged;
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Attribute[] attributes) {
            bool filter = attributes != null && attributes.Length > 0;
            System.ComponentModel.PropertyDescriptorCollection properties = new System.ComponentModel.PropertyDescriptorCollection(null);
            System.Reflection.FieldInfo[] fields = _target.GetType().GetFields();
            for (int i = 0; i < fields.Length; i++) {
                System.Reflection.FieldInfo field = fields[i];
                FieldPropertyDescriptor descriptor = new FieldPropertyDescriptor(field, IsReadOnly(field.Name));
                descriptor.AddValueChanged(_target, m_hCallbackOnValueChanged);
                if (!filter || descriptor.Attributes.Contains(attributes)) {
                    properties.Add(descriptor);
                }
            }
            return properties;
        }
    }

    public partial class Finder : System.Windows.Forms.Form {
        private const uint MB_ICONASTERISK = 0x40;

        private System.Windows.Forms.ComboBox m_cboContext;
        private System.Windows.Forms.ComboBox m_cboCategory;
        private System.Windows.Forms.Label m_lblFindWhat;
        private System.Windows.Forms.Label m_lblCategory;
        private System.Windows.Forms.Button m_btnFind;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.CheckBox m_chkMatchWholeWord;
        private System.Windows.Forms.CheckBox m_chkMatchCase;
        private System.Windows.Forms.CheckBox m_chkAll;
        private System.ComponentModel.Container components;

        public unsafe Finder(s_FindSpecification* pFindSpec) {
            InitializeComponent();
            byte* spec = (byte*)pFindSpec;
            m_chkMatchWholeWord.Checked = spec[8] != 0;
            m_chkMatchCase.Checked = spec[9] != 0;
            m_chkAll.Checked = spec[10] != 0;
            switch (*(int*)(spec + 4)) {
            case 0:
                m_cboCategory.SelectedIndex = 0;
                break;
            case 1:
                m_cboCategory.SelectedIndex = 1;
                break;
            default:
                m_cboCategory.SelectedIndex = 2;
                break;
            }
            LoadParemeters();
            m_cboContext.Text = new string(Module1.GetBufferPointer((NativeInterop.AtlStringData*)pFindSpec));
        }

        private void DisposeComponents() {
            if (components != null) {
                components.Dispose();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    DisposeComponents();
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Finder));
            this.m_cboContext = new System.Windows.Forms.ComboBox();
            this.m_cboCategory = new System.Windows.Forms.ComboBox();
            this.m_lblFindWhat = new System.Windows.Forms.Label();
            this.m_lblCategory = new System.Windows.Forms.Label();
            this.m_btnFind = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_chkMatchWholeWord = new System.Windows.Forms.CheckBox();
            this.m_chkMatchCase = new System.Windows.Forms.CheckBox();
            this.m_chkAll = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();

            this.m_cboContext.FormattingEnabled = true;
            this.m_cboContext.Location = new System.Drawing.Point(66, 12);
            this.m_cboContext.Name = "m_cboContext";
            this.m_cboContext.Size = new System.Drawing.Size(172, 21);
            this.m_cboContext.TabIndex = 0;

            this.m_cboCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cboCategory.FormattingEnabled = true;
            this.m_cboCategory.Items.AddRange(new object[] {
                "Original & Translation",
                "Original",
                "Translation"});
            this.m_cboCategory.Location = new System.Drawing.Point(66, 39);
            this.m_cboCategory.Name = "m_cboCategory";
            this.m_cboCategory.Size = new System.Drawing.Size(172, 21);
            this.m_cboCategory.TabIndex = 1;

            this.m_lblFindWhat.AutoSize = true;
            this.m_lblFindWhat.Location = new System.Drawing.Point(9, 15);
            this.m_lblFindWhat.Name = "m_lblFindWhat";
            this.m_lblFindWhat.Size = new System.Drawing.Size(56, 13);
            this.m_lblFindWhat.TabIndex = 2;
            this.m_lblFindWhat.Text = "Find what:";

            this.m_lblCategory.AutoSize = true;
            this.m_lblCategory.Location = new System.Drawing.Point(3, 43);
            this.m_lblCategory.Name = "m_lblCategory";
            this.m_lblCategory.Size = new System.Drawing.Size(63, 13);
            this.m_lblCategory.TabIndex = 3;
            this.m_lblCategory.Text = "In category:";

            this.m_btnFind.Location = new System.Drawing.Point(248, 10);
            this.m_btnFind.Name = "m_btnFind";
            this.m_btnFind.Size = new System.Drawing.Size(71, 23);
            this.m_btnFind.TabIndex = 4;
            this.m_btnFind.Text = "Find";
            this.m_btnFind.UseVisualStyleBackColor = true;
            this.m_btnFind.Click += new System.EventHandler(this.OnFind);

            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(248, 39);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(71, 23);
            this.m_btnCancel.TabIndex = 5;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;

            this.m_chkMatchWholeWord.AutoSize = true;
            this.m_chkMatchWholeWord.Location = new System.Drawing.Point(12, 66);
            this.m_chkMatchWholeWord.Name = "m_chkMatchWholeWord";
            this.m_chkMatchWholeWord.Size = new System.Drawing.Size(137, 17);
            this.m_chkMatchWholeWord.TabIndex = 6;
            this.m_chkMatchWholeWord.Text = "Match whole word onlly";
            this.m_chkMatchWholeWord.UseVisualStyleBackColor = true;

            this.m_chkMatchCase.AutoSize = true;
            this.m_chkMatchCase.Location = new System.Drawing.Point(12, 89);
            this.m_chkMatchCase.Name = "m_chkMatchCase";
            this.m_chkMatchCase.Size = new System.Drawing.Size(82, 17);
            this.m_chkMatchCase.TabIndex = 7;
            this.m_chkMatchCase.Text = "Match case";
            this.m_chkMatchCase.UseVisualStyleBackColor = true;

            this.m_chkAll.AutoSize = true;
            this.m_chkAll.Location = new System.Drawing.Point(158, 66);
            this.m_chkAll.Name = "m_chkAll";
            this.m_chkAll.Size = new System.Drawing.Size(122, 17);
            this.m_chkAll.TabIndex = 8;
            this.m_chkAll.Text = "Find in all categories";
            this.m_chkAll.UseVisualStyleBackColor = true;

            this.AcceptButton = this.m_btnFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(327, 113);
            this.Controls.Add(this.m_chkAll);
            this.Controls.Add(this.m_chkMatchCase);
            this.Controls.Add(this.m_chkMatchWholeWord);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnFind);
            this.Controls.Add(this.m_lblCategory);
            this.Controls.Add(this.m_lblFindWhat);
            this.Controls.Add(this.m_cboCategory);
            this.Controls.Add(this.m_cboContext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Finder";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find in...";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void OnFind(object sender, System.EventArgs e) {
            if (!string.IsNullOrEmpty(m_cboContext.Text)) {
                int count = m_cboContext.Items.Count;
                m_cboContext.Items.Insert(0, m_cboContext.Text);
                for (int i = 1; i <= count; i++) {
                    if (m_cboContext.Items[i].ToString() == m_cboContext.Text) {
                        m_cboContext.Items.RemoveAt(i);
                        break;
                    }
                }
                if (m_cboContext.Items.Count > 10) {
                    m_cboContext.Items.RemoveAt(10);
                }
                SaveParemeters();
                m_cboContext.SelectedIndex = 0;
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            } else {
                Module1.MessageBeep(MB_ICONASTERISK);
            }
        }
    }

    public partial class FileSelection : System.Windows.Forms.Form {
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnCloseOK;
        private System.Windows.Forms.Panel m_panel;
        private System.Windows.Forms.TextBox m_edPath;
        private System.Windows.Forms.Button m_btnBrowse;
        private System.Windows.Forms.Label m_txtCurrentVersion;
        private System.Windows.Forms.ComboBox m_cboCultures;
        private System.Windows.Forms.Label m_txtTranslatedVersion;
        private System.Windows.Forms.Label m_lblPath;
        private System.Windows.Forms.Label m_lblCurrentVersion;
        private System.Windows.Forms.Label m_lblTranslatedVersion;
        private System.Windows.Forms.Label m_lblTranslatedResources;
        private System.ComponentModel.Container components = null;
        private bool m_bOpen;
        private string m_strDllName;
        private uint m_VersionExe;
        private uint m_VersionDll;

        public FileSelection(bool bOpen) {
            InitializeComponent();
            m_bOpen = bOpen;
            m_VersionExe = 0;
            m_VersionDll = 0;
        }

        public string GetPathToCurrentVN() {
            return m_edPath.Text;
        }

        public string GetResourceDllName() {
            return m_strDllName;
        }

        private void DisposeComponents() {
            if (components != null) {
                components.Dispose();
            }
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSelection));
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnCloseOK = new System.Windows.Forms.Button();
            this.m_panel = new System.Windows.Forms.Panel();
            this.m_lblTranslatedVersion = new System.Windows.Forms.Label();
            this.m_lblTranslatedResources = new System.Windows.Forms.Label();
            this.m_lblCurrentVersion = new System.Windows.Forms.Label();
            this.m_lblPath = new System.Windows.Forms.Label();
            this.m_txtTranslatedVersion = new System.Windows.Forms.Label();
            this.m_cboCultures = new System.Windows.Forms.ComboBox();
            this.m_txtCurrentVersion = new System.Windows.Forms.Label();
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.m_edPath = new System.Windows.Forms.TextBox();
            this.m_panel.SuspendLayout();
            this.SuspendLayout();

            this.m_btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(213, 180);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 0;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.UseWaitCursor = true;

            this.m_btnCloseOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_btnCloseOK.Enabled = false;
            this.m_btnCloseOK.Location = new System.Drawing.Point(112, 180);
            this.m_btnCloseOK.Name = "m_btnCloseOK";
            this.m_btnCloseOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnCloseOK.TabIndex = 1;
            this.m_btnCloseOK.Text = "CO";
            this.m_btnCloseOK.UseVisualStyleBackColor = true;
            this.m_btnCloseOK.UseWaitCursor = true;
            this.m_btnCloseOK.Click += new System.EventHandler(this.OnCreateOrOpen);

            this.m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panel.Controls.Add(this.m_lblTranslatedVersion);
            this.m_panel.Controls.Add(this.m_lblTranslatedResources);
            this.m_panel.Controls.Add(this.m_lblCurrentVersion);
            this.m_panel.Controls.Add(this.m_lblPath);
            this.m_panel.Controls.Add(this.m_txtTranslatedVersion);
            this.m_panel.Controls.Add(this.m_cboCultures);
            this.m_panel.Controls.Add(this.m_txtCurrentVersion);
            this.m_panel.Controls.Add(this.m_btnBrowse);
            this.m_panel.Controls.Add(this.m_edPath);
            this.m_panel.Location = new System.Drawing.Point(12, 12);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(377, 153);
            this.m_panel.TabIndex = 3;
            this.m_panel.UseWaitCursor = true;

            this.m_lblTranslatedVersion.Location = new System.Drawing.Point(7, 124);
            this.m_lblTranslatedVersion.Name = "m_lblTranslatedVersion";
            this.m_lblTranslatedVersion.Size = new System.Drawing.Size(157, 16);
            this.m_lblTranslatedVersion.TabIndex = 8;
            this.m_lblTranslatedVersion.Text = "Translated version";
            this.m_lblTranslatedVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblTranslatedVersion.UseWaitCursor = true;

            this.m_lblTranslatedResources.Location = new System.Drawing.Point(7, 92);
            this.m_lblTranslatedResources.Name = "m_lblTranslatedResources";
            this.m_lblTranslatedResources.Size = new System.Drawing.Size(166, 16);
            this.m_lblTranslatedResources.TabIndex = 7;
            this.m_lblTranslatedResources.Text = "Translated resources language";
            this.m_lblTranslatedResources.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblTranslatedResources.UseWaitCursor = true;

            this.m_lblCurrentVersion.Location = new System.Drawing.Point(7, 57);
            this.m_lblCurrentVersion.Name = "m_lblCurrentVersion";
            this.m_lblCurrentVersion.Size = new System.Drawing.Size(157, 16);
            this.m_lblCurrentVersion.TabIndex = 6;
            this.m_lblCurrentVersion.Text = "Current version";
            this.m_lblCurrentVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblCurrentVersion.UseWaitCursor = true;

            this.m_lblPath.Location = new System.Drawing.Point(7, 20);
            this.m_lblPath.Name = "m_lblPath";
            this.m_lblPath.Size = new System.Drawing.Size(166, 28);
            this.m_lblPath.TabIndex = 5;
            this.m_lblPath.Text = "Path to VirtualMatrixWorkstation (current  version)";
            this.m_lblPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblPath.UseWaitCursor = true;

            this.m_txtTranslatedVersion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtTranslatedVersion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_txtTranslatedVersion.Location = new System.Drawing.Point(182, 123);
            this.m_txtTranslatedVersion.Name = "m_txtTranslatedVersion";
            this.m_txtTranslatedVersion.Size = new System.Drawing.Size(162, 18);
            this.m_txtTranslatedVersion.TabIndex = 4;
            this.m_txtTranslatedVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_txtTranslatedVersion.UseWaitCursor = true;

            this.m_cboCultures.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_cboCultures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cboCultures.FormattingEnabled = true;
            this.m_cboCultures.Location = new System.Drawing.Point(182, 89);
            this.m_cboCultures.Name = "m_cboCultures";
            this.m_cboCultures.Size = new System.Drawing.Size(162, 21);
            this.m_cboCultures.Sorted = true;
            this.m_cboCultures.TabIndex = 3;
            this.m_cboCultures.UseWaitCursor = true;
            this.m_cboCultures.SelectedIndexChanged += new System.EventHandler(this.OnCultureChanged);

            this.m_txtCurrentVersion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtCurrentVersion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_txtCurrentVersion.Location = new System.Drawing.Point(182, 55);
            this.m_txtCurrentVersion.Name = "m_txtCurrentVersion";
            this.m_txtCurrentVersion.Size = new System.Drawing.Size(162, 18);
            this.m_txtCurrentVersion.TabIndex = 2;
            this.m_txtCurrentVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_txtCurrentVersion.UseWaitCursor = true;

            this.m_btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_btnBrowse.Image = (System.Drawing.Image)resources.GetObject("m_btnBrowse.Image");
            this.m_btnBrowse.Location = new System.Drawing.Point(346, 23);
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.Size = new System.Drawing.Size(20, 20);
            this.m_btnBrowse.TabIndex = 1;
            this.m_btnBrowse.UseVisualStyleBackColor = true;
            this.m_btnBrowse.UseWaitCursor = true;
            this.m_btnBrowse.Click += new System.EventHandler(this.OnBrowse);

            this.m_edPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_edPath.Location = new System.Drawing.Point(182, 23);
            this.m_edPath.Name = "m_edPath";
            this.m_edPath.Size = new System.Drawing.Size(162, 20);
            this.m_edPath.TabIndex = 0;
            this.m_edPath.UseWaitCursor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The caption before the client size: Mono keeps the window's size when a caption is added later, cutting off the buttons.
            this.Text = "Open resources VirtualMatrixWorkstation";
            this.ClientSize = new System.Drawing.Size(401, 215);
            this.ControlBox = false;
            this.Controls.Add(this.m_panel);
            this.Controls.Add(this.m_btnCloseOK);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FileSelection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.UseWaitCursor = true;
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.m_panel.ResumeLayout(false);
            this.m_panel.PerformLayout();
            this.ResumeLayout(false);
        }

        private void OnCultureChanged(object sender, System.EventArgs e) {
            ChangeDllVersion();
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    DisposeComponents();
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }
    }
}
namespace NativeInterop {
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct NativeValue {
        public static unsafe void CopyFrom(NativeInterop.NativeValue* target, NativeInterop.NativeValue* source) {
            Module1.AssignBuffer(target, source);
        }

        public static unsafe void Release(NativeInterop.NativeValue* value) {
            Module1.ReleaseBuffer(value);
        }
    }
}
