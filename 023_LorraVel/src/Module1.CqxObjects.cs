/*
 * Implements a red-black tree of 20-byte device addresses kept in 36-byte nodes, plus accessors
 * and initialisers for the Cqx database, monitor, rectangle and playback objects. A tree object
 * keeps a head sentinel pointer at offset 4 and an element count at offset 8. The head's parent
 * link serves as the root and its left and right links as the smallest and largest nodes, so
 * clearing, rotating and iterator stepping all go through the link accessors ptf, ptg and pth.
 * Each Cqx object holds a pointer to an ActivateParams block (offset 1088 for the database, 1080
 * for the monitor, 1196 for playback), and the setters and getters work at fixed offsets inside
 * that block. Pointers are read as 32-bit ints, so the layout assumes a 32-bit process.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using std;
using VNSettings;

internal static unsafe partial class Module1
{
	/// <summary>
	/// Empties the tree: hands the head and then the old root to ptw and pts, and only afterwards
	/// points root, leftmost and rightmost back at the head and zeroes the count at offset 8. The
	/// root is read before it is reset, so pts still receives the old subtree; without the reset,
	/// the head links and the size would keep describing nodes that are no longer in the tree.
	/// </summary>
	internal static void psw(std.yu* e)
	{
		ptw(e, e, 0);
		pts(e, *psy(e));
		*psy(e) = *(std.zd**)((nint)e + 4);
		*psx(e) = *(std.zd**)((nint)e + 4);
		*ptu(e) = *(std.zd**)((nint)e + 4);
		*(int*)((nint)e + 8) = 0;
	}

	/// <summary>
	/// Head's left link (offset 0 of the head node), the slot for the smallest node; psw sets it to
	/// the head itself when the tree is empty.
	/// </summary>
	internal static std.zd** psx(std.yu* e)
	{
		var result = ptf(*(std.zd**)((nint)e + 4));
		return result;
	}

	/// <summary>
	/// Head's parent link at offset 4, used as the root slot; psw and both rotations write through
	/// it.
	/// </summary>
	internal static std.zd** psy(std.yu* e)
	{
		var result = ptg(*(std.zd**)((nint)e + 4));
		return result;
	}

	/// <summary>
	/// Address of the value stored in a node, at node + 16; ptx and pug pass the pointer through
	/// unchanged.
	/// </summary>
	internal static s_QS_DeviceAddress* psz(std.yu* e, std.zd* _Pnode)
	{
		var result = ptx(e, puc(_Pnode));
		return result;
	}

	internal static std.yx* ptb(std.yx* e, std.yz* _Al)
	{
		pty((std.za*)e, _Al);
		return e;
	}

	/// <summary>
	/// ptz only forwards to puj, which returns its argument, so m comes back unchanged.
	/// </summary>
	internal static std.zf* ptc(std.za* e, std.zf* m)
	{
		ptz(m);
		var result = m;
		return result;
	}

	/// <summary>
	/// Releases a node through pua, which calls delete and does not use _Count.
	/// </summary>
	internal static void ptd(std.zf* e, std.zd* _Ptr, uint _Count)
	{
		pua((std.zi*)e, _Ptr, _Count);
	}

	/// <summary>
	/// Nil flag byte at offset 13; nonzero marks the head sentinel, and every descent and climb
	/// loop below stops on it.
	/// </summary>
	internal static sbyte* pte(std.zd* _Pnode)
	{
		var result = (sbyte*)((nint)_Pnode + 13);
		return result;
	}

	/// <summary>
	/// Left link at offset 0; ptg gives the parent at 4 and pth the right link at 8.
	/// </summary>
	internal static std.zd** ptf(std.zd* _Pnode)
	{
		var result =
			(std.zd**)_Pnode;
		return result;
	}

	internal static std.zd** ptg(std.zd* _Pnode)
	{
		var result = (std.zd**)((nint)_Pnode + 4);
		return result;
	}

	internal static std.zd** pth(std.zd* _Pnode)
	{
		var result = (std.zd**)((nint)_Pnode + 8);
		return result;
	}

	internal static std.yp* prc(std.yp* e,
		std.zd* _Pnode,
		std.zc* _Plist)
	{
		prf((std.yr*)e, _Pnode, _Plist);
		return e;
	}

	/// <summary>
	/// True exactly when ptk returns false for the two iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ptl(std.yp* e,
		std.yp* _Right)
	{
		int result;
		if (!ptk(e, _Right))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}

		var result2 = result != 0;
		return result2;
	}

	internal static std.la* pto(std.le* e)
	{
		var result = mvr(e, 0, 0);
		return result;
	}

	internal static std.ys* ptq(std.ys* e)
	{
		mkf((std._Iterator_base12*)e);
		return e;
	}

	/// <summary>
	/// Left rotation around _Wherenode W. With W's right child P and P's left child C, P takes W's
	/// place under W's old parent, W becomes P's left child and C becomes W's right child. In-order
	/// order W, C, P is unchanged.
	/// </summary>
	internal static void ptt(std.yu* e, std.zd* _Wherenode)
	{
		var _Pnode = *pth(_Wherenode);
		*pth(_Wherenode) = *ptf(_Pnode);
		// C's parent is written only when C is a real node; the shared head sentinel's parent is
		// the root and must not be overwritten.
		if (*pte(*ptf(_Pnode)) == 0)
		{
			*ptg(*ptf(_Pnode)) = _Wherenode;
		}

		*ptg(_Pnode) = *ptg(_Wherenode);
		// P is re-attached where W hung: as the new root if W was the root, otherwise as the
		// same-side child of W's parent.
		if (_Wherenode == *psy(e))
		{
			*psy(e) = _Pnode;
		}
		else if (_Wherenode == *ptf(*ptg(_Wherenode)))
		{
			*ptf(*ptg(_Wherenode)) = _Pnode;
		}
		else
		{
			*pth(*ptg(_Wherenode)) = _Pnode;
		}

		*ptf(_Pnode) = _Wherenode;
		*ptg(_Wherenode) = _Pnode;
	}

	/// <summary>
	/// Head's right link at offset 8, the slot for the largest node.
	/// </summary>
	internal static std.zd** ptu(std.yu* e)
	{
		var result = pth(*(std.zd**)((nint)e + 4));
		return result;
	}

	/// <summary>
	/// Mirror of ptt: right rotation, where P is W's left child and P's right child moves over to
	/// become W's left child.
	/// </summary>
	internal static void ptv(std.yu* e, std.zd* _Wherenode)
	{
		var _Pnode = *ptf(_Wherenode);
		*ptf(_Wherenode) = *pth(_Pnode);
		// Same guard as in ptt: the head sentinel's parent link is left alone.
		if (*pte(*pth(_Pnode)) == 0)
		{
			*ptg(*pth(_Pnode)) = _Wherenode;
		}

		*ptg(_Pnode) = *ptg(_Wherenode);
		if (_Wherenode == *psy(e))
		{
			*psy(e) = _Pnode;
		}
		else if (_Wherenode == *pth(*ptg(_Wherenode)))
		{
			*pth(*ptg(_Wherenode)) = _Pnode;
		}
		else
		{
			*ptf(*ptg(_Wherenode)) = _Pnode;
		}

		*pth(_Pnode) = _Wherenode;
		*ptg(_Wherenode) = _Pnode;
	}

	internal static s_QS_DeviceAddress* ptx(std.yu* e, s_QS_DeviceAddress* _Val)
	{
		var result = pug(_Val);
		return result;
	}

	internal static std.zf* ptz(std.zf* e)
	{
		puj((std.zi*)e);
		return e;
	}

	internal static void pua(std.zi* e, std.zd* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Color byte at offset 12, just before the nil flag.
	/// </summary>
	internal static sbyte* pub(std.zd* _Pnode)
	{
		var result = (sbyte*)((nint)_Pnode + 12);
		return result;
	}

	/// <summary>
	/// The value starts at offset 16, so a 36-byte node from pvq leaves exactly 20 bytes for the
	/// device address.
	/// </summary>
	internal static s_QS_DeviceAddress* puc(std.zd* _Pnode)
	{
		var result = (s_QS_DeviceAddress*)((nint)_Pnode + 16);
		return result;
	}

	/// <summary>
	/// Largest node of a subtree: follows right links until the right child is the nil head. The
	/// caller must pass a real node.
	/// </summary>
	internal static std.zd* pud(std.zd* _Pnode)
	{
		while (*pte(*pth(_Pnode)) == 0)
		{
			_Pnode = *pth(_Pnode);
		}

		var result = _Pnode;
		return result;
	}

	/// <summary>
	/// Smallest node of a subtree: follows left links until the left child is the nil head.
	/// </summary>
	internal static std.zd* pue(std.zd* _Pnode)
	{
		while (*pte(*ptf(_Pnode)) == 0)
		{
			_Pnode = *ptf(_Pnode);
		}

		var result = _Pnode;
		return result;
	}

	/// <summary>
	/// Current node of an iterator, stored at offset 8.
	/// </summary>
	internal static std.zd* puf(std.yr* e)
	{
		var result = *(std.zd**)((uint)e + 8u);
		return result;
	}

	internal static std.yt* prg(std.yt* e)
	{
		mkf((std._Iterator_base12*)e);
		return e;
	}

	internal static s_QS_DeviceAddress* pug(s_QS_DeviceAddress* _Val)
	{
		var result = _Val;
		return result;
	}

	internal static std.zi* puj(std.zi* e)
	{
		return e;
	}

	/// <summary>
	/// Moves the iterator's node at offset 8 to its in-order successor. When the iterator already
	/// sits on the head (nil flag set), it stays put.
	/// </summary>
	internal static std.yr* pul(std.yr* e)
	{
		std.zd* ptr;
		if (*(sbyte*)((uint)(*(int*)((uint)e + 8u)) + 13u) == 0)
		{
			// When a right subtree exists, the successor is its leftmost node, found by pue.
			if (*pte(*pth(*(std.zd**)((nint)e + 8))) == 0)
			{
				*(std.zd**)((uint)e + 8u) = pue(*pth(*(std.zd**)((nint)e + 8)));
			}
			else
			{
				// Otherwise the loop climbs while the current node is its parent's right child;
				// the first parent reached from a left child is the successor. From the largest
				// node, the climb passes the root and ends on the head, which serves as end.
				while (true)
				{
					ptr = *(std.zd**)((nint)(*(int*)((uint)e + 8u)) + 4);
					if (*pte(ptr) != 0 || *(std.zd**)((nint)e + 8) != *pth(ptr))
					{
						break;
					}

					*(std.zd**)((uint)e + 8u) = ptr;
				}

				*(std.zd**)((uint)e + 8u) = ptr;
			}
		}

		var result = e;
		return result;
	}

	/// <summary>
	/// Node allocation goes through pun to pvq with a null hint.
	/// </summary>
	internal static std.zd* pum(std.zf* e, uint _Count)
	{
		var result = pun((std.zi*)e, _Count);
		return result;
	}

	internal static std.zd* pun(std.zi* e, uint _Count)
	{
		var result = pvq(_Count, null);
		return result;
	}

	internal static s_QS_DeviceAddress* put(uint Count, sbyte* Desc)
	{
		uint val = 4u + Count * 20u;
		var pointer = (sbyte*)QSSYS_RawAllocBasic(val, Desc);
		var ptr = (sbyte*)((nint)pointer + 4);
		uint num = 0;
		while (num < Count)
		{
			@new(20u, (void*)((nint)ptr + (int)(num * 20u)));
			num++;
		}

		*(int*)pointer = (int)Count;
		// The returned pointer is just past the header, so the count sits in the four bytes before
		// it.
		var result = (s_QS_DeviceAddress*)(ptr);
		return result;
	}

	/// <summary>
	/// Same layout as put with 12-byte site addresses; Count 2 requests 4 + 24 = 28 bytes.
	/// </summary>
	internal static s_QS_SiteAddress* puv(uint Count, sbyte* Desc)
	{
		uint val = 4u + Count * 12u;
		var pointer = (sbyte*)QSSYS_RawAllocBasic(val, Desc);
		var ptr = (sbyte*)((nint)pointer + 4);
		uint num = 0;
		while (num < Count)
		{
			@new(12u, (void*)((nint)ptr + (int)(num * 12u)));
			num++;
		}

		*(int*)pointer = (int)Count;
		var result = (s_QS_SiteAddress*)(ptr);
		return result;
	}

	/// <summary>
	/// Counted array of 4-byte pointer slots; Count 5 requests 4 + 20 = 24 bytes.
	/// </summary>
	internal static s_QS_DBInformation** puw(uint Count, sbyte* Desc)
	{
		uint val = 4u + Count * 4u;
		var pointer = (sbyte*)QSSYS_RawAllocBasic(val, Desc);
		var ptr = (sbyte*)((nint)pointer + 4);
		uint num = 0;
		while (num < Count)
		{
			@new(4u, (void*)((nint)ptr + (int)(num * 4u)));
			num++;
		}

		*(int*)pointer = (int)Count;
		var result = (s_QS_DBInformation**)(ptr);
		return result;
	}

	/// <summary>
	/// Same 4-byte pointer-slot layout as puw, typed for rectangle pointers.
	/// </summary>
	internal static LorraVel.VirtualMatrix.CqsRect** pux(uint Count, sbyte* Desc)
	{
		uint val = 4u + Count * 4u;
		var pointer = (sbyte*)QSSYS_RawAllocBasic(val, Desc);
		var ptr = (sbyte*)((nint)pointer + 4);
		uint num = 0;
		while (num < Count)
		{
			@new(4u, (void*)((nint)ptr + (int)(num * 4u)));
			num++;
		}

		*(int*)pointer = (int)Count;
		var result = (LorraVel.VirtualMatrix.CqsRect**)(ptr);
		return result;
	}

	internal static void pve(std.oq* e, std.oi** _Ptr)
	{
		pwf((std.ot*)e, _Ptr);
	}

	internal static std.ld* pvh(std.ld* e, std.zf* _Right)
	{
		pwh((std.gb*)e, (std.zi*)_Right);
		return e;
	}

	internal static std.zd** pvi(std.zd** _Val)
	{
		var result = _Val;
		return result;
	}

	internal static void pvj(std.zf* e, std.zd** _Ptr)
	{
		pwi((std.zi*)e, _Ptr);
	}

	internal static void pvk(std.lf* e, std.la** _Ptr)
	{
		pwj((std.lj*)e, _Ptr);
	}

	internal static void pvl(std.oq* e, LorraVel.VirtualMatrix.MacroCommandForRestart* _Ptr)
	{
		pwk((std.ot*)e, _Ptr);
	}

	internal static s_QS_DeviceAddress* pvm(s_QS_DeviceAddress* _Val)
	{
		var result = _Val;
		return result;
	}

	internal static void pvn(std.zf* e, s_QS_DeviceAddress* _Ptr)
	{
		pwl((std.zi*)e, _Ptr);
	}

	internal static void pvo(std.lf* e, s_QS_MonitorTextSettings* _Ptr)
	{
		pwm((std.lj*)e, _Ptr);
	}

	internal static void pvp(std.zf* e, std.zd** _Ptr,
		std.zd** _V0)
	{
		pwo((std.zi*)e, _Ptr, pwn(_V0));
	}

	internal static std.zd* pvq(uint _Count, std.zd* _Hint)
	{
		void* result = null;
		if (_Count != 0)
		{
			if (119304647u < _Count || (result = @new(_Count * 36u)) == null)
			{
				tiz();
			}
		}

		var result2 = (std.zd*)result;
		return result2;
	}

	internal static void pvu(std.yu* e, std._Nil nil)
	{
	}

	/// <summary>
	/// Moves the iterator's node at offset 8 to its in-order predecessor. From the head it takes
	/// the head's right link, the largest node, so stepping back from end yields the last element.
	/// When a left subtree exists, the predecessor is that subtree's largest node, found by pud.
	/// </summary>
	internal static std.yr* pvw(std.yr* e)
	{
		std.zd* ptr;
		if (*(sbyte*)((nint)(*(int*)((nint)e + 8)) + 13) != 0)
		{
			*(std.zd**)((nint)e + 8) = *pth(*(std.zd**)((nint)e + 8));
		}
		else if (*pte(*ptf(*(std.zd**)((nint)e + 8))) == 0)
		{
			*(std.zd**)((nint)e + 8) = pud(*ptf(*(std.zd**)((nint)e + 8)));
		}
		else
		{
			// Without a left subtree, the loop climbs while the current node is its parent's left
			// child; the parent it stops at holds the predecessor. From the smallest node, the
			// climb passes the root and lands on the head.
			while (true)
			{
				ptr = *(std.zd**)((nint)(*(int*)((nint)e + 8)) + 4);
				if (*pte(ptr) != 0 || *(std.zd**)((nint)e + 8) != *ptf(ptr))
				{
					break;
				}

				*(std.zd**)((nint)e + 8) = ptr;
			}

			// The climb moves only onto non-nil parents, so the current node is still a real node
			// here and steps onto the parent the loop stopped at.
			if (*pte(*(std.zd**)((nint)e + 8)) == 0)
			{
				*(std.zd**)((nint)e + 8) = ptr;
			}
		}

		var result = e;
		return result;
	}

	internal static std.yp* pvz(std.yp* _Arg)
	{
		var result = _Arg;
		return result;
	}

	internal static s_QS_DeviceAddress* pwc(s_QS_DeviceAddress* _Arg)
	{
		var result = _Arg;
		return result;
	}

	internal static void pwf(std.ot* _Al, std.oi** _Ptr)
	{
		pwu(_Al, _Ptr);
	}

	internal static std.yp* pwg(std.yp* _Arg)
	{
		var result = _Arg;
		return result;
	}

	internal static std.gb* pwh(std.gb* e, std.zi* _Al)
	{
		return e;
	}

	internal static void pwi(std.zi* _Al, std.zd** _Ptr)
	{
		pwv(_Al, _Ptr);
	}

	internal static void pwj(std.lj* _Al, std.la** _Ptr)
	{
		pww(_Al, _Ptr);
	}

	internal static void pwk(std.ot* _Al, LorraVel.VirtualMatrix.MacroCommandForRestart* _Ptr)
	{
		pwx(_Al, _Ptr);
	}

	internal static void pwl(std.zi* _Al, s_QS_DeviceAddress* _Ptr)
	{
		pwy(_Al, _Ptr);
	}

	internal static void pwm(std.lj* _Al, s_QS_MonitorTextSettings* _Ptr)
	{
		pwz(_Al, _Ptr);
	}

	internal static std.zd** pwn(std.zd** _Arg)
	{
		var result = _Arg;
		return result;
	}

	internal static void pwo(std.zi* _Al, std.zd** _Ptr,
		std.zd** _V0)
	{
		pxa(_Al, _Ptr, pwn(_V0));
	}

	internal static uint pwq(std.zf* e)
	{
		var result = pwr((std.zi*)e);
		return result;
	}

	internal static uint pwr(std.zi* _Al)
	{
		var result = pws(_Al);
		return result;
	}

	/// <summary>
	/// Reports the same 119304647 limit that pvq enforces, so the maximum size matches what
	/// allocation accepts.
	/// </summary>
	internal static uint pws(std.zi* e)
	{
		var result = 119304647u;
		return result;
	}

	/// <summary>
	/// Forwards _Val to pxb, treating the tree as std.yx.
	/// </summary>
	internal static std.zd* pwt(std.yu* e, std._Nil nil,
		s_QS_DeviceAddress* _Val)
	{
		var result = pxb((std.yx*)e, pwc(_Val));
		return result;
	}

	internal static void pwu(std.ot* e, std.oi** _Ptr)
	{
	}

	internal static void pwv(std.zi* e, std.zd** _Ptr)
	{
	}

	internal static void pww(std.lj* e, std.la** _Ptr)
	{
	}

	internal static void pwx(std.ot* e, LorraVel.VirtualMatrix.MacroCommandForRestart* _Ptr)
	{
	}

	internal static void pwy(std.zi* e, s_QS_DeviceAddress* _Ptr)
	{
	}

	internal static void pwz(std.lj* e, s_QS_MonitorTextSettings* _Ptr)
	{
	}

	internal static void pxe(std.zf* e, s_QS_DeviceAddress* _Ptr, s_QS_DeviceAddress* _V0)
	{
		pxf((std.zi*)e, _Ptr, pwc(_V0));
	}

	internal static void pxf(std.zi* _Al, s_QS_DeviceAddress* _Ptr, s_QS_DeviceAddress* _V0)
	{
		pxg(_Al, _Ptr, pwc(_V0));
	}

	/// <summary>
	/// Recorder pointer stored at offset 12 of a CqSite.
	/// </summary>
	internal static CqRecorder* pzn(CqSite* e)
	{
		var result = *(CqRecorder**)((uint)e + 12u);
		return result;
	}

	/// <summary>
	/// Status held as an int at offset 16 and returned as the enum.
	/// </summary>
	internal static CqDatabase.Status pzq(CqDatabase* e)
	{
		var result = (CqDatabase.Status)(*(int*)((uint)e + 16u));
		return result;
	}

	/// <summary>
	/// Accepts the result and returns without changing any state.
	/// </summary>
	internal static void pzr(CqxDatabase* e, e_CQ_RESULT result)
	{
	}

	internal static void pzs(CqxDatabase* e, e_CQ_RESULT result)
	{
	}

	internal static void pzt(CqxDatabase* e)
	{
	}

	/// <summary>
	/// Reads a CqxDatabase through the CqSite layout, so its recorder pointer is at the same offset
	/// 12.
	/// </summary>
	internal static CqRecorder* pzu(CqxDatabase* e)
	{
		var result = pzn((CqSite*)e);
		return result;
	}

	/// <summary>
	/// Resets a database ActivateParams block: the ints at byte offsets 0, 284 and 288 become zero,
	/// the site ID at 4 is cleared, and the 16-byte field at 268 and the 256-byte field at 12 are
	/// zeroed. qac, qad and qae later write these same fields through the params pointer at offset
	/// 1088.
	/// </summary>
	internal static CqxDatabase.ActivateParams* pzv(CqxDatabase.ActivateParams* e)
	{
		var ptr = (int*)e;
		ptr[0] = 0;
		ptr[71] = 0;
		ptr[72] = 0;
		QSR_ClearSiteID((s_QS_SiteID*)((nint)e + 4));
		memset((void*)((nint)e + 268), 0, 16u);
		memset((void*)((nint)e + 12), 0, 256u);
		return e;
	}

	/// <summary>
	/// A null pSiteId clears the stored ID instead of copying, so no earlier ID remains.
	/// </summary>
	internal static void qac(CqxDatabase* e, s_QS_SiteID* pSiteId)
	{
		if (pSiteId != null)
		{
			QSR_CopySiteID((s_QS_SiteID*)(*(int*)((nint)e + 1088) + 4), pSiteId);
		}
		else
		{
			QSR_ClearSiteID((s_QS_SiteID*)(*(int*)((nint)e + 1088) + 4));
		}
	}

	/// <summary>
	/// Copies exactly 256 bytes whatever the string length, so siteName must point to at least 256
	/// readable bytes.
	/// </summary>
	internal static void qad(CqxDatabase* e, sbyte* siteName)
	{
		memcpy((void*)(*(int*)((uint)e + 1088u) + 12), siteName, 256u);
	}

	/// <summary>
	/// A null acIpSite zeroes the 16-byte field rather than leaving the old value.
	/// </summary>
	internal static void qae(CqxDatabase* e, byte* acIpSite)
	{
		if (acIpSite != null)
		{
			memcpy((void*)(*(int*)((uint)e + 1088u) + 268), acIpSite, 16u);
		}
		else
		{
			memset((void*)(*(int*)((uint)e + 1088u) + 268), 0, 16u);
		}
	}

	/// <summary>
	/// Returns the address inside the params block, not a copy; writes through it change the stored
	/// ID.
	/// </summary>
	internal static s_QS_SiteID* qai(CqxDatabase* e)
	{
		var result = (s_QS_SiteID*)(*(int*)((nint)e + 1088) + 4);
		return result;
	}

	internal static sbyte* qaj(CqxDatabase* e)
	{
		var result = (sbyte*)(*(int*)((uint)e + 1088u) + 12);
		return result;
	}

	internal static byte* qak(CqxDatabase* e)
	{
		var result = (byte*)(*(int*)((nint)e + 1088) + 268);
		return result;
	}

	/// <summary>
	/// False when the params pointer at 1088 is null; otherwise returns pzx's verdict on the block.
	/// The short-circuit keeps null away from pzx.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool qam(CqxDatabase* e)
	{
		bool result;
		if (*(int*)((nint)e + 1088) != 0 && pzx((CqxDatabase.ActivateParams*)(*(int*)((nint)e + 1088))))
		{
			result = true;
		}
		else
		{
			result = false;
		}

		return result;
	}

	/// <summary>
	/// Flag byte at offset 1092, just after the params pointer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool qan(CqxDatabase* e)
	{
		var result = *(byte*)((uint)e + 1092u) != 0;
		return result;
	}

	internal static void qbi(CqxMonitor* e, e_CQ_RESULT result)
	{
	}

	internal static void qbj(CqxMonitor* e, e_CQ_RESULT result)
	{
	}

	internal static void qbk(CqxMonitor* e, e_CQ_RESULT result)
	{
	}

	internal static void qbl(CqxMonitor* e, e_CQ_RESULT result)
	{
	}

	internal static void qbm(CqxMonitor* e)
	{
	}

	internal static void qbn(CqxMonitor* e, s_QS_MoreInfoMonitorStopped* pMoreInfo)
	{
	}

	/// <summary>
	/// Resets a monitor ActivateParams block: zeroes bytes 0 to 15, clears the device address at
	/// 16, sets the bytes at 44 and 56 to 1 and the ints at 40 and 52 to 0.
	/// </summary>
	internal static CqxMonitor.ActivateParams* qbo(CqxMonitor.ActivateParams* e)
	{
		memset(e, 0, 16u);
		QSR_ClearDevAddr((s_QS_DeviceAddress*)((nint)e + 16));
		*(sbyte*)((nint)e + 56) = 1;
		*(sbyte*)((nint)e + 44) = 1;
		*(sbyte*)((nint)e + 56) = 1;
		*(int*)((nint)e + 52) = 0;
		*(int*)((nint)e + 40) = 0;
		*(int*)((nint)e + 52) = 0;
		return e;
	}

	/// <summary>
	/// Resets only the first 16 bytes and the device address, leaving bytes 40 to 59 as they were;
	/// qbq then returns false.
	/// </summary>
	internal static void qbp(CqxMonitor.ActivateParams* e)
	{
		memset(e, 0, 16u);
		QSR_ClearDevAddr((s_QS_DeviceAddress*)((nint)e + 16));
	}

	/// <summary>
	/// True only when the device address at offset 16 is not clear.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool qbq(CqxMonitor.ActivateParams* e)
	{
		bool result;
		if (QSR_IsDevAddrClear((s_QS_DeviceAddress*)((nint)e + 16)) != 0)
		{
			result = false;
		}
		else
		{
			result = true;
		}

		return result;
	}

	/// <summary>
	/// Both branches yield the int at offset 1076 unchanged: a stored 1 returns 1 and any other
	/// value returns itself.
	/// </summary>
	internal static int qby(CqxMonitor* e)
	{
		int result;
		if (*(int*)((uint)e + 1076u) == 1)
		{
			result = 1;
		}
		else
		{
			result = *(int*)((uint)e + 1076u);
		}

		return result;
	}

	internal static CqMonitor.DisplayMode qbz(CqxMonitor* e)
	{
		var result = (CqMonitor.DisplayMode)(*(int*)((nint)e + 1076));
		return result;
	}

	/// <summary>
	/// Compares the address held in the monitor's params block (pointer at 1080, address at + 16,
	/// where qbo clears it) with the given address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool qcj(CqxMonitor* e, s_QS_DeviceAddress* m_pMonitorAddress)
	{
		bool result;
		if (QSR_IsDevAddrEqual((s_QS_DeviceAddress*)(*(int*)((uint)e + 1080u) + 16), m_pMonitorAddress) != 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}

		return result;
	}

	/// <summary>
	/// Accepts the result and returns without changing any state.
	/// </summary>
	internal static void qcu(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qcv(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qcw(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qcx(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qcy(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qcz(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qda(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qdb(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qdc(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qdd(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qde(CqxRect* e, e_CQ_RESULT result)
	{
	}

	internal static void qdf(CqxRect* e, e_CQ_RESULT result)
	{
	}

	/// <summary>
	/// Resets a rectangle ActivateParams block: ints at bytes 24, 28 and 32 become 0, the int at
	/// 296 becomes -1, the int at 300 becomes 0, and the ints at 304 and 308 become 4. The 256
	/// bytes at 40 and the first 24 bytes are zeroed.
	/// </summary>
	internal static CqxRect.ActivateParams* qdg(CqxRect.ActivateParams* e)
	{
		var ptr = (int*)e;
		ptr[6] = 0;
		ptr[7] = 0;
		ptr[8] = 0;
		ptr[74] = -1;
		ptr[75] = 0;
		ptr[76] = 4;
		ptr[77] = 4;
		memset((void*)((nint)e + 40), 0, 256u);
		memset(e, 0, 24u);
		return e;
	}

	/// <summary>
	/// Writes the same final values as qdg in a different order; the ranges are disjoint, so the
	/// order does not change the result.
	/// </summary>
	internal static void qdh(CqxRect.ActivateParams* e)
	{
		var ptr = (int*)e;
		ptr[8] = 0;
		ptr[74] = -1;
		ptr[75] = 0;
		ptr[7] = 0;
		ptr[6] = 0;
		memset((void*)((nint)e + 40), 0, 256u);
		memset(e, 0, 24u);
		ptr[76] = 4;
		ptr[77] = 4;
	}

	/// <summary>
	/// Site ID embedded directly at offset 460 of a CqSite, not behind a pointer.
	/// </summary>
	internal static s_QS_SiteID* qef(CqSite* e)
	{
		var result = (s_QS_SiteID*)((nint)e + 460);
		return result;
	}

	internal static CqPlayback.Status qei(CqPlayback* e)
	{
		var result = (CqPlayback.Status)(*(int*)((nint)e + 16));
		return result;
	}

	/// <summary>
	/// Int at offset 40; qek reads the int at 44 reinterpreted as unsigned.
	/// </summary>
	internal static int qej(CqPlayback* e)
	{
		var result = *(int*)((nint)e + 40);
		return result;
	}

	internal static uint qek(CqPlayback* e)
	{
		var result = (uint)(*(int*)((nint)e + 44));
		return result;
	}

	/// <summary>
	/// Returns the pointer stored at offset 20, not the address of that field; qem does the same at
	/// 32.
	/// </summary>
	internal static s_QS_DBPosition* qel(CqPlayback* e)
	{
		var result = *(s_QS_DBPosition**)((nint)e + 20);
		return result;
	}

	internal static s_QS_DeviceAddress* qem(CqPlayback* e)
	{
		var result = *(s_QS_DeviceAddress**)((nint)e + 32);
		return result;
	}

	/// <summary>
	/// Treats the bytes from offset 1084 as an embedded CqPlayback; true only when its status is
	/// PLAYSTATUS_PLAY.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool qen(CqxPlayback* e)
	{
		int result;
		if (qei((CqPlayback*)((nint)e + 1084)) == CqPlayback.Status.PLAYSTATUS_PLAY)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}

		var result2 = result != 0;
		return result2;
	}

	/// <summary>
	/// Accepts the search outcome and returns without changing any state.
	/// </summary>
	internal static void qeo(CqxPlayback* e, e_CQ_RESULT result, s_QS_Frame* hFrame, s_QS_DBPosition* pFoundPos,
		s_QS_Time* pEpisodeEndTime)
	{
	}

	internal static void qep(CqxPlayback* e, e_CQ_RESULT result, s_QS_Frame* hFrame,
		[MarshalAs(UnmanagedType.U1)] bool bFoundExact,
		s_QS_DBPosition* pFoundPos)
	{
	}

	internal static void qeq(CqxPlayback* e, e_CQ_RESULT result)
	{
	}

	internal static void qer(CqxPlayback* e, e_CQ_RESULT result)
	{
	}

	internal static void qes(CqxPlayback* e, s_QS_Frame* hFrame)
	{
	}

	/// <summary>
	/// Resets a playback ActivateParams block: ints at bytes 0, 540 and 588 become 0, the site ID
	/// at 4 is cleared, and the 16 bytes at 12 and the 256-byte fields at 28 and 284 are zeroed.
	/// The device address at 544 is cleared and the three 8-byte times at 564, 572 and 580 are
	/// zeroed.
	/// </summary>
	internal static CqxPlayback.ActivateParams* qet(CqxPlayback.ActivateParams* e)
	{
		var ptr = (int*)e;
		ptr[0] = 0;
		ptr[135] = 0;
		ptr[147] = 0;
		QSR_ClearSiteID((s_QS_SiteID*)((nint)e + 4));
		memset((void*)((nint)e + 12), 0, 16u);
		memset((void*)((nint)e + 28), 0, 256u);
		memset((void*)((nint)e + 284), 0, 256u);
		QSR_ClearDevAddr((s_QS_DeviceAddress*)((nint)e + 544));
		memset((void*)((nint)e + 564), 0, 8u);
		memset((void*)((nint)e + 572), 0, 8u);
		memset((void*)((nint)e + 580), 0, 8u);
		return e;
	}

	/// <summary>
	/// Calls qfa on the whole object first, then mmo on the CqxStream part at offset 1204.
	/// </summary>
	internal static void qez(CqxPlayback* e)
	{
		qfa(e);
		mmo((CqxStream*)((nint)e + 1204));
	}

	/// <summary>
	/// e points at the part at offset 1084, so subtracting 1084 recovers the enclosing CqxPlayback
	/// for oam. Any message other than 1 is ignored.
	/// </summary>
	internal static void qfc(CqxPlayback* e, uint nMsgData)
	{
		if (nMsgData == 1u)
		{
			oam((CqxPlayback*)((uint)e - 1084u));
		}
	}

	/// <summary>
	/// Copies the site ID into the params block (pointer at 1196) at offset 4.
	/// </summary>
	internal static void qfe(CqxPlayback* e, s_QS_SiteID* pSiteID)
	{
		QSR_CopySiteID((s_QS_SiteID*)(*(int*)((nint)e + 1196) + 4), pSiteID);
	}

	/// <summary>
	/// A null ipSite leaves the 16-byte field at 12 unchanged.
	/// </summary>
	internal static void qff(CqxPlayback* e, byte* ipSite)
	{
		if (ipSite != null)
		{
			memcpy((void*)(*(int*)((uint)e + 1196u) + 12), ipSite, 16u);
		}
	}

	/// <summary>
	/// A null pDevAddr leaves the device address at 544 unchanged.
	/// </summary>
	internal static void qfh(CqxPlayback* e, s_QS_DeviceAddress* pDevAddr)
	{
		if (pDevAddr != null)
		{
			QSR_CopyDevAddr((s_QS_DeviceAddress*)(*(int*)((uint)e + 1196u) + 544), pDevAddr);
		}
	}

	/// <summary>
	/// Each time setter copies 8 bytes into the params block: init time at 564, start at 572, end
	/// at 580. A null argument keeps the old value.
	/// </summary>
	internal static void qfi(CqxPlayback* e, s_QS_Time* pInitTime)
	{
		if (pInitTime != null)
		{
			memcpy((void*)(*(int*)((uint)e + 1196u) + 564), pInitTime, 8u);
		}
	}

	internal static void qfj(CqxPlayback* e, s_QS_Time* pStartTime)
	{
		if (pStartTime != null)
		{
			memcpy((void*)(*(int*)((uint)e + 1196u) + 572), pStartTime, 8u);
		}
	}

	internal static void qfk(CqxPlayback* e, s_QS_Time* pEndTime)
	{
		if (pEndTime != null)
		{
			memcpy((void*)(*(int*)((uint)e + 1196u) + 580), pEndTime, 8u);
		}
	}

	/// <summary>
	/// strcpy into the 256-byte field at 284, so the name plus its terminator must fit in 256
	/// bytes.
	/// </summary>
	internal static void qfl(CqxPlayback* e, sbyte* txName)
	{
		if (txName != null)
		{
			strcpy((sbyte*)(*(int*)((nint)e + 1196) + 284), txName);
		}
	}

	/// <summary>
	/// Getters here return addresses inside the params block, so callers see later writes.
	/// </summary>
	internal static s_QS_SiteID* qfp(CqxPlayback* e)
	{
		var result = (s_QS_SiteID*)(*(int*)((uint)e + 1196u) + 4);
		return result;
	}

	internal static byte* qfq(CqxPlayback* e)
	{
		var result = (byte*)(*(int*)((uint)e + 1196u) + 12);
		return result;
	}

	internal static s_QS_Time* qfu(CqxPlayback* e)
	{
		var result = (s_QS_Time*)(*(int*)((nint)e + 1196) + 564);
		return result;
	}

	internal static s_QS_Time* qfv(CqxPlayback* e)
	{
		var result = (s_QS_Time*)(*(int*)((nint)e + 1196) + 572);
		return result;
	}

	internal static s_QS_Time* qfw(CqxPlayback* e)
	{
		var result = (s_QS_Time*)(*(int*)((nint)e + 1196) + 580);
		return result;
	}

	/// <summary>
	/// True when the int at offset 1156 equals 2; after qgt resets it to 0, this returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool qfy(CqxPlayback* e)
	{
		int result;
		if (*(int*)((uint)e + 1156u) == 2)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}

		var result2 = result != 0;
		return result2;
	}

	/// <summary>
	/// e points at the CqxStream part at offset 1204, the same part qez hands to mmo; subtracting
	/// 1204 recovers the whole object for qga.
	/// </summary>
	internal static e_CQ_RESULT qfz(CqxPlayback* e, uint nMacroContextId,
		[MarshalAs(UnmanagedType.U1)] bool isByAlarm)
	{
		var result = qga((CqxPlayback*)((uint)e - 1204u), nMacroContextId, isByAlarm);
		return result;
	}

	/// <summary>
	/// Same 1204-byte adjustment as qfz before calling qgc.
	/// </summary>
	internal static e_CQ_RESULT qgb(CqxPlayback* e)
	{
		var result = qgc((CqxPlayback*)((uint)e - 1204u));
		return result;
	}

	internal static void qgt(CqxPlayback* e)
	{
		*(int*)((nint)e + 1156) = 0;
	}
}
