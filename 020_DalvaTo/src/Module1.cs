/*
 * Lets managed code act as the callback target for native objects and also supplies raw-memory
 * helpers shaped after C++ standard-library strings, error codes, allocators and iterators. Each
 * CqxiDatabase, CqxiDeviceGroups and CqiGettingStatus callback works the same way: it reads a
 * GCHandle stored at a fixed byte offset inside the native object and forwards the reply to the
 * managed listener that handle points to. The slot must be filled by the matching
 * *ListenerHandle_Construct before any callback runs, and cleared by *ListenerHandle_Destruct only
 * after the last one. The string routines share one layout: length at byte 20, capacity at byte
 * 24, and characters at byte 4, stored either inline or through a pointer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Climbs from the file of the assembly that called this method to the directory two levels
    /// above the one holding that file. For example, a location of root\a\b\x.dll gives root. If
    /// the holding directory sits fewer than two levels below a drive root, one of the Parent
    /// values is null and the chain throws.
    /// </summary>
    internal static string GetInstallRootPath()
    {
        // The calling assembly is used, not the executing one, so the path depends on which
        // assembly invoked this method.
        Assembly assembly = Assembly.GetCallingAssembly();
        DirectoryInfo assemblyDirectory = Directory.GetParent(assembly.Location);
        DirectoryInfo rootDirectory = assemblyDirectory.Parent.Parent;
        string str = rootDirectory.FullName;
        return str;
    }

    internal static unsafe void CqSite_OnGetTxDeviceMapReply(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfoDeviceMap)
    {
    }

    internal static unsafe void CqSite_OnGetSiteDeviceMapReply(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfoDeviceMap)
    {
    }

    internal static unsafe void CqSite_OnGetListOfControlsReply(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoGetListOfControls* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnGetListOfDBsReply(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnGetDriveInformationReply(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoGetDriveInformation* pMoreInfo, uint requestContextId)
    {
    }

    internal static unsafe void CqSite_OnGetListOfMacrosReply(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnGetTxInputSettingsReply(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoGetTxInputSettings* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnUserChangedEvent(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoUserChanged* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnGroupChangedEvent(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoGroupChanged* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnActionListChangedEvent(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoActionListChanged* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnGroupActionsChangedEvent(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoGroupActionsChanged* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnTxDeviceMapChangedEvent(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo, s_QS_DeviceAddress* pDeviceAddress)
    {
    }

    internal static unsafe void CqSite_OnMonitorStoppedEvent(CqSite* cqSite, s_QS_MoreInfoMonitorStopped* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnDBStatusChangedEvent(CqSite* cqSite, e_CQ_RESULT result, s_QS_MoreInfoDBStatusChanged* pMoreInfo)
    {
    }

    /// <summary>
    /// Copies the right-hand exception pointer into the target through __ExceptionPtrCopy, then
    /// returns the target so assignments can be chained.
    /// </summary>
    [SpecialName]
    internal static unsafe std.exception_ptr* ExceptionPtrAssign(std.exception_ptr* exceptionPtr, std.exception_ptr* _Rhs)
    {
        Module1.__ExceptionPtrCopy((void*)exceptionPtr, (void*)_Rhs);
        return exceptionPtr;
    }

    /// <summary>
    /// Placement form: it allocates nothing and hands back the storage it was given, so the caller
    /// is responsible for that memory.
    /// </summary>
    internal static unsafe void* @new(uint size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// The placement form releases nothing, because placement new never allocated anything.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// An empty string returns 0 straight from its first byte without calling strlen. Any other
    /// string returns strlen's count; "abc", for example, gives 3.
    /// </summary>
    internal static unsafe uint StringLength(sbyte* _First)
    {
        int length;
        if (*_First == 0)
        {
            length = 0;
        }
        else
        {
            length = (int)Module1.strlen(_First);
        }

        return (uint)length;
    }

    /// <summary>
    /// A zero count returns the destination without calling memcpy. The two ranges must not
    /// overlap; for overlapping ranges use MoveChars.
    /// </summary>
    internal static unsafe sbyte* CopyChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* result;
        if (_Count == 0u)
        {
            result = _First1;
        }
        else
        {
            result = (sbyte*)Module1.memcpy((void*)_First1, (void*)_First2, _Count);
        }

        return result;
    }

    /// <summary>
    /// Uses memmove, so the source and destination may overlap. StringErase depends on this because
    /// it shifts characters left inside the same buffer.
    /// </summary>
    internal static unsafe sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* result;
        if (_Count == 0u)
        {
            result = _First1;
        }
        else
        {
            result = (sbyte*)Module1.memmove((void*)_First1, (void*)_First2, _Count);
        }

        return result;
    }

    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Clears the two 4-byte words of a proxy. This matches the 8 bytes per proxy that
    /// AllocateProxies reserves.
    /// </summary>
    internal static unsafe std._Container_proxy* ContainerProxyConstruct(std._Container_proxy* proxy)
    {
        *(int*)proxy = 0;
        *(int*)((byte*)proxy + 4) = 0;
        return proxy;
    }

    /// <summary>
    /// Both words of the new iterator are cleared before lvs receives the source, so lvs never sees
    /// leftover memory in the target.
    /// </summary>
    [SpecialName]
    internal static unsafe std._Iterator_base12* IteratorBaseCopyConstruct(std._Iterator_base12* iterator, std._Iterator_base12* _Right)
    {
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = 0;
        Module1.lvs(iterator, _Right);
        return iterator;
    }

    [SpecialName]
    internal static unsafe std.dv* DvAssign(std.dv* target, std.dv* source)
    {
        return target;
    }

    internal static unsafe void RuntimeErrorDestruct(std.runtime_error* runtimeError)
    {
        Module1.vhl((std.exception*)runtimeError);
    }

    /// <summary>
    /// Categories are compared by address, not by content. Two distinct category objects are
    /// therefore never equal, even if they behave the same way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorCategoryEquals(std.error_category* category, std.error_category* _Right)
    {
        return category == _Right;
    }

    /// <summary>
    /// The error value is the int at offset 0. ErrorCodeCategory reads the category pointer from
    /// offset 4.
    /// </summary>
    internal static unsafe int ErrorCodeValue(std.error_code* errorCode)
    {
        return *(int*)errorCode;
    }

    internal static unsafe std.error_category* ErrorCodeCategory(std.error_code* errorCode)
    {
        return (std.error_category*)(*(int*)((byte*)errorCode + 4));
    }

    /// <summary>
    /// Writes the same two-field layout that ErrorCodeValue and ErrorCodeCategory read: the value
    /// at offset 0 and the category pointer as a 32-bit int at offset 4.
    /// </summary>
    internal static unsafe std.error_condition* ErrorConditionConstruct(std.error_condition* errorCondition,
                                                                        int _Val,
                                                                        std.error_category* _Cat)
    {
        *(int*)errorCondition = _Val;
        *(int*)((byte*)errorCondition + 4) = (int)_Cat;
        return errorCondition;
    }

    internal static unsafe int ErrorConditionValue(std.error_condition* errorCondition)
    {
        return *(int*)errorCondition;
    }

    internal static unsafe std.error_category* ErrorConditionCategory(std.error_condition* errorCondition)
    {
        return (std.error_category*)(*(int*)((byte*)errorCondition + 4));
    }

    /// <summary>
    /// Compares the categories first, by address through ErrorCategoryEquals, and checks the values
    /// only if they match. Equal values under different categories give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorConditionEquals(std.error_condition* errorCondition,
                                                     std.error_condition* _Right)
    {
        return Module1.ErrorCategoryEquals(Module1.ErrorConditionCategory(errorCondition),
                                           Module1.ErrorConditionCategory(_Right))
               && Module1.ErrorConditionValue(errorCondition) == Module1.ErrorConditionValue(_Right);
    }

    /// <summary>
    /// Builds the condition in caller-supplied storage, keeping the error value unchanged and using
    /// this category. The pointer returned is pErrorCond itself.
    /// </summary>
    internal static unsafe std.error_condition* ErrorCategoryDefaultErrorCondition(std.error_category* errorCategory,
                                                                                   std.error_condition* pErrorCond,
                                                                                   int _Errval)
    {
        Module1.ErrorConditionConstruct(pErrorCond, _Errval, errorCategory);
        return pErrorCond;
    }

    /// <summary>
    /// True only when the code belongs to this exact category object and its value equals _Errval.
    /// For example, a code holding value 5 in another category gives false even when _Errval is 5.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorCategoryEquivalent(std.error_category* errorCategory,
                                                        std.error_code* _Code,
                                                        int _Errval)
    {
        return Module1.ErrorCategoryEquals(errorCategory,
                                           Module1.ErrorCodeCategory(_Code)) && Module1.ErrorCodeValue(_Code) == _Errval;
    }

    /// <summary>
    /// The destructors chain down through the base types (failure to system_error to runtime_error,
    /// and vhl at the end). Each cast only reinterprets the pointer, so every derived object must
    /// begin with its base.
    /// </summary>
    internal static unsafe void SystemErrorDestruct(std.system_error* systemError)
    {
        Module1.RuntimeErrorDestruct((std.runtime_error*)systemError);
    }

    /// <summary>
    /// GenericErrorCategoryDestruct is the shared end point that the iostream and system category
    /// destructors forward to; it hands the object to lwd as a plain error_category.
    /// </summary>
    internal static unsafe void GenericErrorCategoryDestruct(std._Generic_error_category* genericErrorCategory)
    {
        Module1.lwd((std.error_category*)genericErrorCategory);
    }

    internal static unsafe void IostreamErrorCategoryDestruct(std._Iostream_error_category* iostreamErrorCategory)
    {
        Module1.GenericErrorCategoryDestruct((std._Generic_error_category*)iostreamErrorCategory);
    }

    /// <summary>
    /// The error value is kept in both branches. Only the category differs: lxg's when vhn returns
    /// a non-null pointer for the value, otherwise lxh's.
    /// </summary>
    internal static unsafe std.error_condition* SystemErrorCategoryDefaultErrorCondition(std._System_error_category* systemErrorCategory,
                                                                                         std.error_condition* pErrorCond,
                                                                                         int _Errval)
    {
        if (Module1.vhn(_Errval) != null)
        {
            Module1.ErrorConditionConstruct(pErrorCond, _Errval, Module1.lxg());
            return pErrorCond;
        }
        else
        {
            Module1.ErrorConditionConstruct(pErrorCond, _Errval, Module1.lxh());
            return pErrorCond;
        }
    }

    internal static unsafe void SystemErrorCategoryDestruct(std._System_error_category* systemErrorCategory)
    {
        Module1.GenericErrorCategoryDestruct((std._Generic_error_category*)systemErrorCategory);
    }

    internal static unsafe void IosFailureDestruct(std.ios_base.failure* failure)
    {
        Module1.SystemErrorDestruct((std.system_error*)failure);
    }

    internal static unsafe void CqDatabase_OnIsBookmarkDBAccessibleReply(CqDatabase* cqDatabase,
                                                                         e_CQ_RESULT eResult,
                                                                         s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible)
    {
    }

    /// <summary>
    /// The listener handle sits at byte 1100 of the object this callback receives.
    /// </summary>
    internal static unsafe void CqxiDatabase_OnActivateDatabaseReply(CqxiDatabase* cqxiDatabase, e_CQ_RESULT result)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase + 1100)).OnActivateDatabaseReply(result);
    }

    internal static unsafe void CqxiDatabase_OnDeactivateDatabaseReply(CqxiDatabase* cqxiDatabase, e_CQ_RESULT result)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase + 1100)).OnDeactivateDatabaseReply(result);
    }

    /// <summary>
    /// The offset arithmetic comes to +40 (1100 - 1060). These callbacks reach the same handle slot
    /// as the activate and deactivate pair only if their pointer addresses the point 1060 bytes
    /// into that object.
    /// </summary>
    internal static unsafe void CqxiDatabase_OnGetListOfDbTxsReply(CqxiDatabase* cqxiDatabase,
                                                                  e_CQ_RESULT result,
                                                                  s_QS_MoreInfoDBGetListOfTxs* pMoreInfo)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnGetListOfDbTxsReply(result, pMoreInfo);
    }

    internal static unsafe void CqxiDatabase_OnGetListOfDbDevicesReply(CqxiDatabase* cqxiDatabase,
                                                                      e_CQ_RESULT result,
                                                                      s_QS_MoreInfoDBGetListOfDevices* pMoreInfo,
                                                                      uint nRequestContextId)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnGetListOfDbDevicesReply(result, pMoreInfo, nRequestContextId);
    }

    internal static unsafe void CqxiDatabase_OnGetBookmarkDatabaseConfigurationReply(CqxiDatabase* cqxiDatabase,
                                                                                     e_CQ_RESULT result,
                                                                                     s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnGetBookmarkDatabaseConfigurationReply(result, pMoreInfo);
    }

    internal static unsafe void CqxiDatabase_OnSetBookmarkDatabaseConfigurationReply(CqxiDatabase* cqxiDatabase, e_CQ_RESULT result)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnSetBookmarkDatabaseConfigurationReply(result);
    }

    internal static unsafe void CqxiDatabase_OnDeleteBookmarksReply(CqxiDatabase* cqxiDatabase, e_CQ_RESULT result)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnDeleteBookmarksReply(result);
    }

    internal static unsafe void CqxiDatabase_OnAddBookmarkReply(CqxiDatabase* cqxiDatabase,
                                                               e_CQ_RESULT result,
                                                               s_QS_MoreInfoAddBookmark* pMoreInfo)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnAddBookmarkReply(result, pMoreInfo);
    }

    internal static unsafe void CqxiDatabase_OnGetBookmarkCurrentFieldsReply(CqxiDatabase* cqxiDatabase,
                                                                            e_CQ_RESULT result,
                                                                            s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfo)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnGetBookmarkCurrentFieldsReply(result, pMoreInfo);
    }

    internal static unsafe void CqxiDatabase_OnModifyBookmarksReply(CqxiDatabase* cqxiDatabase, e_CQ_RESULT result)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnModifyBookmarksReply(result);
    }

    internal static unsafe void CqxiDatabase_OnRestoreBookmarksDBReply(CqxiDatabase* cqxiDatabase, e_CQ_RESULT result)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnRestoreBookmarksDBReply(result);
    }

    internal static unsafe void CqxiDatabase_OnBackupBookmarksDBReply(CqxiDatabase* cqxiDatabase, e_CQ_RESULT result)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnBackupBookmarksDBReply(result);
    }

    internal static unsafe void CqxiDatabase_OnDBListOfDevicesChangedEvent(CqxiDatabase* cqxiDatabase,
                                                                          e_CQ_RESULT result,
                                                                          s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnDBListOfDevicesChangedEvent(result, pMoreInfo);
    }

    /// <summary>
    /// The offset is the same net +40 as the other reply callbacks. The listener is fetched again
    /// on every call, so it must still be alive and its slot not yet destructed.
    /// </summary>
    internal static unsafe void CqxiDatabase_OnDatabaseDownEvent(CqxiDatabase* cqxiDatabase)
    {
        Module1.DatabaseListenerHandle_Get((fj*)((byte*)cqxiDatabase - 1060 + 1100)).OnDatabaseDownEvent();
    }

    /// <summary>
    /// Allocates a normal (not pinned) GCHandle. This keeps the listener reachable for the garbage
    /// collector while only native memory refers to it. The handle is stored as a 32-bit int in the
    /// slot, and each Construct must be matched by one Destruct, or the listener is never
    /// collected.
    /// </summary>
    internal static unsafe fj* DatabaseListenerHandle_Construct(fj* handleSlot, CqxiDatabase.IDatabaseListener listener)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)listener);
        *(int*)handleSlot = (int)handle.ToPointer();
        return handleSlot;
    }

    /// <summary>
    /// Frees the handle, then zeroes the slot. Calling Get after this turns a zero IntPtr back into
    /// a GCHandle, and that conversion throws InvalidOperationException. Freeing twice throws in
    /// the same way.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void DatabaseListenerHandle_Destruct(fj* handleSlot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
        handle.Free();
        *(int*)handleSlot = 0;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the int in the slot and casts its target. The object is returned
    /// as it is, not copied.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CqxiDatabase.IDatabaseListener DatabaseListenerHandle_Get(fj* handleSlot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
        return (CqxiDatabase.IDatabaseListener)handle.Target;
    }

    /// <summary>
    /// Reads the current character count from offset 20. The other string routines read the same
    /// offset directly.
    /// </summary>
    internal static unsafe uint StringSize(std.dw* str)
    {
        return (uint)(*(int*)((byte*)str + 20));
    }

    internal static unsafe std.fk* CharAllocatorConstruct(std.fk* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Ignores the source allocator: the copy always gets a freshly constructed allocator wrapper.
    /// </summary>
    internal static unsafe std.fn* SelectAllocatorOnCopy(std.fm* source, std.fn* allocator)
    {
        Module1.AllocatorWrapperConstruct(allocator);
        return allocator;
    }

    /// <summary>
    /// When the value at offset 24 is 16 or more, offset 4 holds a pointer to the characters. Below
    /// 16, the characters are stored inline starting at offset 4. For example, 15 selects the
    /// inline bytes and 31 follows the pointer.
    /// </summary>
    internal static unsafe sbyte* StringCStr(std.fq* str)
    {
        return 16u <= (uint)(*(int*)((byte*)str + 24)) ? Module1.CharPointer((sbyte*)(*(int*)((byte*)str + 4))) : (sbyte*)((byte*)str + 4);
    }

    internal static unsafe void StringValDestruct(std.fq* str)
    {
        Module1.vhc((std._Container_base12*)str);
    }

    internal static unsafe std.fn* AllocatorWrapperConstruct(std.fn* allocator)
    {
        Module1.CharAllocatorConstruct((std.fk*)allocator);
        return allocator;
    }

    /// <summary>
    /// The count is passed along, but CharAllocatorDeallocate ignores it.
    /// </summary>
    internal static unsafe void AllocatorWrapperDeallocate(std.fn* allocator, sbyte* _Ptr, uint _Count)
    {
        Module1.CharAllocatorDeallocate((std.fk*)allocator, _Ptr, _Count);
    }

    /// <summary>
    /// lyu is called when _Roff lies past the end of _Right. The copy length is then limited to
    /// whatever follows _Roff. Example: size 10, _Roff 3, _Count 100 gives length 7.
    /// </summary>
    internal static unsafe std.dw* StringAssign(std.dw* str, std.dw* _Right, uint _Roff, uint _Count)
    {
        if (Module1.StringSize(_Right) < _Roff)
        {
            Module1.lyu(str);
        }

        uint length = Module1.StringSize(_Right) - _Roff;
        if (_Count < length)
        {
            length = _Count;
        }

        // Self-assignment trims in place: first everything after _Roff+length is cut, then the
        // first _Roff characters. With size 10, _Roff 3 and _Count 4, the first erase leaves 7
        // characters and the second leaves the original characters 3 to 6.
        if (str == _Right)
        {
            Module1.StringErase(str, _Roff + length);
            Module1.StringErase(str, 0u, _Roff);
        }
        else if (Module1.StringGrow(str, length, false))
        {
            // The source start is the read pointer of _Right moved forward by _Roff bytes. lyt
            // then gets the new length, just as StringErase passes it the length that remains.
            Module1.CopyChars(Module1.StringPointer((std.fq*)str), (sbyte*)((byte*)Module1.StringCStr((std.fq*)_Right) + (int)_Roff), length);
            Module1.lyt(str, length);
        }

        return str;
    }

    /// <summary>
    /// Returns true exactly when _Newsize is non-zero; the capacity work before that has no effect
    /// on the result. lzc runs first when lzr reports a value smaller than the requested size.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringGrow(std.dw* str, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
    {
        if (Module1.lzr(str) < _Newsize)
        {
            Module1.lzc(str);
        }

        // Capacity (offset 24) below the request grows the buffer through lzs, which also receives
        // the current length from offset 20 so existing content can be carried over.
        if ((uint)(*(int*)((byte*)str + 24)) < _Newsize)
        {
            Module1.lzs(str, _Newsize, (uint)(*(int*)((byte*)str + 20)));
        }
        else if (_Trim && _Newsize < 16u)
        {
            uint _Nb;

            if (_Newsize < (uint)(*(int*)((byte*)str + 20)))
            {
                _Nb = _Newsize;
            }
            else
            {
                _Nb = (uint)(*(int*)((byte*)str + 20));
            }

            Module1.lym(str, true, _Nb);
        }
        else if (_Newsize == 0u)
        {
            Module1.lyt(str, 0u);
        }

        bool grown;
        if (_Newsize <= 0u)
        {
            grown = false;
        }
        else
        {
            grown = true;
        }

        return grown;
    }

    /// <summary>
    /// Tests whether _Ptr points into the characters in use: from the start up to, but not
    /// including, start plus length. With length 5, start+4 is inside, while start+5 and any null
    /// pointer are not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringInside(std.dw* str, sbyte* _Ptr)
    {
        bool inside;
        if (_Ptr == null)
        {
            inside = false;
        }
        else if (_Ptr < Module1.StringPointer((std.fq*)str))
        {
            inside = false;
        }
        else
        {
            inside = Module1.StringPointer((std.fq*)str) + *(int*)((byte*)str + 20) > _Ptr;
        }

        return inside;
    }

    [SpecialName]
    internal static unsafe std.fk* CharAllocatorCopyConstruct(std.fk* allocator, std.fk* source)
    {
        return allocator;
    }

    /// <summary>
    /// The count is ignored. Memory is released through the one-argument delete, whatever size was
    /// allocated.
    /// </summary>
    internal static unsafe void CharAllocatorDeallocate(std.fk* allocator, sbyte* _Ptr, uint count)
    {
        Module1.delete((void*)_Ptr);
    }

    internal static unsafe sbyte* StringPointer(std.fq* str)
    {
        return 16u <= (uint)(*(int*)((byte*)str + 24)) ? Module1.CharPointer((sbyte*)(*(int*)((byte*)str + 4))) : (sbyte*)((byte*)str + 4);
    }

    [SpecialName]
    internal static unsafe std.fs* FsCopyConstruct(std.fs* target, std.fs* source)
    {
        return target;
    }

    internal static unsafe std.fz* ProxyAllocatorConstruct(std.fz* allocator)
    {
        return allocator;
    }

    internal static unsafe void ProxyAllocatorDeallocate(std.fz* allocator, std._Container_proxy* _Ptr, uint count)
    {
        Module1.delete((void*)_Ptr);
    }

    /// <summary>
    /// Always passes a null hint; AllocateProxies does not use its hint.
    /// </summary>
    internal static unsafe std._Container_proxy* ProxyAllocatorAllocate(std.fz* allocator, uint _Count)
    {
        return Module1.AllocateProxies(_Count, null);
    }

    /// <summary>
    /// Copy-constructs by treating both objects as std._Iterator_base12 and delegating to
    /// IteratorBaseCopyConstruct.
    /// </summary>
    [SpecialName]
    internal static unsafe std.ge* GeCopyConstruct(std.ge* iterator, std.ge* source)
    {
        Module1.IteratorBaseCopyConstruct((std._Iterator_base12*)iterator, (std._Iterator_base12*)source);
        return iterator;
    }

    /// <summary>
    /// Destruction forwards through GeDestruct to lvt, again through a _Iterator_base12 view of the
    /// object.
    /// </summary>
    internal static unsafe void GbDestruct(std.gb* iterator)
    {
        Module1.GeDestruct((std.ge*)iterator);
    }

    internal static unsafe void GeDestruct(std.ge* iterator)
    {
        Module1.lvt((std._Iterator_base12*)iterator);
    }

    [SpecialName]
    internal static unsafe std.gf* GfCopyConstruct(std.gf* iterator, std.gf* source)
    {
        Module1.IteratorBaseCopyConstruct((std._Iterator_base12*)iterator, (std._Iterator_base12*)source);
        return iterator;
    }

    internal static unsafe void GdDestruct(std.gd* iterator)
    {
        Module1.GfDestruct((std.gf*)iterator);
    }

    internal static unsafe void GfDestruct(std.gf* iterator)
    {
        Module1.lvt((std._Iterator_base12*)iterator);
    }

    /// <summary>
    /// Keeps the first _Off characters and discards the rest through lyt. lyu is called when _Off
    /// is past the current length, which is read from offset 20.
    /// </summary>
    internal static unsafe std.dw* StringErase(std.dw* str, uint _Off)
    {
        if ((uint)(*(int*)((byte*)str + 20)) < _Off)
        {
            Module1.lyu(str);
        }

        Module1.lyt(str, _Off);
        return str;
    }

    internal static unsafe std.dw* StringErase(std.dw* str, uint _Off, uint _Count)
    {
        if ((uint)(*(int*)((byte*)str + 20)) < _Off)
        {
            Module1.lyu(str);
        }

        // If the range from _Off to the end fits within _Count, the string is simply cut at _Off.
        // A zero _Count, on a string with characters left after _Off, changes nothing.
        if ((uint)(*(int*)((byte*)str + 20) - (int)_Off) <= _Count)
        {
            Module1.lyt(str, _Off);
        }
        else if (0u < _Count)
        {
            // The tail is shifted left over the erased range inside the same buffer. With size 10,
            // _Off 2 and _Count 3: newSize is 7, and 5 characters move from position 5 to position
            // 2.
            sbyte* _First1 = Module1.StringPointer((std.fq*)str) + (int)_Off;
            uint newSize = (uint)(*(int*)((byte*)str + 20)) - _Count;
            Module1.MoveChars(_First1, _First1 + (int)_Count, newSize - _Off);
            Module1.lyt(str, newSize);
        }

        return str;
    }

    internal static unsafe sbyte* AllocatorWrapperAllocate(std.fn* allocator, uint _Count)
    {
        return Module1.CharAllocatorAllocate((std.fk*)allocator, _Count);
    }

    /// <summary>
    /// The maximum always comes out as uint.MaxValue, through CharAllocatorMaxSize.
    /// </summary>
    internal static unsafe uint AllocatorWrapperMaxSize(std.fn* allocator)
    {
        return Module1.CharAllocatorMaxSize((std.fk*)allocator);
    }

    /// <summary>
    /// Hands both objects to lzi as std.gb; the pointer returned is the target itself.
    /// </summary>
    [SpecialName]
    internal static unsafe std.ga* GaCopyConstruct(std.ga* iterator, std.ga* source)
    {
        Module1.lzi((std.gb*)iterator, (std.gb*)source);
        return iterator;
    }

    /// <summary>
    /// Hands both objects to lzk as std.gd; the pointer returned is the target itself.
    /// </summary>
    [SpecialName]
    internal static unsafe std.gc* GcCopyConstruct(std.gc* iterator, std.gc* source)
    {
        Module1.lzk((std.gd*)iterator, (std.gd*)source);
        return iterator;
    }

    /// <summary>
    /// Delegates to AllocateChars with a null hint. A count of zero gives a null pointer and no
    /// allocation.
    /// </summary>
    internal static unsafe sbyte* CharAllocatorAllocate(std.fk* allocator, uint _Count)
    {
        return Module1.AllocateChars(_Count, null);
    }

    internal static unsafe uint CharAllocatorMaxSize(std.fk* _Al)
    {
        return Module1.CharAllocatorMaxSizeValue(_Al);
    }

    internal static unsafe uint CharAllocatorMaxSizeValue(std.fk* allocator)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// The source pointer passes through ForwardPointer unchanged before construction is delegated
    /// to maw.
    /// </summary>
    internal static unsafe void AllocatorWrapperConstructElement(std.fn* allocator, sbyte** _Ptr, sbyte** _V0)
    {
        Module1.CharAllocatorConstructElement((std.fk*)allocator, _Ptr, Module1.ForwardPointer(_V0));
    }

    internal static unsafe void AllocatorWrapperDestroyElement(std.fn* allocator, sbyte** _Ptr)
    {
        Module1.CharAllocatorDestroyElement((std.fk*)allocator, _Ptr);
    }

    /// <summary>
    /// Returns the pointer it is given. StringCStr and StringPointer run the stored heap pointer
    /// through it.
    /// </summary>
    internal static unsafe sbyte* CharPointer(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe void ProxyAllocatorDestroy(std.fz* allocator, std._Container_proxy* _Ptr)
    {
    }

    /// <summary>
    /// A count of zero returns null without allocating and without error. Each proxy takes 8 bytes.
    /// The limit 536870911 is the largest count whose byte size fits in a uint: 536870911*8 is
    /// 4294967288, while one more would wrap to 0.
    /// </summary>
    internal static unsafe std._Container_proxy* AllocateProxies(uint _Count, std._Container_proxy* hint)
    {
        void* memory = null;
        if (_Count != 0u)
        {
            if (_Count <= 536870911u)
            {
                memory = Module1.@new(_Count * 8u);
            }

            // Both an over-limit count and a failed @new leave memory null, and either way vhm is
            // called.
            if (memory == null)
            {
                Module1.vhm();
            }
        }

        return (std._Container_proxy*)memory;
    }

    internal static unsafe sbyte* AllocateChars(uint _Count, sbyte* hint)
    {
        void* memory = null;
        if (_Count != 0u)
        {
            if (_Count <= uint.MaxValue)
            {
                memory = Module1.@new(_Count);
            }

            if (memory == null)
            {
                Module1.vhm();
            }
        }

        return (sbyte*)memory;
    }

    internal static unsafe sbyte** ForwardPointer(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Construction of the element is passed to maw; destruction goes through CharAllocatorDestroy,
    /// which does nothing.
    /// </summary>
    internal static unsafe void CharAllocatorConstructElement(std.fk* _Al, sbyte** _Ptr, sbyte** _V0)
    {
        Module1.maw(_Al, _Ptr, Module1.ForwardPointer(_V0));
    }

    internal static unsafe void CharAllocatorDestroyElement(std.fk* _Al, sbyte** _Ptr)
    {
        Module1.CharAllocatorDestroy(_Al, _Ptr);
    }

    internal static unsafe std._Container_proxy* ForwardProxy(std._Container_proxy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void CharAllocatorDestroy(std.fk* allocator, sbyte** _Ptr)
    {
    }

    internal static unsafe void CqCluster_OnGetListOfClustersInCollectionReply(CqCluster* cqCluster,
                                                                               e_CQ_RESULT eResult,
                                                                               s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfo)
    {
    }

    internal static unsafe void CqCluster_OnMapGetBitmapReply(CqCluster* cqCluster,
                                                             e_CQ_RESULT result,
                                                             s_QS_MoreInfoMapGetBitmap* pMoreInfoMapGetBitmap)
    {
    }

    internal static unsafe void CqCluster_OnMapGetBitmapInCollectionReply(CqCluster* cqCluster,
                                                                         e_CQ_RESULT eResult,
                                                                         s_QS_MoreInfoMapGetBitmapInCollection* pMoreInfo)
    {
    }

    internal static unsafe void CqCluster_OnMapReply(CqCluster* cqCluster, e_CQ_RESULT result)
    {
    }

    internal static unsafe void CqCluster_OnGetClusterSettingsReply(CqCluster* cqCluster,
                                                                   e_CQ_RESULT result,
                                                                   s_QS_MoreInfoGetClusterSettings* pMoreInfoGetMapSettings)
    {
    }

    internal static unsafe void CqCluster_OnSetClusterSettingsReply(CqCluster* cqCluster, e_CQ_RESULT result)
    {
    }

    internal static unsafe void CqCluster_OnGetClusterCollectionReply(CqCluster* cqCluster,
                                                                     e_CQ_RESULT eResult,
                                                                     s_QS_MoreInfoGetClusterCollection* pMoreInfo)
    {
    }

    internal static unsafe void CqCluster_OnSetClusterCollectionReply(CqCluster* cqCluster,
                                                                     e_CQ_RESULT eResult,
                                                                     s_QS_MoreInfoSetClusterCollection* pMoreInfo)
    {
    }

    internal static unsafe void CqCluster_OnGetClusterInCollectionReply(CqCluster* cqCluster,
                                                                       e_CQ_RESULT eResult,
                                                                       s_QS_MoreInfoGetClusterInCollection* pMoreInfo)
    {
    }

    internal static unsafe void CqCluster_OnSetClusterInCollectionReply(CqCluster* cqCluster,
                                                                       e_CQ_RESULT eResult,
                                                                       s_QS_MoreInfoSetClusterInCollection* pMoreInfo)
    {
    }

    internal static unsafe void CqSite_OnNotification(CqSite* cqSite)
    {
    }

    /// <summary>
    /// The device-groups listener handle is stored at byte 1088 of the object each of these
    /// callbacks receives.
    /// </summary>
    internal static unsafe void CqxiDeviceGroups_OnActivateReply(CqxiDeviceGroups* cqxiDeviceGroups, e_CQ_RESULT res)
    {
        Module1.DeviceGroupsListenerHandle_Get((jm*)((byte*)cqxiDeviceGroups + 1088)).OnActivateReply(res);
    }

    internal static unsafe void CqxiDeviceGroups_OnDeactivateReply(CqxiDeviceGroups* cqxiDeviceGroups, e_CQ_RESULT res)
    {
        Module1.DeviceGroupsListenerHandle_Get((jm*)((byte*)cqxiDeviceGroups + 1088)).OnDeactivateReply(res);
    }

    internal static unsafe void CqxiDeviceGroups_OnGetDeviceGroupByNameReply(CqxiDeviceGroups* cqxiDeviceGroups, e_CQ_RESULT res)
    {
        Module1.DeviceGroupsListenerHandle_Get((jm*)((byte*)cqxiDeviceGroups + 1088)).OnGetDeviceGroupByNameReply(res);
    }

    /// <summary>
    /// Only the embedded string at byte 616 is initialized, through lyf. GroupDeviceItemDestruct
    /// releases the same field through lyg, so the two calls must be paired.
    /// </summary>
    internal static unsafe GroupDeviceItem* GroupDeviceItemConstruct(GroupDeviceItem* groupDeviceItem)
    {
        Module1.lyf((std.dw*)((byte*)groupDeviceItem + 616));
        return groupDeviceItem;
    }

    internal static unsafe void GroupDeviceItemDestruct(GroupDeviceItem* groupDeviceItem)
    {
        Module1.lyg((std.dw*)((byte*)groupDeviceItem + 616));
    }

    /// <summary>
    /// The same pointer as StringCStr, through the std.fq view of the string.
    /// </summary>
    internal static unsafe sbyte* StringData(std.dw* str)
    {
        return Module1.StringCStr((std.fq*)str);
    }

    /// <summary>
    /// Uses the same GCHandle pattern as the database listener. Between this call and
    /// DeviceGroupsListenerHandle_Destruct the listener stays reachable.
    /// </summary>
    internal static unsafe jm* DeviceGroupsListenerHandle_Construct(jm* handleSlot, CqxiDeviceGroups.IDeviceGroupsListener listener)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)listener);
        *(int*)handleSlot = (int)handle.ToPointer();
        return handleSlot;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. A later Get, or a second Destruct, throws
    /// InvalidOperationException on the zero handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void DeviceGroupsListenerHandle_Destruct(jm* handleSlot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
        handle.Free();
        *(int*)handleSlot = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe CqxiDeviceGroups.IDeviceGroupsListener DeviceGroupsListenerHandle_Get(jm* handleSlot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
        return (CqxiDeviceGroups.IDeviceGroupsListener)handle.Target;
    }

    /// <summary>
    /// The status listener handle is stored at byte 12 of the object each status callback receives.
    /// Every status or event callback fetches it again, so the slot must remain valid while events
    /// are still arriving.
    /// </summary>
    internal static unsafe void CqiGettingStatus_OnGettingStatusReply(CqiGettingStatus* cqiGettingStatus,
                                                                     e_CQ_RESULT result,
                                                                     s_QS_MoreInfoGettingStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnGettingStatusReply(result, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnRecordingStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                       e_CQ_RESULT result,
                                                                       s_QS_MoreInfoRecordingStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnRecordingStatusEvent(result, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnSiteStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                  e_CQ_RESULT result,
                                                                  s_QS_MoreInfoSiteStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnSiteStatusEvent(result, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnDeviceStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                    e_CQ_RESULT result,
                                                                    s_QS_DeviceAddress* pDeviceAddress,
                                                                    s_QS_MoreInfoDeviceStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnDeviceStatusEvent(result, pDeviceAddress, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnClusterStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                     e_CQ_RESULT result,
                                                                     s_QS_MoreInfoClusterStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnClusterStatusEvent(result, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnClusterCollectionStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                               e_CQ_RESULT result,
                                                                               s_QS_MoreInfoClusterCollectionStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnClusterCollectionStatusEvent(result, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnControlStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                     e_CQ_RESULT result,
                                                                     s_QS_MoreInfoControlStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnControlStatusEvent(result, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnAlarmStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                   e_CQ_RESULT result,
                                                                   s_QS_MoreInfoAlarmStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnAlarmStatusEvent(result, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnSchedulerStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                       e_CQ_RESULT result,
                                                                       s_QS_MoreInfoSchedulerStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnSchedulerStatusEvent(result, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnRearPanelSwitcherStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                               e_CQ_RESULT result,
                                                                               s_QS_MoreInfoSwitcherStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnRearPanelSwitcherStatusEvent(result, pMoreInfo);
    }

    internal static unsafe void CqiGettingStatus_OnThirdPartyStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                        e_CQ_RESULT result,
                                                                        s_QS_MoreInfoThirdPartyStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnThirdPartyStatusEvent(result, pMoreInfo);
    }

    /// <summary>
    /// Unlike the other status callbacks, this one receives no result code, so only the detail
    /// pointer is forwarded.
    /// </summary>
    internal static unsafe void CqiGettingStatus_OnConnectionStatusEvent(CqiGettingStatus* cqiGettingStatus,
                                                                        s_QS_MoreInfoConnectionStatus* pMoreInfo)
    {
        Module1.GettingStatusListenerHandle_Get((jw*)((byte*)cqiGettingStatus + 12)).OnConnectionStatusEvent(pMoreInfo);
    }

    /// <summary>
    /// Uses the same GCHandle pattern as the other listener slots, with its own Destruct
    /// counterpart.
    /// </summary>
    internal static unsafe jw* GettingStatusListenerHandle_Construct(jw* handleSlot, CqiGettingStatus.IGettingStatusListener listener)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)listener);
        *(int*)handleSlot = (int)handle.ToPointer();
        return handleSlot;
    }

    /// <summary>
    /// Frees the handle and clears the slot, after which Get on this slot throws.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void GettingStatusListenerHandle_Destruct(jw* handleSlot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
        handle.Free();
        *(int*)handleSlot = 0;
    }

    [SecuritySafeCritical]
    internal static unsafe CqiGettingStatus.IGettingStatusListener GettingStatusListenerHandle_Get(jw* handleSlot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)handleSlot);
        return (CqiGettingStatus.IGettingStatusListener)handle.Target;
    }

    /// <summary>
    /// The stream pointer is stored as a 32-bit value at byte 20 of the live-audio stream object.
    /// </summary>
    internal static unsafe s_QS_Stream* CqLiveAudioStream_GetStream(CqLiveAudioStream* liveAudioStream)
    {
        return (s_QS_Stream*)(*(int*)((byte*)liveAudioStream + 20));
    }

    /// <summary>
    /// The link-to-site pointer is stored as a 32-bit value at byte 776 of the site object.
    /// </summary>
    internal static unsafe s_QS_LinkToSite* CqSite_GetLinkToSite(CqSite* cqSite)
    {
        return (s_QS_LinkToSite*)(*(int*)((byte*)cqSite + 776));
    }

    /// <summary>
    /// Moving back 1152 bytes and then forward 1060 is a net move of -92 bytes. This reaches the
    /// stream part, which lies 1060 bytes past the site part that CqxLiveAudio_GetLinkToSite
    /// reaches by moving back 1152.
    /// </summary>
    internal static unsafe s_QS_Stream* CqxLiveAudio_GetStream(CqxLiveAudio* cqxLiveAudio)
    {
        return Module1.CqLiveAudioStream_GetStream((CqLiveAudioStream*)((byte*)cqxLiveAudio - 1152 + 1060));
    }

    internal static unsafe s_QS_LinkToSite* CqxLiveAudio_GetLinkToSite(CqxLiveAudio* cqxLiveAudio)
    {
        return Module1.CqSite_GetLinkToSite((CqSite*)((byte*)cqxLiveAudio - 1152));
    }

    /// <summary>
    /// The stream type is always Audio and both format getters return null, whatever object is
    /// passed.
    /// </summary>
    internal static unsafe CqxStream.e_QS_StreamType CqxLiveAudio_GetStreamType(CqxLiveAudio* cqxLiveAudio)
    {
        return CqxStream.e_QS_StreamType.Audio;
    }

    internal static unsafe s_QS_VideoFormat* CqxLiveAudio_GetVideoFormat(CqxLiveAudio* cqxLiveAudio)
    {
        return null;
    }

    internal static unsafe s_QS_AudioFormat* CqxLiveAudio_GetAudioFormat(CqxLiveAudio* cqxLiveAudio)
    {
        return null;
    }
}
