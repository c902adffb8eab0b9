/*
 * Pairs a device display style with the text a combo box shows for it: ToString returns the text,
 * so a list control displays it, and GetDeviceDispalyStyle returns the style of the selected
 * entry.
 */
using ApiWinFormsBase;

namespace SiteGroupComboBox
{
    internal class CComboDisplayItem
    {
        public CComboDisplayItem(CqxClusterCollectionItem.EDeviceDispalyStyle eDispStyle, string sDisplay)
        {
            // A null text is replaced by a fixed placeholder, so ToString never returns null and
            // the entry still shows in the list.
            if (sDisplay != null)
            {
                m_sDisplay = sDisplay;
            }
            else
            {
                m_sDisplay = "not found";
            }
            m_eDeviceDispStyle = eDispStyle;
        }

        public override string ToString()
        {
            string sStr;
            sStr = m_sDisplay;
            return sStr;
        }

        public CqxClusterCollectionItem.EDeviceDispalyStyle GetDeviceDispalyStyle()
        {
            CqxClusterCollectionItem.EDeviceDispalyStyle eRetStyle;
            eRetStyle = m_eDeviceDispStyle;

            return eRetStyle;
        }

        // private member data
        private CqxClusterCollectionItem.EDeviceDispalyStyle m_eDeviceDispStyle;
        private string m_sDisplay;
    }
}
