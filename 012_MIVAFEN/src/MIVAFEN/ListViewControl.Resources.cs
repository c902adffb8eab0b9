using System.Collections;
using System.Windows.Forms;

namespace MIVAFEN
{
    public partial class ListViewControl
    {
        /// <summary>
        /// Shows a page's resources: the columns of its type, then one row a resource. A string's row holds its
        /// original and translated text and its key as Tag (an int id of an MFC table, a name of a .NET table),
        /// and has a type descriptor for the property view whose changes go to the callback of its kind; a
        /// dialog's row holds its id or name.
        /// </summary>
        public void SetResorces(ResourceType eType, Hashtable resources)
        {
            SetResorceType(eType);
            m_hTypeDescriptors = new Hashtable();
            m_listView.BeginUpdate();
            foreach (DictionaryEntry entry in resources)
            {
                ListViewItem item;
                StringResource sr = entry.Value as StringResource;
                if (sr != null)
                {
                    item = new ListViewItem(new string[] { sr.OriginalString, sr.TranslatedString });
                    item.ToolTipText = sr.OriginalString;
                    m_hTypeDescriptors.Add(item, new StringTypeDescriptor(sr, eType == ResourceType.eDotNetString
                        ? m_hCallbackOnManagedStringTranlationChanged : m_hCallbackOnMfcStringTranlationChanged));
                }
                else
                {
                    item = new ListViewItem(entry.Key.ToString());
                }
                item.Tag = entry.Key;
                m_listView.Items.Add(item);
            }
            m_listView.EndUpdate();
        }
    }
}
