using System.Runtime.InteropServices;

/// <summary>
/// Stand-in for the native SDK's tree item (Nucleus, site, device, database, drive): its unique ID,
/// kind, data status, children, position block and, for devices, the device address and state.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct CxTreeItem
{
    public enum Request
    {
        eLOAD_CHILDREN = 1,
    }

    public enum ItemType
    {
        eNUCLEUS = 1,
        eSITE,
        eDEVICE,
        eGROUP,
        eMAP,
        eMACRO,
        eDB,
        eDRIVE,
        eTEXT,
        eCLUSTER_COLLECTION,
        eCLUSTER_DEVICE,
    }

    public enum eDataStatusMask : uint
    {
        DATA_STATUS_MASK_CHILDREN_PID_LIST = 1,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct s_Position
    {
        public int x, y, z, width, height, angle;
    }

    public uint m_uniqueID;
    public ItemType m_eType;
    public uint m_dataStatus;
    public int m_numChildren;
    public CxTreeItem** m_pChildren;
    public CxTreeItem* m_pParent;
    public s_Position m_position;
    public s_QS_DeviceAddress m_deviceAddress;
    public int m_isPtz, m_isViewing, m_isDeviceConnected, m_isActive;
    public fixed sbyte m_name[256];
    public fixed sbyte m_secondaryID[64];

    public static bool HasStatus(CxTreeItem* p, eDataStatusMask mask)
    {
        return (p->m_dataStatus & (uint)mask) != 0;
    }

    public static uint GetNumberOfChildren(CxTreeItem* p)
    {
        return (uint)p->m_numChildren;
    }

    public static CxTreeItem* GetChildAt(CxTreeItem* p, int index)
    {
        return index < 0 || index >= p->m_numChildren ? null : p->m_pChildren[index];
    }

    public static s_Position* GetPositionAddress(CxTreeItem* p)
    {
        return &p->m_position;
    }

    /// <summary>Releases the item and its subtree.</summary>
    public static void Release(CxTreeItem* p)
    {
        for (int i = 0; i < p->m_numChildren; i++)
            Release(p->m_pChildren[i]);
        NativeArena.Free(p->m_pChildren);
        NativeArena.Free(p);
    }
}
