using System.Runtime.InteropServices;

// Stand-ins for the ATL types that 025's files name under their own short names: CString (CStringT, and its
// base CSimpleStringT) as one 32-bit slot holding the text's NativeArena address (0 for an empty string);
// CComPtr/CComQIPtr as the interface pointer; the OLE DB consumer classes (data source, session, property
// sets) as the interface pointers they hold. Nothing here talks to a database: the workstation's OLE DB
// helpers are built but no job opens one.
namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fd { }   // CStringT<char>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fe { }   // CSimpleStringT<char>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct uc { }   // CComPtr<IDBCreateSession>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ud { }   // CComPtr<IDBInitialize>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ue { }   // CComQIPtr (the pointer at +0)
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct vo { }   // CComPtrBase<IDBCreateSession>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct vp { }   // CComPtrBase<IUnknown>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct InterfacePointer { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SessionPointer { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CommonDataSource { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DbInitializeSet { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CSession { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CDataSource { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDataConnection { }   // session @0, data source @4
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CDBPropSet { }       // DBPROPSET: properties, count, set id
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CDBPropIDSet { }     // DBPROPIDSET: ids, count, set id
}

namespace LantaVel.ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fd { }    // CString
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fe { }    // CSimpleString
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aok { }   // CComPtr<IUnknown>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct apr { }   // CComPtrBase<IUnknown>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct apk { }   // CComPtr<IDBInitialize>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct apf { }   // CComPtr<IOpenRowset>

    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct aqx { int p; public IDBInitialize* m_p { get { return (IDBInitialize*)p; } set { p = (int)value; } } }   // CComPtrBase<IDBInitialize>

    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct ari { int p; public IOpenRowset* m_p { get { return (IOpenRowset*)p; } set { p = (int)value; } } }     // CComPtrBase<IOpenRowset>
}

namespace LantaVel
{
    // MFC's CPtrList as the Cmx kit reads it: its head node (+4) and block size (+24).
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    internal unsafe struct mi
    {
        [FieldOffset(4)] int pHead;
        public __POSITION* m_pHead { get { return (__POSITION*)pHead; } }
        [FieldOffset(24)] public int m_nStep;
    }
}
