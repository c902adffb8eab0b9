// Stand-in for the native half of the SDK's site tree (CqxSiteTree): the icons it gives each kind of
// tree item, numbered as the control's image list holds them.
public partial struct CqxSiteTree
{
	public enum ImageTreeIcons
	{
		eTreeIcon_Recorder = 0,
		eTreeIcon_Camera = 5,
		eTreeIcon_CameraOffline = 8,
		eTreeIcon_CameraPtz = 9,
		eTreeIcon_Microphone = 13,
		eTreeIcon_Relay = 16,
		eTreeIcon_Sensor = 19,
		eTreeIcon_Database = 25,
		eTreeIcon_Map = 29,
		eTreeIcon_GroupCluster = 32,
		eTreeIcon_Macro = 33,
		eTreeIcon_Nucleus = 35,
		eTreeIcon_HardDisk = 39,
	}

	/// <summary>The icon for a tree item, from its kind and, for devices, their type and state.</summary>
	public static unsafe ImageTreeIcons GetItemIcon(CxTreeItem* pItem)
	{
		switch (pItem->m_eType)
		{
			case CxTreeItem.ItemType.eNUCLEUS: return ImageTreeIcons.eTreeIcon_Nucleus;
			case CxTreeItem.ItemType.eSITE: return ImageTreeIcons.eTreeIcon_Recorder;
			case CxTreeItem.ItemType.eDB: return ImageTreeIcons.eTreeIcon_Database;
			case CxTreeItem.ItemType.eDRIVE: return ImageTreeIcons.eTreeIcon_HardDisk;
			case CxTreeItem.ItemType.eMAP: return ImageTreeIcons.eTreeIcon_Map;
			case CxTreeItem.ItemType.eGROUP: return ImageTreeIcons.eTreeIcon_GroupCluster;
			case CxTreeItem.ItemType.eMACRO: return ImageTreeIcons.eTreeIcon_Macro;
			case CxTreeItem.ItemType.eDEVICE:
				if (pItem->m_deviceAddress.eDeviceType == 2)
					return ImageTreeIcons.eTreeIcon_Microphone;
				if (pItem->m_isDeviceConnected == 0)
					return ImageTreeIcons.eTreeIcon_CameraOffline;
				return (pItem->m_isPtz != 0) ? ImageTreeIcons.eTreeIcon_CameraPtz : ImageTreeIcons.eTreeIcon_Camera;
		}
		return ImageTreeIcons.eTreeIcon_Recorder;
	}
}
