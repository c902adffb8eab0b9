using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ApiWinFormsBase;
using Xunit;

namespace ApiWinFormsBase.Tests
{
    /// <summary>The bookmark hub and the dialogs it opens (database configuration, selection, macros).</summary>
    public unsafe partial class BookmarkTests
    {
        /// <summary>Runs the action while a timer hands each new modal form of type T to the handler (once).</summary>
        static void WithModal<T>(Action<T> handler, Action action) where T : Form
        {
            bool bHandled = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f != null && !bHandled)
                {
                    bHandled = true;
                    handler(f);
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); }
            Assert.True(bHandled);
        }

        [Fact]
        public void Database_configuration_adds_a_field_and_writes_it_on_ok()
        {
            var dialog = new CqwBookmarkDatabaseConfiguration(Host.Recorder, Attributes());
            Open(dialog);
            Assert.True(Host.Pump(() => Field<ListView>(dialog, "m_DbFieldsList").Items.Count > 0));
            int nFields = Field<ListView>(dialog, "m_DbFieldsList").Items.Count;
            WithModal<CqwNewBookmarkFieldInput>(f =>
            {
                Assert.True(Host.Pump(() => Field<XmlDocument>(f, "m_xCurrentFieldsDocument") != null));
                Field<ComboBox>(f, "m_comboFieldName").Text = "Plate";
                Field<CheckBox>(f, "m_chkSearchable").Checked = true;
                Host.Click(Field<Control>(f, "m_btnOk"));
            }, () => Host.Click(Field<Control>(dialog, "m_btnAdd")));
            Assert.Equal(nFields + 1, Field<ListView>(dialog, "m_DbFieldsList").Items.Count);
            Host.Click(Field<Control>(dialog, "m_btnOk"));
            Assert.True(Host.Pump(() => dialog.IsDisposed));
            string sConfig = QsBookmarkDatabase.Of(QsSystem.FindSite(1014, 100, 1)).ConfigurationXml;
            Assert.Contains("Plate", sConfig);
        }
    }
}
