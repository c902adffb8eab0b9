/*
 * Low-level helpers over raw memory for site, settings and list data. Accessors read fields at
 * fixed byte offsets inside CqSite and CqxSettings. Small routines format, test and compare IP and
 * device address bytes. The rest construct, assign, advance and destroy iterators and storage for
 * the String, Group, Device and Site list families, whose nodes hold the next link at offset 0,
 * the previous link at offset 4 and the value at offset 8, so pointers here are 4 bytes wide. Each
 * list keeps its sentinel head pointer at offset 4 and its element count at offset 8. Iterator
 * calls pass down through wrapper layers to a base routine, and clearing a list detaches all nodes
 * from the head before freeing them one by one.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Packs the leading 4 bytes stored at each argument address into result, _Val1's at offset 0
	/// and _Val2's at offset 4. ForwardGroupSettings hands each pointer back unchanged, so the
	/// reads hit the argument addresses themselves. Returns result so the call can be chained.
	/// </summary>
	internal static unsafe std.ms* ConstructGroupSettingsPair(std.ms* result, s_QS_GroupSettings*** _Val1, s_QS_GroupSettings*** _Val2, void** _Param_1)
	{
		*(int*)result = *(int*)ForwardGroupSettings(_Val1);
		*(int*)((nint)result + 4) = *(int*)ForwardGroupSettings(_Val2);
		return result;
	}

	/// <summary>
	/// Identity pass-through: the same pointer comes back, and nothing at the address is copied or
	/// moved.
	/// </summary>
	internal static unsafe s_QS_GroupSettings*** ForwardGroupSettingsRef(s_QS_GroupSettings*** _Arg)
	{
		s_QS_GroupSettings*** result = _Arg;
		return result;
	}

	/// <summary>
	/// Returns _Src untouched; the data it points to is neither moved nor cleared.
	/// </summary>
	internal static unsafe s_QS_GroupSettings** MoveGroupSettings(s_QS_GroupSettings** _Src)
	{
		s_QS_GroupSettings** result = _Src;
		return result;
	}

	/// <summary>
	/// Always yields a null int pointer, whatever argument is passed.
	/// </summary>
	internal static unsafe int* GetGroupSettingsValueType(s_QS_GroupSettings** _Unnamed_Parameter_1)
	{
		return (int*)(nint)0;
	}

	/// <summary>
	/// Same identity pass-through as ForwardGroupSettingsRef; ConstructGroupSettingsPair relies on
	/// it returning its argument unchanged.
	/// </summary>
	internal static unsafe s_QS_GroupSettings*** ForwardGroupSettings(s_QS_GroupSettings*** _Arg)
	{
		s_QS_GroupSettings*** result = _Arg;
		return result;
	}

	/// <summary>
	/// Identity pass-through over the double pointer.
	/// </summary>
	internal static unsafe s_QS_GroupSettings** UncheckedGroupSettings(s_QS_GroupSettings** _Arg)
	{
		s_QS_GroupSettings** result = _Arg;
		return result;
	}

	internal static unsafe s_QS_GroupSettings** CopyGroupSettingsBackward(s_QS_GroupSettings** _First, s_QS_GroupSettings** _Last, s_QS_GroupSettings** _Dest)
	{
		// Selects the four-argument overload by passing mhz(_First, _Dest) as the tag argument.
		return CopyGroupSettingsBackward(_First, _Last, _Dest, mhz(_First, _Dest));
	}

	/// <summary>
	/// Copies the range [_First, _Last) so that it ends exactly at _Dest, working in 4-byte
	/// elements.
	/// </summary>
	internal static unsafe s_QS_GroupSettings** CopyGroupSettingsBackward(s_QS_GroupSettings** _First, s_QS_GroupSettings** _Last, s_QS_GroupSettings** _Dest, std._Scalar_ptr_iterator_tag _Scalar_pointer_iterator_tag)
	{
		// Element count is the byte distance divided by 4. Example: _First at 0x1000 and _Last at
		// 0x100C give 12 bytes, so num is 3.
		int num = (int)((nint)_Last - (nint)_First >> 2);
		// memmove keeps the copy correct when source and destination overlap, as they do when
		// entries shift toward the end of one buffer. With num 3, the 12 bytes land at _Dest minus
		// 12.
		memmove((void*)((nint)_Dest - num * 4), _First, (uint)(num * 4));
		// Returns the start of the copied block; an empty range (num 0) returns _Dest itself.
		return (s_QS_GroupSettings**)((nint)_Dest - num * 4);
	}

	internal static unsafe e_QS_SiteType GetSiteType(CqSite* _Unnamed_this)
	{
		// The site type is the 32-bit int at byte offset 456 of the CqSite.
		e_QS_SiteType result = (e_QS_SiteType)(*(int*)((nint)_Unnamed_this + 456));
		return result;
	}

	internal static unsafe e_QS_SiteSubType GetSiteSubType(CqxSettings* _Unnamed_this)
	{
		// The subtype is the int at offset 1132 of CqxSettings. SetSiteInfo treats offset 16 of
		// the same object as a CqSite, so a site type read on that embedded site comes from offset
		// 472 of the settings.
		e_QS_SiteSubType result = (e_QS_SiteSubType)(*(int*)((nint)_Unnamed_this + 1132));
		return result;
	}

	internal static unsafe string FormatIpAddress(byte* acIP)
	{
		string text = null;
		text = "";
		// Each byte is boxed into the object array that string.Format takes, with byte 12 as the
		// first octet.
		object[] array = new object[4]
		{
			*(byte*)(acIP + 12),
			*(byte*)(acIP + 13),
			*(byte*)(acIP + 14),
			*(byte*)(acIP + 15)
		};
		text = string.Format("{0}.{1}.{2}.{3}", array);
		string result = text;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsIpAddressEmpty(byte* acIP)
	{
		bool result = false;
		// Reading the bytes as signed does not change the outcome of a zero test.
		if (*(sbyte*)(acIP + 12) == 0 && *(sbyte*)(acIP + 13) == 0 && *(sbyte*)(acIP + 14) == 0 && *(sbyte*)(acIP + 15) == 0)
		{
			return true;
		}
		return result;
	}

	/// <summary>
	/// Compares the two addresses as raw memory over 20 bytes, so they count as equal only when all
	/// 20 bytes match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreDeviceAddressesEqual(s_QS_DeviceAddress* pAddr1, s_QS_DeviceAddress* pAddr2)
	{
		if (memcmp((void*)pAddr1, (void*)pAddr2, 20u) == 0)
		{
			return true;
		}
		return false;
	}

	internal static unsafe s_QS_LinkToConductor* GetLinkToConductor(CqSite* _Unnamed_this)
	{
		// Reads the pointer stored at offset 768 of the CqSite and returns its value, not the
		// address of that field.
		return *(s_QS_LinkToConductor**)((nint)_Unnamed_this + 768);
	}

	internal static unsafe s_QS_LicenseInfo* GetLicenseInfo(CqSite* _Unnamed_this)
	{
		// Unlike GetLinkToConductor, no memory is read here: the result is the address of data
		// embedded at offset 36 inside the CqSite, so writes through it change the site itself.
		return (s_QS_LicenseInfo*)((nint)_Unnamed_this + 36);
	}

	/// <summary>
	/// Has an empty body, so the Init*ListIterator helpers that call it record only the node
	/// pointer. The list pointer they pass is not kept.
	/// </summary>
	internal static unsafe void AdoptIterator(std._Iterator_base0* _Unnamed_this, void* _Unnamed_Parameter_1)
	{
	}

	internal static unsafe void SetSiteInfo(CqxSettings* _Unnamed_this, s_QS_SiteInfo* pSiteInfo)
	{
		// Passes the CqSite embedded 16 bytes into the settings object, together with pSiteInfo,
		// to ofl.
		ofl((CqSite*)((nint)_Unnamed_this + 16), pSiteInfo);
	}

	/// <summary>
	/// Sets defaults in place: the int at offset 4 becomes -1, the bytes at offsets 8, 9 and 10
	/// become 0, and the bytes at 11 and 12 become 1. Bytes 0 to 3 keep their old value, and the
	/// same pointer is returned for chaining.
	/// </summary>
	internal static unsafe CqxSiteTree.ItemTypeBehavior* InitItemTypeBehavior(CqxSiteTree.ItemTypeBehavior* pVoid)
	{
		*(int*)((nint)pVoid + 4) = -1;
		*(sbyte*)((nint)pVoid + 8) = 0;
		*(sbyte*)((nint)pVoid + 9) = 0;
		*(sbyte*)((nint)pVoid + 10) = 0;
		*(sbyte*)((nint)pVoid + 11) = 1;
		*(sbyte*)((nint)pVoid + 12) = 1;
		return pVoid;
	}

	/// <summary>
	/// Destruction of a Group iterator passes down four layers, np to nq to nr to ns, and only the
	/// base layer does work, by calling lxd.
	/// </summary>
	internal static unsafe void DestroyGroupIterator(std.np* _Unnamed_this)
	{
		DestroyGroupConstIterator((std.nq*)_Unnamed_this);
	}

	/// <summary>
	/// Assignment follows the same layered path, and each layer returns its own this pointer so
	/// calls can be chained.
	/// </summary>
	internal static unsafe std.np* AssignGroupIterator(std.np* _Unnamed_this, std.np* _Right)
	{
		AssignGroupConstIterator((std.nq*)_Unnamed_this, (std.nq*)_Right);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyGroupConstIterator(std.nq* _Unnamed_this)
	{
		DestroyGroupUncheckedIterator((std.nr*)_Unnamed_this);
	}

	internal static unsafe std.nq* AssignGroupConstIterator(std.nq* _Unnamed_this, std.nq* _Right)
	{
		AssignGroupUncheckedIterator((std.nr*)_Unnamed_this, (std.nr*)_Right);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyGroupUncheckedIterator(std.nr* _Unnamed_this)
	{
		DestroyGroupIteratorBase((std.ns*)_Unnamed_this);
	}

	internal static unsafe std.nr* AssignGroupUncheckedIterator(std.nr* _Unnamed_this, std.nr* _Right)
	{
		// After the base part is assigned, the int at offset 8 is copied from _Right, so both
		// parts of the iterator state match.
		AssignGroupIteratorBase((std.ns*)_Unnamed_this, (std.ns*)_Right);
		*(int*)((nint)_Unnamed_this + 8) = *(int*)((nint)_Right + 8);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyGroupIteratorBase(std.ns* _Unnamed_this)
	{
		// Base of the Group destroy chain: the iterator goes to lxd viewed as a
		// std._Iterator_base12.
		lxd((std._Iterator_base12*)_Unnamed_this);
	}

	internal static unsafe std.ns* AssignGroupIteratorBase(std.ns* _Unnamed_this, std.ns* _Right)
	{
		// Base of the Group assign chain, delegating to lxc.
		lxc((std._Iterator_base12*)_Unnamed_this, (std._Iterator_base12*)_Right);
		return _Unnamed_this;
	}

	/// <summary>
	/// The String family mirrors the Group one, with nt, nu, nv and nw layers ending in lxd on
	/// destruction.
	/// </summary>
	internal static unsafe void DestroyStringIterator(std.nt* _Unnamed_this)
	{
		DestroyStringConstIterator((std.nu*)_Unnamed_this);
	}

	internal static unsafe std.nt* AssignStringIterator(std.nt* _Unnamed_this, std.nt* _Right)
	{
		AssignStringConstIterator((std.nu*)_Unnamed_this, (std.nu*)_Right);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyStringConstIterator(std.nu* _Unnamed_this)
	{
		DestroyStringUncheckedIterator((std.nv*)_Unnamed_this);
	}

	internal static unsafe std.nu* AssignStringConstIterator(std.nu* _Unnamed_this, std.nu* _Right)
	{
		AssignStringUncheckedIterator((std.nv*)_Unnamed_this, (std.nv*)_Right);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyStringUncheckedIterator(std.nv* _Unnamed_this)
	{
		DestroyStringIteratorBase((std.nw*)_Unnamed_this);
	}

	internal static unsafe std.nv* AssignStringUncheckedIterator(std.nv* _Unnamed_this, std.nv* _Right)
	{
		// As in the Group family, the int at offset 8 is copied after the base assignment.
		AssignStringIteratorBase((std.nw*)_Unnamed_this, (std.nw*)_Right);
		*(int*)((nint)_Unnamed_this + 8) = *(int*)((nint)_Right + 8);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyStringIteratorBase(std.nw* _Unnamed_this)
	{
		lxd((std._Iterator_base12*)_Unnamed_this);
	}

	internal static unsafe std.nw* AssignStringIteratorBase(std.nw* _Unnamed_this, std.nw* _Right)
	{
		lxc((std._Iterator_base12*)_Unnamed_this, (std._Iterator_base12*)_Right);
		return _Unnamed_this;
	}

	/// <summary>
	/// The Device family layers nx over nz over oa; DestroyDeviceIterator on ny passes through this
	/// const layer first.
	/// </summary>
	internal static unsafe void DestroyDeviceConstIterator(std.nx* _Unnamed_this)
	{
		DestroyDeviceUncheckedIterator((std.nz*)_Unnamed_this);
	}

	internal static unsafe void DestroyDeviceIterator(std.ny* _Unnamed_this)
	{
		DestroyDeviceConstIterator((std.nx*)_Unnamed_this);
	}

	internal static unsafe std.nx* AssignDeviceConstIterator(std.nx* _Unnamed_this, std.nx* _Right)
	{
		AssignDeviceUncheckedIterator((std.nz*)_Unnamed_this, (std.nz*)_Right);
		return _Unnamed_this;
	}

	/// <summary>
	/// Copy construction skips a separate unchecked-layer helper and calls moa directly with the nz
	/// view of both iterators.
	/// </summary>
	[SpecialName]
	internal static unsafe std.nx* ConstructDeviceConstIterator(std.nx* _Unnamed_this, std.nx* _Right)
	{
		moa((std.nz*)_Unnamed_this, (std.nz*)_Right);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyDeviceUncheckedIterator(std.nz* _Unnamed_this)
	{
		DestroyDeviceIteratorBase((std.oa*)_Unnamed_this);
	}

	internal static unsafe std.nz* AssignDeviceUncheckedIterator(std.nz* _Unnamed_this, std.nz* _Right)
	{
		// Copies the int at offset 8 after the base assignment, matching the Group and String
		// families.
		AssignDeviceIteratorBase((std.oa*)_Unnamed_this, (std.oa*)_Right);
		*(int*)((nint)_Unnamed_this + 8) = *(int*)((nint)_Right + 8);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyDeviceIteratorBase(std.oa* _Unnamed_this)
	{
		lxd((std._Iterator_base12*)_Unnamed_this);
	}

	internal static unsafe std.oa* AssignDeviceIteratorBase(std.oa* _Unnamed_this, std.oa* _Right)
	{
		lxc((std._Iterator_base12*)_Unnamed_this, (std._Iterator_base12*)_Right);
		return _Unnamed_this;
	}

	[SpecialName]
	internal static unsafe std.oa* ConstructDeviceIteratorBase(std.oa* _Unnamed_this, std.oa* _Right)
	{
		// Copy-constructs the Device iterator base by passing both iterators to lxb.
		lxb((std._Iterator_base12*)_Unnamed_this, (std._Iterator_base12*)_Right);
		return _Unnamed_this;
	}

	/// <summary>
	/// The Site family layers ob, oc, od and oe and follows the same destroy and assign path as the
	/// other three families.
	/// </summary>
	internal static unsafe void DestroySiteIterator(std.ob* _Unnamed_this)
	{
		DestroySiteConstIterator((std.oc*)_Unnamed_this);
	}

	internal static unsafe std.ob* AssignSiteIterator(std.ob* _Unnamed_this, std.ob* _Right)
	{
		AssignSiteConstIterator((std.oc*)_Unnamed_this, (std.oc*)_Right);
		return _Unnamed_this;
	}

	internal static unsafe void DestroySiteConstIterator(std.oc* _Unnamed_this)
	{
		DestroySiteUncheckedIterator((std.od*)_Unnamed_this);
	}

	internal static unsafe std.oc* AssignSiteConstIterator(std.oc* _Unnamed_this, std.oc* _Right)
	{
		AssignSiteUncheckedIterator((std.od*)_Unnamed_this, (std.od*)_Right);
		return _Unnamed_this;
	}

	internal static unsafe void DestroySiteUncheckedIterator(std.od* _Unnamed_this)
	{
		DestroySiteIteratorBase((std.oe*)_Unnamed_this);
	}

	internal static unsafe std.od* AssignSiteUncheckedIterator(std.od* _Unnamed_this, std.od* _Right)
	{
		// Copies the int at offset 8 after the base assignment.
		AssignSiteIteratorBase((std.oe*)_Unnamed_this, (std.oe*)_Right);
		*(int*)((nint)_Unnamed_this + 8) = *(int*)((nint)_Right + 8);
		return _Unnamed_this;
	}

	internal static unsafe void DestroySiteIteratorBase(std.oe* _Unnamed_this)
	{
		lxd((std._Iterator_base12*)_Unnamed_this);
	}

	internal static unsafe std.oe* AssignSiteIteratorBase(std.oe* _Unnamed_this, std.oe* _Right)
	{
		lxc((std._Iterator_base12*)_Unnamed_this, (std._Iterator_base12*)_Right);
		return _Unnamed_this;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStringEmpty(std.ct* _Unnamed_this)
	{
		bool result = false;
		// True when the int at offset 20 of the object is zero.
		if (*(int*)((nint)_Unnamed_this + 20) == 0)
		{
			return true;
		}
		return result;
	}

	/// <summary>
	/// Clears a list in a fixed order: siq is called on the container base first, then the sentinel
	/// head at offset 4 is linked back to itself and the count at offset 8 is zeroed, and only
	/// after that are the old nodes freed.
	/// </summary>
	internal static unsafe void ReleaseStringNodes(std.mv* _Unnamed_this)
	{
		siq((std._Container_base12*)_Unnamed_this);
		// The first real node is saved before the head is re-linked, because afterwards it is the
		// only way to reach the detached nodes.
		std.oo* ptr = *GetStringNodeNext(*(std.oo**)((nint)_Unnamed_this + 4));
		*GetStringNodeNext(*(std.oo**)((nint)_Unnamed_this + 4)) = *(std.oo**)((nint)_Unnamed_this + 4);
		*GetStringNodePrev(*(std.oo**)((nint)_Unnamed_this + 4)) = *(std.oo**)((nint)_Unnamed_this + 4);
		*(int*)((nint)_Unnamed_this + 8) = 0;
		// The detached chain still ends at the head, so the walk stops on returning to it. In an
		// empty list head->next is the head, so the loop body never runs.
		while (ptr != *(std.oo**)((nint)_Unnamed_this + 4))
		{
			// The next link is read before mqn frees the node, since the node cannot be read after
			// that.
			std.oo* ptr2 = *GetStringNodeNext(ptr);
			mqn((std.oh*)_Unnamed_this, ptr);
			ptr = ptr2;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsGroupListEmpty(std.mw* _Unnamed_this)
	{
		bool result = false;
		// Tests the count at offset 8, the same field the release routines set to zero.
		if (*(int*)((nint)_Unnamed_this + 8) == 0)
		{
			return true;
		}
		return result;
	}

	/// <summary>
	/// Same clearing order as ReleaseStringNodes, using the Group node links and mqu to free each
	/// node.
	/// </summary>
	internal static unsafe void ReleaseGroupNodes(std.mw* _Unnamed_this)
	{
		siq((std._Container_base12*)_Unnamed_this);
		std.ou* ptr = *GetGroupNodeNext(*(std.ou**)((nint)_Unnamed_this + 4));
		*GetGroupNodeNext(*(std.ou**)((nint)_Unnamed_this + 4)) = *(std.ou**)((nint)_Unnamed_this + 4);
		*GetGroupNodePrev(*(std.ou**)((nint)_Unnamed_this + 4)) = *(std.ou**)((nint)_Unnamed_this + 4);
		*(int*)((nint)_Unnamed_this + 8) = 0;
		while (ptr != *(std.ou**)((nint)_Unnamed_this + 4))
		{
			std.ou* ptr2 = *GetGroupNodeNext(ptr);
			mqu((std.oi*)_Unnamed_this, ptr);
			ptr = ptr2;
		}
	}

	internal static unsafe std.np* ConstructGroupIterator(std.np* _Unnamed_this)
	{
		// Default construction goes through the const layer.
		ConstructGroupConstIterator((std.nq*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe CqxGroupItem** GetGroupItem(std.np* _Unnamed_this)
	{
		// Returns the address of the item pointer the iterator refers to, as produced by mqz.
		return mqz((std.nq*)_Unnamed_this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreGroupIteratorsDifferent(std.nq* _Left, std.nq* _Right)
	{
		// Negates mra's result, so this is true when mra does not report the two iterators as
		// equal.
		return !mra(_Left, _Right);
	}

	internal static unsafe std.nt* ConstructStringIterator(std.nt* _Unnamed_this)
	{
		ConstructStringConstIterator((std.nu*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe std.ct* GetStringItem(std.nt* _Unnamed_this)
	{
		return mrb((std.nu*)_Unnamed_this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreStringIteratorsDifferent(std.nu* _Left, std.nu* _Right)
	{
		return !mrc(_Left, _Right);
	}

	internal static unsafe uint GetDeviceListSize(std.of* _Unnamed_this)
	{
		// Reads the element count at offset 8 as unsigned; ReleaseDeviceNodes resets this same
		// field to zero.
		return *(uint*)((nint)_Unnamed_this + 8);
	}

	internal static unsafe std.nx* ConstructDeviceConstIterator(std.nx* _Unnamed_this)
	{
		moa((std.nz*)_Unnamed_this);
		return _Unnamed_this;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreDeviceIteratorsDifferent(std.nx* _Left, std.nx* _Right)
	{
		return !mrk(_Left, _Right);
	}

	internal static unsafe uint GetSiteListSize(std.og* _Unnamed_this)
	{
		// Reads the Site list count at offset 8.
		return *(uint*)((nint)_Unnamed_this + 8);
	}

	internal static unsafe std.ob* ConstructSiteIterator(std.ob* _Unnamed_this)
	{
		ConstructSiteConstIterator((std.oc*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe CqxSiteItem** GetSiteItem(std.ob* _Unnamed_this)
	{
		return mrr((std.oc*)_Unnamed_this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreSiteIteratorsDifferent(std.oc* _Left, std.oc* _Right)
	{
		return !mrs(_Left, _Right);
	}

	internal static unsafe void DestroyStringListStorage(std.oh* _Unnamed_this)
	{
		// Storage teardown hands the list to mqp through its op view. The Group, Device and Site
		// versions do the same, each with its own helper.
		mqp((std.op*)_Unnamed_this);
	}

	internal static unsafe void DestroyGroupListStorage(std.oi* _Unnamed_this)
	{
		mqw((std.ov*)_Unnamed_this);
	}

	[SpecialName]
	internal static unsafe std.np* ConstructGroupIterator(std.np* _Unnamed_this, std.np* _Right)
	{
		ConstructGroupConstIterator((std.nq*)_Unnamed_this, (std.nq*)_Right);
		return _Unnamed_this;
	}

	[SpecialName]
	internal static unsafe std.nt* ConstructStringIterator(std.nt* _Unnamed_this, std.nt* _Right)
	{
		ConstructStringConstIterator((std.nu*)_Unnamed_this, (std.nu*)_Right);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyDeviceListStorage(std.oj* _Unnamed_this)
	{
		mrh((std.oz*)_Unnamed_this);
	}

	internal static unsafe void DestroySiteListStorage(std.ok* _Unnamed_this)
	{
		mrp((std.pd*)_Unnamed_this);
	}

	[SpecialName]
	internal static unsafe std.ob* ConstructSiteIterator(std.ob* _Unnamed_this, std.ob* _Right)
	{
		ConstructSiteConstIterator((std.oc*)_Unnamed_this, (std.oc*)_Right);
		return _Unnamed_this;
	}

	[SpecialName]
	internal static unsafe std.nq* ConstructGroupConstIterator(std.nq* _Unnamed_this, std.nq* _Right)
	{
		mqf((std.nr*)_Unnamed_this, (std.nr*)_Right);
		return _Unnamed_this;
	}

	[SpecialName]
	internal static unsafe std.nu* ConstructStringConstIterator(std.nu* _Unnamed_this, std.nu* _Right)
	{
		mqg((std.nv*)_Unnamed_this, (std.nv*)_Right);
		return _Unnamed_this;
	}

	[SpecialName]
	internal static unsafe std.oc* ConstructSiteConstIterator(std.oc* _Unnamed_this, std.oc* _Right)
	{
		mqh((std.od*)_Unnamed_this, (std.od*)_Right);
		return _Unnamed_this;
	}

	[SpecialName]
	internal static unsafe std.ns* ConstructGroupIteratorBase(std.ns* _Unnamed_this, std.ns* _Right)
	{
		lxb((std._Iterator_base12*)_Unnamed_this, (std._Iterator_base12*)_Right);
		return _Unnamed_this;
	}

	[SpecialName]
	internal static unsafe std.nw* ConstructStringIteratorBase(std.nw* _Unnamed_this, std.nw* _Right)
	{
		lxb((std._Iterator_base12*)_Unnamed_this, (std._Iterator_base12*)_Right);
		return _Unnamed_this;
	}

	[SpecialName]
	internal static unsafe std.oe* ConstructSiteIteratorBase(std.oe* _Unnamed_this, std.oe* _Right)
	{
		lxb((std._Iterator_base12*)_Unnamed_this, (std._Iterator_base12*)_Right);
		return _Unnamed_this;
	}

	internal static unsafe std.ol* GetStringListEnd(std.mv* _Unnamed_this, std.ol* _Ret_)
	{
		// The end iterator points at the sentinel head node stored at offset 4, with the list
		// itself passed as the owner.
		MakeStringListIterator(_Ret_, *(std.oo**)((nint)_Unnamed_this + 4), (std.oq*)_Unnamed_this);
		return _Ret_;
	}

	internal static unsafe std.oh* ConstructStringListStorage(std.oh* _Unnamed_this, std.om* _Al)
	{
		mrx((std.op*)_Unnamed_this, _Al);
		return _Unnamed_this;
	}

	internal static unsafe std.om* ConstructStringAllocator(std.om* _Unnamed_this)
	{
		// Writes nothing and returns the pointer as given.
		return _Unnamed_this;
	}

	internal static unsafe std.oo** GetStringNodeNext(std.oo* _Pnode)
	{
		// The next link sits at offset 0 of a node, so the node pointer itself is the address of
		// that link.
		return (std.oo**)_Pnode;
	}

	internal static unsafe std.oo** GetStringNodePrev(std.oo* _Pnode)
	{
		// The previous link is the 4 bytes after the next link, at offset 4.
		return (std.oo**)((nint)_Pnode + 4);
	}

	internal static unsafe std.os* GetGroupListEnd(std.mw* _Unnamed_this, std.os* _Ret_)
	{
		// As in GetStringListEnd, the end position is the sentinel head at offset 4.
		MakeGroupListIterator(_Ret_, *(std.ou**)((nint)_Unnamed_this + 4), (std.ow*)_Unnamed_this);
		return _Ret_;
	}

	internal static unsafe std.oi* ConstructGroupListStorage(std.oi* _Unnamed_this, std.ot* _Al)
	{
		msd((std.ov*)_Unnamed_this, _Al);
		return _Unnamed_this;
	}

	internal static unsafe std.ot* ConstructGroupAllocator(std.ot* _Unnamed_this)
	{
		return _Unnamed_this;
	}

	internal static unsafe std.ou** GetGroupNodeNext(std.ou* _Pnode)
	{
		return (std.ou**)_Pnode;
	}

	internal static unsafe std.ou** GetGroupNodePrev(std.ou* _Pnode)
	{
		return (std.ou**)((nint)_Pnode + 4);
	}

	internal static unsafe std.np* ConstructGroupIterator(std.np* _Unnamed_this, std.ou* _Pnode, std.ow* _Plist)
	{
		ConstructGroupConstIterator((std.nq*)_Unnamed_this, _Pnode, _Plist);
		return _Unnamed_this;
	}

	internal static unsafe std.np* IncrementGroupIterator(std.np* _Unnamed_this)
	{
		// msk advances the iterator through its const view, and the same iterator is returned.
		msk((std.nq*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe std.nq* ConstructGroupConstIterator(std.nq* _Unnamed_this)
	{
		mqf((std.nr*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe std.nt* ConstructStringIterator(std.nt* _Unnamed_this, std.oo* _Pnode, std.oq* _Plist)
	{
		ConstructStringConstIterator((std.nu*)_Unnamed_this, _Pnode, _Plist);
		return _Unnamed_this;
	}

	internal static unsafe std.nt* IncrementStringIterator(std.nt* _Unnamed_this)
	{
		msl((std.nu*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe std.nu* ConstructStringConstIterator(std.nu* _Unnamed_this)
	{
		mqg((std.nv*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe std.ox* GetDeviceListEnd(std.of* _Unnamed_this, std.ox* _Ret_)
	{
		MakeDeviceListIterator(_Ret_, *(std.pb**)((nint)_Unnamed_this + 4), (std.pa*)_Unnamed_this);
		return _Ret_;
	}

	internal static unsafe void ClearDeviceList(std.of* _Unnamed_this)
	{
		// Clearing the Device list is ReleaseDeviceNodes: nodes are detached from the head, the
		// count goes to zero, then each node is freed.
		ReleaseDeviceNodes(_Unnamed_this);
	}

	internal static unsafe std.oj* ConstructDeviceListStorage(std.oj* _Unnamed_this, std.oy* _Al)
	{
		msn((std.oz*)_Unnamed_this, _Al);
		return _Unnamed_this;
	}

	internal static unsafe std.oy* ConstructDeviceAllocator(std.oy* _Unnamed_this)
	{
		return _Unnamed_this;
	}

	internal static unsafe std.pb** GetDeviceNodeNext(std.pb* _Pnode)
	{
		return (std.pb**)_Pnode;
	}

	internal static unsafe CqxDeviceItem** GetDeviceNodeValue(std.pb* _Pnode)
	{
		// The value slot follows the two links at offset 8 and holds a CqxDeviceItem pointer.
		return (CqxDeviceItem**)((nint)_Pnode + 8);
	}

	internal static unsafe std.ny* ConstructDeviceIterator(std.ny* _Unnamed_this, std.pb* _Pnode, std.pa* _Plist)
	{
		ConstructDeviceConstIterator((std.nx*)_Unnamed_this, _Pnode, _Plist);
		return _Unnamed_this;
	}

	internal static unsafe void ClearSiteList(std.og* _Unnamed_this)
	{
		ReleaseSiteNodes(_Unnamed_this);
	}

	internal static unsafe std.ok* ConstructSiteListStorage(std.ok* _Unnamed_this, std.pc* _Al)
	{
		msr((std.pd*)_Unnamed_this, _Al);
		return _Unnamed_this;
	}

	internal static unsafe std.pc* ConstructSiteAllocator(std.pc* _Unnamed_this)
	{
		return _Unnamed_this;
	}

	internal static unsafe std.pf** GetSiteNodeNext(std.pf* _Pnode)
	{
		return (std.pf**)_Pnode;
	}

	internal static unsafe std.ob* ConstructSiteIterator(std.ob* _Unnamed_this, std.pf* _Pnode, std.pe* _Plist)
	{
		ConstructSiteConstIterator((std.oc*)_Unnamed_this, _Pnode, _Plist);
		return _Unnamed_this;
	}

	internal static unsafe std.ob* IncrementSiteIterator(std.ob* _Unnamed_this)
	{
		msv((std.oc*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe std.oc* ConstructSiteConstIterator(std.oc* _Unnamed_this)
	{
		mqh((std.od*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe void DestroyStringListValue(std.oq* _Unnamed_this)
	{
		// Each of the four list value destructors passes the list to sip as a
		// std._Container_base12.
		sip((std._Container_base12*)_Unnamed_this);
	}

	internal static unsafe void DestroyGroupListValue(std.ow* _Unnamed_this)
	{
		sip((std._Container_base12*)_Unnamed_this);
	}

	internal static unsafe void DestroyDeviceListValue(std.pa* _Unnamed_this)
	{
		sip((std._Container_base12*)_Unnamed_this);
	}

	internal static unsafe std.oa* ConstructDeviceIteratorBase(std.oa* _Unnamed_this)
	{
		lxb((std._Iterator_base12*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe void DestroySiteListValue(std.pe* _Unnamed_this)
	{
		sip((std._Container_base12*)_Unnamed_this);
	}

	internal static unsafe std.pg* GetStringNodeAllocator(std.op* _Unnamed_this, std.pg* _Ret_)
	{
		// The node allocator is built fresh in _Ret_, and nothing is read from the storage object
		// passed in.
		ConstructStringNodeAllocator(_Ret_);
		return _Ret_;
	}

	internal static unsafe void DeallocateStringNode(std.pg* _Unnamed_this, std.oo* _Ptr, uint _Count)
	{
		// _Count is passed down, but DeleteStringNode frees the single block with delete whatever
		// its value.
		DeleteStringNode((std.pk*)_Unnamed_this, _Ptr, _Count);
	}

	internal static unsafe std.ct* GetStringNodeValue(std.oo* _Pnode)
	{
		// String nodes hold the value itself at offset 8, where Group, Device and Site nodes hold
		// an item pointer.
		return (std.ct*)((nint)_Pnode + 8);
	}

	internal static unsafe std.pi* GetGroupNodeAllocator(std.ov* _Unnamed_this, std.pi* _Ret_)
	{
		ConstructGroupNodeAllocator(_Ret_);
		return _Ret_;
	}

	internal static unsafe void DeallocateGroupNode(std.pi* _Unnamed_this, std.ou* _Ptr, uint _Count)
	{
		DeleteGroupNode((std.pl*)_Unnamed_this, _Ptr, _Count);
	}

	internal static unsafe CqxGroupItem** GetGroupNodeValue(std.ou* _Pnode)
	{
		return (CqxGroupItem**)((nint)_Pnode + 8);
	}

	internal static unsafe std.nq* ConstructGroupConstIterator(std.nq* _Unnamed_this, std.ou* _Pnode, std.ow* _Plist)
	{
		mqf((std.nr*)_Unnamed_this, _Pnode, _Plist);
		return _Unnamed_this;
	}

	internal static unsafe std.nu* ConstructStringConstIterator(std.nu* _Unnamed_this, std.oo* _Pnode, std.oq* _Plist)
	{
		mqg((std.nv*)_Unnamed_this, _Pnode, _Plist);
		return _Unnamed_this;
	}

	/// <summary>
	/// Same detach-then-free order as the other release routines; the next link is saved before mtj
	/// frees each node.
	/// </summary>
	internal static unsafe void ReleaseDeviceNodes(std.of* _Unnamed_this)
	{
		siq((std._Container_base12*)_Unnamed_this);
		std.pb* ptr = *GetDeviceNodeNext(*(std.pb**)((nint)_Unnamed_this + 4));
		*GetDeviceNodeNext(*(std.pb**)((nint)_Unnamed_this + 4)) = *(std.pb**)((nint)_Unnamed_this + 4);
		*GetDeviceNodePrev(*(std.pb**)((nint)_Unnamed_this + 4)) = *(std.pb**)((nint)_Unnamed_this + 4);
		*(int*)((nint)_Unnamed_this + 8) = 0;
		while (ptr != *(std.pb**)((nint)_Unnamed_this + 4))
		{
			std.pb* ptr2 = *GetDeviceNodeNext(ptr);
			mtj((std.oj*)_Unnamed_this, ptr);
			ptr = ptr2;
		}
	}

	internal static unsafe std.nx* ConstructDeviceConstIterator(std.nx* _Unnamed_this, std.pb* _Pnode, std.pa* _Plist)
	{
		moa((std.nz*)_Unnamed_this, _Pnode, _Plist);
		return _Unnamed_this;
	}

	internal static unsafe void ReleaseSiteNodes(std.og* _Unnamed_this)
	{
		siq((std._Container_base12*)_Unnamed_this);
		std.pf* ptr = *GetSiteNodeNext(*(std.pf**)((nint)_Unnamed_this + 4));
		*GetSiteNodeNext(*(std.pf**)((nint)_Unnamed_this + 4)) = *(std.pf**)((nint)_Unnamed_this + 4);
		*GetSiteNodePrev(*(std.pf**)((nint)_Unnamed_this + 4)) = *(std.pf**)((nint)_Unnamed_this + 4);
		*(int*)((nint)_Unnamed_this + 8) = 0;
		while (ptr != *(std.pf**)((nint)_Unnamed_this + 4))
		{
			std.pf* ptr2 = *GetSiteNodeNext(ptr);
			mtq((std.ok*)_Unnamed_this, ptr);
			ptr = ptr2;
		}
	}

	internal static unsafe CqxSiteItem** GetSiteNodeValue(std.pf* _Pnode)
	{
		// Site nodes hold a CqxSiteItem pointer at offset 8, after the two links.
		return (CqxSiteItem**)((nint)_Pnode + 8);
	}

	internal static unsafe std.oc* ConstructSiteConstIterator(std.oc* _Unnamed_this, std.pf* _Pnode, std.pe* _Plist)
	{
		mqh((std.od*)_Unnamed_this, _Pnode, _Plist);
		return _Unnamed_this;
	}

	internal static unsafe std.ol* MakeStringListIterator(std.ol* result, std.oo* _Pnode, std.oq* _Plist)
	{
		InitStringListIterator((std.nb*)result, _Pnode, _Plist);
		return result;
	}

	internal static unsafe std.os* MakeGroupListIterator(std.os* result, std.ou* _Pnode, std.ow* _Plist)
	{
		InitGroupListIterator((std.nc*)result, _Pnode, _Plist);
		return result;
	}

	internal static unsafe std.ox* MakeDeviceListIterator(std.ox* result, std.pb* _Pnode, std.pa* _Plist)
	{
		InitDeviceListIterator((std.nd*)result, _Pnode, _Plist);
		return result;
	}

	internal static unsafe std.ns* ConstructGroupIteratorBase(std.ns* _Unnamed_this)
	{
		lxb((std._Iterator_base12*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe std.nw* ConstructStringIteratorBase(std.nw* _Unnamed_this)
	{
		lxb((std._Iterator_base12*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe std.oe* ConstructSiteIteratorBase(std.oe* _Unnamed_this)
	{
		lxb((std._Iterator_base12*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe std.oo* BuyStringHeadNode(std.op* _Unnamed_this)
	{
		// Obtains the sentinel head node from muc with both extra arguments zero.
		return muc(_Unnamed_this, 0u, 0);
	}

	internal static unsafe std.pg* ConstructStringNodeAllocator(std.pg* _Unnamed_this)
	{
		ConstructStringNodeAllocatorBase((std.pk*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe void DeleteStringNode(std.pk* _Unnamed_this, std.oo* _Ptr, uint _Param_1)
	{
		// Frees one node with delete; the count argument plays no part.
		delete(_Ptr);
	}

	internal static unsafe std.ou* BuyGroupHeadNode(std.ov* _Unnamed_this)
	{
		return mue(_Unnamed_this, 0u, 0);
	}

	internal static unsafe std.pi* ConstructGroupNodeAllocator(std.pi* _Unnamed_this)
	{
		ConstructGroupNodeAllocatorBase((std.pl*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe void DeleteGroupNode(std.pl* _Unnamed_this, std.ou* _Ptr, uint _Param_1)
	{
		delete(_Ptr);
	}

	internal static unsafe std.pb* BuyDeviceHeadNode(std.oz* _Unnamed_this)
	{
		return mug(_Unnamed_this, 0u, 0);
	}

	internal static unsafe std.pm* GetDeviceNodeAllocator(std.oz* _Unnamed_this, std.pm* _Ret_)
	{
		// As with the String and Group lists, the Device node allocator is built in _Ret_ without
		// reading the storage.
		ConstructDeviceNodeAllocator(_Ret_);
		return _Ret_;
	}

	internal static unsafe void DeallocateDeviceNode(std.pm* _Unnamed_this, std.pb* _Ptr, uint _Count)
	{
		DeleteDeviceNode((std.pr*)_Unnamed_this, _Ptr, _Count);
	}

	internal static unsafe std.pb** GetDeviceNodePrev(std.pb* _Pnode)
	{
		// The previous link is at offset 4, matching the String and Group node layouts.
		return (std.pb**)((nint)_Pnode + 4);
	}

	internal static unsafe std.pf* BuySiteHeadNode(std.pd* _Unnamed_this)
	{
		return muj(_Unnamed_this, 0u, 0);
	}

	internal static unsafe std.po* GetSiteNodeAllocator(std.pd* _Unnamed_this, std.po* _Ret_)
	{
		ConstructSiteNodeAllocator(_Ret_);
		return _Ret_;
	}

	internal static unsafe void DeallocateSiteNode(std.po* _Unnamed_this, std.pf* _Ptr, uint _Count)
	{
		DeleteSiteNode((std.ps*)_Unnamed_this, _Ptr, _Count);
	}

	internal static unsafe std.pf** GetSiteNodePrev(std.pf* _Pnode)
	{
		return (std.pf**)((nint)_Pnode + 4);
	}

	/// <summary>
	/// Stores the node pointer as a 32-bit int at offset 0 of the iterator. AdoptIterator then
	/// receives the list but keeps nothing of it.
	/// </summary>
	internal static unsafe std.nb* InitStringListIterator(std.nb* result, std.oo* _Pnode, std.oq* _Plist)
	{
		*(int*)result = (int)_Pnode;
		AdoptIterator((std._Iterator_base0*)result, (void*)_Plist);
		return result;
	}

	internal static unsafe std.nc* InitGroupListIterator(std.nc* result, std.ou* _Pnode, std.ow* _Plist)
	{
		*(int*)result = (int)_Pnode;
		AdoptIterator((std._Iterator_base0*)result, (void*)_Plist);
		return result;
	}

	internal static unsafe std.nd* InitDeviceListIterator(std.nd* result, std.pb* _Pnode, std.pa* _Plist)
	{
		*(int*)result = (int)_Pnode;
		AdoptIterator((std._Iterator_base0*)result, (void*)_Plist);
		return result;
	}

	internal static unsafe std.pq* ConstructProxyAllocator(std.pq* _Unnamed_this)
	{
		// Builds the proxy allocator by passing it to lzt through its ez view.
		lzt((std.ez*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe void DeallocateProxy(std.pq* _Unnamed_this, std._Container_proxy* _Ptr, uint _Count)
	{
		// Hands the proxy and count to lzu.
		lzu((std.ez*)_Unnamed_this, _Ptr, _Count);
	}

	internal static unsafe std.pk* ConstructStringNodeAllocatorBase(std.pk* _Unnamed_this)
	{
		return _Unnamed_this;
	}

	internal static unsafe std.pl* ConstructGroupNodeAllocatorBase(std.pl* _Unnamed_this)
	{
		return _Unnamed_this;
	}

	internal static unsafe std.pm* ConstructDeviceNodeAllocator(std.pm* _Unnamed_this)
	{
		ConstructDeviceNodeAllocatorBase((std.pr*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe void DeleteDeviceNode(std.pr* _Unnamed_this, std.pb* _Ptr, uint _Param_1)
	{
		delete(_Ptr);
	}

	internal static unsafe std.po* ConstructSiteNodeAllocator(std.po* _Unnamed_this)
	{
		ConstructSiteNodeAllocatorBase((std.ps*)_Unnamed_this);
		return _Unnamed_this;
	}

	internal static unsafe void DeleteSiteNode(std.ps* _Unnamed_this, std.pf* _Ptr, uint _Param_1)
	{
		delete(_Ptr);
	}

	internal static unsafe std._Container_proxy* AllocateProxy(std.pq* _Unnamed_this, uint _Count)
	{
		// Proxy allocation is done by lzv with the requested count.
		return lzv((std.ez*)_Unnamed_this, _Count);
	}

	internal static unsafe std.oo* AllocateStringNodes(std.pg* _Unnamed_this, uint _Count)
	{
		// Node allocation goes through the Core helper, which calls mwc with the count and a zero
		// second argument; the Group, Device and Site versions use mwd, mwe and mwf.
		return AllocateStringNodesCore((std.pk*)_Unnamed_this, _Count);
	}

	internal static unsafe std.ou* AllocateGroupNodes(std.pi* _Unnamed_this, uint _Count)
	{
		return AllocateGroupNodesCore((std.pl*)_Unnamed_this, _Count);
	}

	internal static unsafe std.pb* AllocateDeviceNodes(std.pm* _Unnamed_this, uint _Count)
	{
		return AllocateDeviceNodesCore((std.pr*)_Unnamed_this, _Count);
	}

	internal static unsafe std.pr* ConstructDeviceNodeAllocatorBase(std.pr* _Unnamed_this)
	{
		return _Unnamed_this;
	}

	internal static unsafe std.pf* AllocateSiteNodes(std.po* _Unnamed_this, uint _Count)
	{
		return AllocateSiteNodesCore((std.ps*)_Unnamed_this, _Count);
	}

	internal static unsafe std.ps* ConstructSiteNodeAllocatorBase(std.ps* _Unnamed_this)
	{
		return _Unnamed_this;
	}

	internal static unsafe std.oo* AllocateStringNodesCore(std.pk* _Unnamed_this, uint _Count)
	{
		return mwc(_Count, 0);
	}

	internal static unsafe std.ou* AllocateGroupNodesCore(std.pl* _Unnamed_this, uint _Count)
	{
		return mwd(_Count, 0);
	}

	internal static unsafe std.pb* AllocateDeviceNodesCore(std.pr* _Unnamed_this, uint _Count)
	{
		return mwe(_Count, 0);
	}

	internal static unsafe std.pf* AllocateSiteNodesCore(std.ps* _Unnamed_this, uint _Count)
	{
		return mwf(_Count, 0);
	}

	/// <summary>
	/// Identity pass-through over a node pointer slot.
	/// </summary>
	internal static unsafe std.oo** ForwardStringNodePtr(std.oo** _Val)
	{
		std.oo** result = _Val;
		return result;
	}

	internal static unsafe void ConstructStringNodePointer(std.pg* _Unnamed_this, std.oo** _Ptr)
	{
		// Construction of the pointer slot is left to mxp.
		mxp((std.pk*)_Unnamed_this, _Ptr);
	}

	internal static unsafe std.ct* ForwardString(std.ct* _Val)
	{
		std.ct* result = _Val;
		return result;
	}

	internal static unsafe void ConstructStringNodeValue(std.pg* _Unnamed_this, std.ct* _Ptr)
	{
		// Constructs the value at _Ptr by way of mxq.
		mxq((std.pk*)_Unnamed_this, _Ptr);
	}

	internal static unsafe std.ou** ForwardGroupNodePtr(std.ou** _Val)
	{
		std.ou** result = _Val;
		return result;
	}

	internal static unsafe void ConstructGroupNodePointer(std.pi* _Unnamed_this, std.ou** _Ptr)
	{
		// Group counterpart of ConstructStringNodePointer, delegating to mxr.
		mxr((std.pl*)_Unnamed_this, _Ptr);
	}
}
