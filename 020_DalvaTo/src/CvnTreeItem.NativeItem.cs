using System;

namespace DalvaTo
{
    public abstract partial class CvnTreeItem
    {
        /// <summary>
        /// Wraps a native item in the managed class of its kind; null gives null.
        /// </summary>
        internal static unsafe CvnTreeItem BuildCvnTreeItemFromPtr(CxTreeItem* pItem)
        {
            if (pItem == null)
                return null;
            switch (pItem->m_eType)
            {
                case CxTreeItem.ItemType.eNUCLEUS: return new CvnNucleusTreeItem((CqxNucleusItem*)pItem);
                case CxTreeItem.ItemType.eSITE: return new CvnSiteTreeItem((CqxSiteItem*)pItem);
                case CxTreeItem.ItemType.eDEVICE: return new CvnDeviceTreeItem((CqxDeviceItem*)pItem);
                case CxTreeItem.ItemType.eGROUP: return new CvnGroupTreeItem((CqxGroupItem*)pItem);
                case CxTreeItem.ItemType.eMAP: return new CvnMapTreeItem((CqxMapItem*)pItem);
                case CxTreeItem.ItemType.eMACRO: return new CvnMacroTreeItem((CqxMacroItem*)pItem);
                case CxTreeItem.ItemType.eDB: return new CvnDBTreeItem((CqxDbItem*)pItem);
                case CxTreeItem.ItemType.eDRIVE: return new CvnDriveTreeItem((CqxDriveItem*)pItem);
                case CxTreeItem.ItemType.eTEXT: return new CvnTextTreeItem((CqxTextItem*)pItem);
                case CxTreeItem.ItemType.eCLUSTER_COLLECTION: return new CvnClusterCollectionTreeItem((CqxClusterCollectionItem*)pItem);
                default: return new CvnClusterDeviceTreeItem((CqxClusterDeviceItem*)pItem);
            }
        }

        public unsafe string Name
        {
            get { return new string(m_pItem->m_name); }
        }

        /// <summary>
        /// The item's second identifier (a site's ID, a device's type and number), or null.
        /// </summary>
        public unsafe string SecondaryID
        {
            get { return m_pItem->m_secondaryID[0] == 0 ? null : new string(m_pItem->m_secondaryID); }
        }

        /// <summary>
        /// The device address of a device item; null for other items.
        /// </summary>
        public unsafe MqsDeviceAddress DeviceAddress
        {
            get { return m_pItem->m_eType == CxTreeItem.ItemType.eDEVICE ? new MqsDeviceAddress(&m_pItem->m_deviceAddress) : null; }
        }
    }
}
