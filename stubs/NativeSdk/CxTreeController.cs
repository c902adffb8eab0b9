using System.Linq;
using System.Runtime.InteropServices;

/// <summary>
/// Stand-in for the native SDK's tree controller: it builds the tree of the system (the Nucleus,
/// its sites, and under each site its devices, databases and drives), or the groups tree (the
/// Nucleus, its device groups and their devices), with unique IDs numbered in that order, all
/// children loaded.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
public unsafe struct CxTreeController
{
    public delegate bool PostTreeItemEventHandler(CxTreeItem* pTreeItem, uint nEventData, bool bSend);

    private sealed class State { public PostTreeItemEventHandler post; }

    public static CxTreeController* Create(PostTreeItemEventHandler post)
    {
        return (CxTreeController*)NativeObject.New(64, new State { post = post });
    }

    public static void Release(CxTreeController* p)
    {
        NativeObject.Delete(p);
    }

    /// <summary>The tree handed to the main thread's listener through the worker thread.</summary>
    public static void PostTreeItemEvent(CxTreeController* p, CxTreeItem* pItem, uint nEventData)
    {
        State state = NativeObject.State<State>(p);
        if (state != null && state.post != null)
            QsSystem.Post(() => state.post(pItem, nEventData, false));
    }

    /// <summary>
    /// The tree of the system; a groups tree (bGroups) holds instead the system's device groups
    /// under the Nucleus, each with its devices.
    /// </summary>
    public static CxTreeItem* BuildRootItem(bool bGroups = false)
    {
        uint id = 0;
        CxTreeItem* root = NewItem(ref id, CxTreeItem.ItemType.eNUCLEUS, QsSystem.Nucleus.Name, null);
        if (bGroups)
        {
            SetChildren(root, QsSystem.Groups.Count);
            for (int g = 0; g < QsSystem.Groups.Count; g++)
            {
                QsSystem.Group group = QsSystem.Groups[g];
                CxTreeItem* groupItem = NewItem(ref id, CxTreeItem.ItemType.eGROUP, group.Name, null);
                groupItem->m_pParent = root;
                root->m_pChildren[g] = groupItem;
                SetChildren(groupItem, group.Devices.Count);
                for (int d = 0; d < group.Devices.Count; d++)
                    groupItem->m_pChildren[d] = DeviceItem(ref id, QsSystem.Sites.First(x => x.Devices.Contains(group.Devices[d])), group.Devices[d], groupItem);
            }
            return root;
        }
        SetChildren(root, QsSystem.Sites.Count);
        for (int s = 0; s < QsSystem.Sites.Count; s++)
        {
            QsSystem.QsSite site = QsSystem.Sites[s];
            CxTreeItem* siteItem = NewItem(ref id, CxTreeItem.ItemType.eSITE, site.Name, site.Part1 + "." + site.Part2);
            siteItem->m_pParent = root;
            siteItem->m_deviceAddress.site.eSiteType = (e_QS_SiteType)site.Type;
            siteItem->m_deviceAddress.site.SiteID.part1 = site.Part1;
            siteItem->m_deviceAddress.site.SiteID.part2 = site.Part2;
            root->m_pChildren[s] = siteItem;
            SetChildren(siteItem, site.Devices.Count + site.Databases.Count + site.Drives.Count);
            int c = 0;
            foreach (QsSystem.Device dev in site.Devices)
                siteItem->m_pChildren[c++] = DeviceItem(ref id, site, dev, siteItem);
            foreach (QsSystem.Database db in site.Databases)
            {
                CxTreeItem* item = NewItem(ref id, CxTreeItem.ItemType.eDB, db.Name, null);
                item->m_pParent = siteItem;
                siteItem->m_pChildren[c++] = item;
            }
            foreach (QsSystem.Drive drive in site.Drives)
            {
                CxTreeItem* item = NewItem(ref id, CxTreeItem.ItemType.eDRIVE, drive.Path, null);
                item->m_pParent = siteItem;
                siteItem->m_pChildren[c++] = item;
            }
        }
        return root;
    }

    private static CxTreeItem* DeviceItem(ref uint id, QsSystem.QsSite site, QsSystem.Device dev, CxTreeItem* parent)
    {
        CxTreeItem* item = NewItem(ref id, CxTreeItem.ItemType.eDEVICE, dev.Name, dev.Type + "." + dev.Id);
        item->m_deviceAddress.site.eSiteType = (e_QS_SiteType)site.Type;
        item->m_deviceAddress.site.SiteID.part1 = site.Part1;
        item->m_deviceAddress.site.SiteID.part2 = site.Part2;
        item->m_deviceAddress.eDeviceType = dev.Type;
        item->m_deviceAddress.nDeviceID = dev.Id;
        item->m_isPtz = dev.Ptz ? 1 : 0;
        item->m_isDeviceConnected = 1;
        item->m_isActive = 1;
        item->m_pParent = parent;
        return item;
    }

    private static CxTreeItem* NewItem(ref uint id, CxTreeItem.ItemType type, string name, string secondaryID)
    {
        CxTreeItem* item = (CxTreeItem*)NativeArena.Alloc(sizeof(CxTreeItem));
        item->m_uniqueID = ++id;
        item->m_eType = type;
        item->m_position.width = 1;
        item->m_position.height = 1;
        NativeArena.PutString(item->m_name, name, 256);
        if (secondaryID != null)
            NativeArena.PutString(item->m_secondaryID, secondaryID, 64);
        return item;
    }

    private static void SetChildren(CxTreeItem* item, int count)
    {
        item->m_numChildren = count;
        item->m_dataStatus |= (uint)CxTreeItem.eDataStatusMask.DATA_STATUS_MASK_CHILDREN_PID_LIST;
        item->m_pChildren = (CxTreeItem**)NativeArena.Alloc(8 * count);
    }
}
