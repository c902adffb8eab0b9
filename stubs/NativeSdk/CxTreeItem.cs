using System.Runtime.InteropServices;

/// <summary>
/// Stand-in for the native SDK's tree item (Nucleus, site, device, database, drive): its unique ID,
/// kind, data status, children, position block and, for devices, the device address (at +108) and
/// state (connected +164, PTZ +168), where the code reads them.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 576)]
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

    [FieldOffset(0)] public uint m_uniqueID;
    [FieldOffset(4)] public ItemType m_eType;
    [FieldOffset(8)] public uint m_dataStatus;
    [FieldOffset(12)] public int m_numChildren;
    [FieldOffset(16)] public CxTreeItem** m_pChildren;
    [FieldOffset(24)] public CxTreeItem* m_pParent;
    [FieldOffset(32)] public s_Position m_position;
    [FieldOffset(108)] public s_QS_DeviceAddress m_deviceAddress;
    [FieldOffset(164)] public int m_isDeviceConnected;
    [FieldOffset(168)] public int m_isPtz;
    [FieldOffset(172)] public int m_isViewing;
    [FieldOffset(176)] public int m_isActive;
    [FieldOffset(256)] public fixed sbyte m_name[256];
    [FieldOffset(512)] public fixed sbyte m_secondaryID[64];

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
