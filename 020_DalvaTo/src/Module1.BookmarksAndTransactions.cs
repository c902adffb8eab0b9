/*
 * Bridges bookmark-database, playback-group and transaction objects to native memory by reading
 * and writing fields at fixed byte offsets. Bookmark calls go to a database object 1060 bytes into
 * the bookmark database. Managed interfaces are held in native slots through GCHandle. Counter
 * transactions track outstanding replies with a count and a stored result. The remaining helpers
 * run containers laid out on raw memory: a node-based tree with a head node, an element count,
 * rotations and in-order stepping, and a pointer array with size, capacity and growth arithmetic.
 * Most helpers only forward a call or read at an offset, so each caller must pass a pointer with
 * the layout its cast assumes.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal partial class Module1
{
	/// <summary>
	/// pzi through pzs, except pzr, pass their arguments unchanged to the database object 1060
	/// bytes into c and return its result code. pzi and pzj also pass the site that nuv returns for
	/// c.
	/// </summary>
	internal unsafe static e_CQ_RESULT pzi(CqxBookmarkDatabase* c, e_QS_SetRequest eSetRequest, sbyte* pszXMLBookmarkDatabaseConfiguration)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rpr((CqDatabase*)((nint)c + 1060), Module1.nuv((CqSite*)c), eSetRequest, pszXMLBookmarkDatabaseConfiguration);
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzj(CqxBookmarkDatabase* c, e_QS_SetRequest eSetRequest, sbyte* pszXMLBookmarkDatabaseConfiguration)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rps((CqDatabase*)((nint)c + 1060), Module1.nuv((CqSite*)c), eSetRequest, pszXMLBookmarkDatabaseConfiguration);
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzk(CqxBookmarkDatabase* c, sbyte* pszXMLBookmarkQuery)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rpt((CqDatabase*)((nint)c + 1060), pszXMLBookmarkQuery);
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzl(CqxBookmarkDatabase* c, sbyte* pszXMLBookmarkQuery)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rpu((CqDatabase*)((nint)c + 1060), pszXMLBookmarkQuery);
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzm(CqxBookmarkDatabase* c, sbyte* pszToFolderName)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rpv((CqDatabase*)((nint)c + 1060), pszToFolderName);
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzn(CqxBookmarkDatabase* c, sbyte* pszToFolderName)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rpw((CqDatabase*)((nint)c + 1060), pszToFolderName);
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzo(CqxBookmarkDatabase* c, sbyte* pszFromFolderName)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rpx((CqDatabase*)((nint)c + 1060), pszFromFolderName);
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzp(CqxBookmarkDatabase* c, sbyte* pszFromFolderName)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rpy((CqDatabase*)((nint)c + 1060), pszFromFolderName);
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzq(CqxBookmarkDatabase* c)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rpz((CqDatabase*)((nint)c + 1060));
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzr(CqxBookmarkDatabase* c, s_QS_BookmarkHeader* pBookmarkHeader, sbyte* pszXMLBookmark, [MarshalAs(UnmanagedType.U1)] bool bAddSnapshotToXml, [MarshalAs(UnmanagedType.U1)] bool useDefaultSettings)
	{
		e_CQ_RESULT cQ_RESULT;
		// With default settings the call goes through nue on the whole object rather than on the
		// database at offset 1060. The snapshot flag becomes 1 or 0 for the native call.
		if (useDefaultSettings)
		{
			cQ_RESULT = Module1.nue((CqxDatabase*)c, pBookmarkHeader, pszXMLBookmark, (bAddSnapshotToXml ? 1 : 0));
		}
		else
		{
			cQ_RESULT = Module1.rqa((CqDatabase*)((nint)c + 1060), pBookmarkHeader, pszXMLBookmark, (bAddSnapshotToXml ? 1 : 0));
		}
		return cQ_RESULT;
	}

	internal unsafe static e_CQ_RESULT pzs(CqxBookmarkDatabase* c, sbyte* pszXMLBookmarkQuery, sbyte* pszXMLBookmarks)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = Module1.rqc((CqDatabase*)((nint)c + 1060), pszXMLBookmarkQuery, pszXMLBookmarks);
		return cQ_RESULT;
	}

	/// <summary>
	/// Allocates a normal GCHandle for t, which keeps t alive, and stores the handle value in the
	/// first 32-bit word of c. Each call needs a matching qag, or the handle and t are never
	/// released.
	/// </summary>
	internal unsafe static na* qaf(na* c, CqxBookmarkDatabase.IBookmarkDatabase t)
	{
		IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)c = (int)intPtr.ToPointer();
		return c;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void qag(na* c)
	{
		// Rebuilds the handle from the stored word, frees it and zeroes the slot. qah and qai must
		// not read the slot after this.
		IntPtr intPtr = new IntPtr(*(int*)c);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)c = 0;
	}

	[SecuritySafeCritical]
	internal unsafe static CqxBookmarkDatabase.IBookmarkDatabase qah(na* c)
	{
		CqxBookmarkDatabase.IBookmarkDatabase iBookmarkDatabase;
		// Returns the object behind the handle without freeing the handle. qai does exactly the
		// same.
		IntPtr intPtr = new IntPtr(*(int*)c);
		GCHandle gCHandle = (GCHandle)intPtr;
		iBookmarkDatabase = (CqxBookmarkDatabase.IBookmarkDatabase)gCHandle.Target;
		return iBookmarkDatabase;
	}

	[SecuritySafeCritical]
	internal unsafe static CqxBookmarkDatabase.IBookmarkDatabase qai(na* c)
	{
		CqxBookmarkDatabase.IBookmarkDatabase iBookmarkDatabase;
		IntPtr intPtr = new IntPtr(*(int*)c);
		GCHandle gCHandle = (GCHandle)intPtr;
		iBookmarkDatabase = (CqxBookmarkDatabase.IBookmarkDatabase)gCHandle.Target;
		return iBookmarkDatabase;
	}

	internal unsafe static PlaybackMapContainer* qay(PlaybackMapContainer* c)
	{
		Module1.qft((oe*)c);
		return c;
	}

	/// <summary>
	/// True when the element count that qfx reads is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool qbb(PlaybackMapContainer* c)
	{
		bool flag;
		flag = Module1.qfy((oo*)c);
		return flag;
	}

	internal unsafe static uint qbc(PlaybackMapContainer* c)
	{
		uint num;
		num = Module1.qfx((oo*)c);
		return num;
	}

	internal unsafe static void qbd(PlaybackMapContainer* c)
	{
		Module1.qga((oo*)c);
	}

	internal unsafe static void qbh(oe* c)
	{
		Module1.qfu((oo*)c);
	}

	internal unsafe static void qbi(of* c)
	{
		Module1.qbj((oh*)c);
	}

	internal unsafe static void qbj(oh* c)
	{
		Module1.nck((og*)c);
	}

	internal unsafe static s_QS_DBQuery* qbk(CqPlayback* c)
	{
		s_QS_DBQuery* num;
		// Reads a value stored as a 32-bit int at byte 28 and returns it as the query pointer.
		num = (s_QS_DBQuery*)(*(int*)((nint)c + 28));
		return num;
	}

	internal unsafe static CqSync.Status qbl(CqSync* c)
	{
		CqSync.Status status;
		// The status enum is stored as an int at byte 16.
		status = (CqSync.Status)(*(int*)((nint)c + 16));
		return status;
	}

	internal unsafe static void qbu(CqaSync* c)
	{
		Module1.uon((CqSync*)c);
	}

	internal unsafe static sbyte* qbx(GroupTransaction* c)
	{
		sbyte* num;
		// Returns the string that mbt produces from the member at byte 4.
		num = Module1.mbt((dw*)((nint)c + 4));
		return num;
	}

	internal unsafe static s_DebugEntity* qby(GroupTransaction* c)
	{
		s_DebugEntity* num;
		// The debug entity pointer is stored as a 32-bit int at byte 32.
		num = (s_DebugEntity*)(*(int*)((nint)c + 32));
		return num;
	}

	/// <summary>
	/// Called once per reply. It decrements the outstanding-reply count at byte 36. It replaces the
	/// stored result at byte 40 with res only when that result is nonzero and res is not 255.
	/// Example: after qce(c, 2), two qcb calls bring the count to 0, and qcc then returns true.
	/// </summary>
	internal unsafe static void qcb(CounterTransaction* c, void* replyContext, e_CQ_RESULT res)
	{
		*(int*)((nint)c + 36) = *(int*)((nint)c + 36) - 1;
		if (*(int*)((nint)c + 40) != 0 && res != (e_CQ_RESULT)255)
		{
			*(int*)((nint)c + 40) = (int)res;
		}
	}

	/// <summary>
	/// True only when the count at byte 36 is exactly 0. If more replies arrive than were expected,
	/// the count goes negative and this stays false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool qcc(CounterTransaction* c)
	{
		bool flag;
		int num;
		if (*(int*)((nint)c + 36) == 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		flag = num != 0;
		return flag;
	}

	internal unsafe static e_CQ_RESULT qcd(CounterTransaction* c)
	{
		e_CQ_RESULT cQ_RESULT;
		cQ_RESULT = (e_CQ_RESULT)(*(int*)((nint)c + 40));
		return cQ_RESULT;
	}

	/// <summary>
	/// Sets the expected reply count. It must run before replies arrive, because qcb only ever
	/// decrements.
	/// </summary>
	internal unsafe static void qce(CounterTransaction* c, int nReplyCounter)
	{
		*(int*)((nint)c + 36) = nReplyCounter;
	}

	internal unsafe static void qcg(CounterTransaction* c)
	{
		Module1.qbw((GroupTransaction*)c);
	}

	internal unsafe static void qck(SynchronizeTransaction* c)
	{
		Module1.qcg((CounterTransaction*)c);
	}

	/// <summary>
	/// The activate, deactivate, start-play, stop-play, move and move-to-time transactions all pass
	/// through to qcp on their PlaybacksTransaction part.
	/// </summary>
	internal unsafe static void qct(ActivateTransaction* c)
	{
		Module1.qcp((PlaybacksTransaction*)c);
	}

	internal unsafe static void qcx(DeactivateTransaction* c)
	{
		Module1.qcp((PlaybacksTransaction*)c);
	}

	[SpecialName]
	internal unsafe static ok* nep(ok* c, ok* A_0)
	{
		Module1.ndq((ol*)c, (ol*)A_0);
		return c;
	}

	internal unsafe static void qdf(StartPlayTransaction* c)
	{
		Module1.qcp((PlaybacksTransaction*)c);
	}

	internal unsafe static void qdj(StopPlayTransaction* c)
	{
		Module1.qcp((PlaybacksTransaction*)c);
	}

	internal unsafe static void qdn(MoveTransaction* c)
	{
		Module1.qcp((PlaybacksTransaction*)c);
	}

	internal unsafe static void qdr(MoveToTimeTransaction* c)
	{
		Module1.qcp((PlaybacksTransaction*)c);
	}

	internal unsafe static void qdv(PlaybackMapContainer* c)
	{
		Module1.qbh((oe*)c);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool qdz(CqxAVPlaybackGroup* c)
	{
		bool flag;
		int num;
		// A nonzero int at byte 80 selects every playback in the group for enumeration.
		if (*(int*)((nint)c + 80) != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		flag = num != 0;
		return flag;
	}

	internal unsafe static IPlaybackEnumerator qec(CqxAVPlaybackGroup* c)
	{
		IPlaybackEnumerator iPlaybackEnumerator;
		// The playback container sits 44 bytes into the group. qeh looks up IDs in this same
		// container.
		PlaybackMapContainer* playbackMapContainer = (PlaybackMapContainer*)((nint)c + 44);
		CqxAVPlayback* item = null;
		if (Module1.qdz(c))
		{
			iPlaybackEnumerator = Module1.rnv(playbackMapContainer);
		}
		else
		{
			// An ID of -1 at byte 84 means no single playback is selected, so the lookup is
			// skipped and item stays null.
			if (*(int*)((nint)c + 84) != -1)
			{
				item = Module1.qbf(playbackMapContainer, (uint)(*(int*)((nint)c + 84)));
			}
			if (item != null)
			{
				iPlaybackEnumerator = Module1.rnw((uint)(*(int*)((nint)c + 84)), item);
			}
			else
			{
				// Reached when no ID is set or when the container has no playback with that ID.
				iPlaybackEnumerator = Module1.rnx();
			}
		}
		return iPlaybackEnumerator;
	}

	internal unsafe static CqxAVPlayback* qeh(CqxAVPlaybackGroup* c, uint playbackID)
	{
		CqxAVPlayback* cqxAVPlaybackPtr;
		cqxAVPlaybackPtr = Module1.qbf((PlaybackMapContainer*)((nint)c + 44), playbackID);
		return cqxAVPlaybackPtr;
	}

	/// <summary>
	/// Walks the enumerator from qec and keeps the state with the greatest weight according to
	/// IsPlaybackStateWeightGreater, starting from state 0. An enumerator with no items therefore
	/// yields 0.
	/// </summary>
	internal unsafe static PlaybackCurrentState qev(CqxAVPlaybackGroup* c)
	{
		PlaybackCurrentState playbackCurrentState;
		IPlaybackEnumerator playbackEnumerator = null;
		playbackCurrentState = 0;
		playbackEnumerator = Module1.qec(c);
		while (playbackEnumerator.MoveNext())
		{
			CqxAVPlayback* playbackPtr = playbackEnumerator.GetPlaybackPtr();
			PlaybackCurrentState playbackCurrentState1 = Module1.oka((CqxPlayback*)playbackPtr);
			if (Module1.IsPlaybackStateWeightGreater(playbackCurrentState1, playbackCurrentState))
			{
				playbackCurrentState = playbackCurrentState1;
			}
		}
		PlaybackCurrentState playbackCurrentState2 = playbackCurrentState;
		return playbackCurrentState2;
	}

	/// <summary>
	/// The tree's element count is kept in the third 32-bit word of the container.
	/// </summary>
	internal unsafe static uint qfx(oo* c)
	{
		uint num;
		num = (uint)((int)(*((int*)c + 2)));
		return num;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool qfy(oo* c)
	{
		bool flag;
		int num;
		if (Module1.qfx(c) == 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		flag = num != 0;
		return flag;
	}

	/// <summary>
	/// Empties the tree. After qgy, qgs erases the subtree under the root read from the head. The
	/// head's links at offsets 0, 4 and 8 are then pointed back at the head, and the count is set
	/// to 0. The root must be read before these resets, or the subtree could no longer be reached
	/// for erasing.
	/// </summary>
	internal unsafe static void qga(oo* c)
	{
		Module1.qgy((oo*)c, c, 0);
		Module1.qgs((oo*)c, *Module1.qgw((oo*)c));
		*Module1.qgw((oo*)c) = (ow*)(*((int*)c + 1));
		*Module1.qgt((oo*)c) = (ow*)(*((int*)c + 1));
		*Module1.qgv((oo*)c) = (ow*)(*((int*)c + 1));
		*((int*)c + 2) = 0;
	}

	internal unsafe static op* qgc(og* c)
	{
		op* opPtr;
		opPtr = Module1.qic(Module1.qho((og*)c));
		return opPtr;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool qgf(og* c, og* _Right)
	{
		bool flag;
		int num;
		if (!Module1.qge((og*)c, _Right))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		flag = num != 0;
		return flag;
	}

	/// <summary>
	/// Pointer-array size is the bytes between the first and last pointers (words 1 and 2) divided
	/// by 4, the size of one 32-bit pointer. Example: 0x1010 - 0x1000 = 16 bytes, so 4 elements.
	/// </summary>
	internal unsafe static uint qgj(wd* c)
	{
		uint num;
		num = (uint)((int)((((long)(*((int*)c + 2) - *((int*)c + 1)) >> 2))));
		return num;
	}

	internal unsafe static we* qgl(we* c, IPlaybackEnumerator t)
	{
		IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)c = (int)intPtr.ToPointer();
		return c;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void qgm(we* c)
	{
		IntPtr intPtr = new IntPtr(*(int*)c);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)c = 0;
	}

	[SecuritySafeCritical]
	internal unsafe static IPlaybackEnumerator qgn(we* c)
	{
		IPlaybackEnumerator iPlaybackEnumerator;
		IntPtr intPtr = new IntPtr(*(int*)c);
		GCHandle gCHandle = (GCHandle)intPtr;
		iPlaybackEnumerator = (IPlaybackEnumerator)gCHandle.Target;
		return iPlaybackEnumerator;
	}

	internal unsafe static void qgo(ot* c)
	{
		Module1.qgp((ou*)c);
	}

	internal unsafe static void qgp(ou* c)
	{
		Module1.qhd((ox*)c);
	}

	internal unsafe static oo* qgq(oo* c, nr* _Parg, ov* _Al)
	{
		Module1.qih((ot*)c, _Parg, _Al);
		return c;
	}

	/// <summary>
	/// qgt, qgv and qgw return the addresses of the head node's links at offsets 0, 8 and 4. The
	/// head node pointer is the second word of the container.
	/// </summary>
	internal unsafe static ow** qgt(oo* c)
	{
		ow** owPtr;
		owPtr = Module1.qhi((ow*)(*((int*)c + 1)));
		return owPtr;
	}

	/// <summary>
	/// Rotates _Wherenode with its child at offset 8. That child takes _Wherenode's place under its
	/// parent, or becomes the root. _Wherenode becomes the child's offset-0 link, and the child's
	/// old offset-0 subtree moves to _Wherenode's offset 8. Parent links are fixed on every moved
	/// node, except the nil node, whose byte 13 is nonzero.
	/// </summary>
	internal unsafe static void qgu(oo* c, ow* _Wherenode)
	{
		ow* owNode = *Module1.qhk(_Wherenode);
		*Module1.qhk(_Wherenode) = *Module1.qhi(owNode);
		if (*Module1.qhh(*Module1.qhi(owNode)) == 0)
		{
			*Module1.qhj(*Module1.qhi(owNode)) = _Wherenode;
		}
		*Module1.qhj(owNode) = *Module1.qhj(_Wherenode);
		// The head's offset-4 link holds the root, so a rotation at the root must update the head
		// instead of a parent node.
		if (_Wherenode == *Module1.qgw(c))
		{
			*Module1.qgw(c) = owNode;
		}
		else if (_Wherenode == *Module1.qhi(*Module1.qhj(_Wherenode)))
		{
			*Module1.qhi(*Module1.qhj(_Wherenode)) = owNode;
		}
		else
		{
			*Module1.qhk(*Module1.qhj(_Wherenode)) = owNode;
		}
		*Module1.qhi(owNode) = _Wherenode;
		*Module1.qhj(_Wherenode) = owNode;
	}

	internal unsafe static ow** qgv(oo* c)
	{
		ow** owPtr;
		owPtr = Module1.qhk((ow*)(*((int*)c + 1)));
		return owPtr;
	}

	internal unsafe static ow** qgw(oo* c)
	{
		ow** owPtr;
		owPtr = Module1.qhj((ow*)(*((int*)c + 1)));
		return owPtr;
	}

	/// <summary>
	/// Mirror of qgu: the child at offset 0 rises, and _Wherenode becomes that child's offset-8
	/// link.
	/// </summary>
	internal unsafe static void qgx(oo* c, ow* _Wherenode)
	{
		ow* owNode = *Module1.qhi(_Wherenode);
		*Module1.qhi(_Wherenode) = *Module1.qhk(owNode);
		if (*Module1.qhh(*Module1.qhk(owNode)) == 0)
		{
			*Module1.qhj(*Module1.qhk(owNode)) = _Wherenode;
		}
		*Module1.qhj(owNode) = *Module1.qhj(_Wherenode);
		if (_Wherenode == *Module1.qgw(c))
		{
			*Module1.qgw(c) = owNode;
		}
		else if (_Wherenode == *Module1.qhk(*Module1.qhj(_Wherenode)))
		{
			*Module1.qhk(*Module1.qhj(_Wherenode)) = owNode;
		}
		else
		{
			*Module1.qhi(*Module1.qhj(_Wherenode)) = owNode;
		}
		*Module1.qhk(owNode) = _Wherenode;
		*Module1.qhj(_Wherenode) = owNode;
	}

	/// <summary>
	/// Returns a node's key by reinterpreting the value at byte 16 as a uint pointer, through qig
	/// and qkj.
	/// </summary>
	internal unsafe static uint* qha(oo* c, ow* _Pnode)
	{
		uint* num;
		num = Module1.qig((oo*)c, Module1.qhl((ow*)_Pnode));
		return num;
	}

	internal unsafe static nr* qhb(ot* c, nr* d)
	{
		nr* nrPtr = d;
		return nrPtr;
	}

	internal unsafe static ov* qhc(ov* c)
	{
		ov* ovPtr = c;
		return ovPtr;
	}

	internal unsafe static oy* qhe(ox* c, oy* d)
	{
		Module1.qik(d);
		oy* oyPtr = d;
		return oyPtr;
	}

	internal unsafe static void qhf(oy* c, ow* _Ptr, uint _Count)
	{
		Module1.qil((pj*)c, _Ptr, _Count);
	}

	/// <summary>
	/// Node layout used throughout: links at bytes 0, 4 and 8 (offset 4 acts as the parent in the
	/// rotations), a byte at 12, a marker byte at 13 that is nonzero for the nil head, and the
	/// stored value from byte 16.
	/// </summary>
	internal unsafe static sbyte* qhg(ow* _Pnode)
	{
		sbyte* num;
		num = (sbyte*)((nint)_Pnode + 12);
		return num;
	}

	internal unsafe static sbyte* qhh(ow* _Pnode)
	{
		sbyte* num;
		num = (sbyte*)((nint)_Pnode + 13);
		return num;
	}

	internal unsafe static ow** qhi(ow* _Pnode)
	{
		ow** owPtr;
		owPtr = (ow**)_Pnode;
		return owPtr;
	}

	internal unsafe static ow** qhj(ow* _Pnode)
	{
		ow** owPtr;
		owPtr = (ow**)((nint)_Pnode + 4);
		return owPtr;
	}

	internal unsafe static ow** qhk(ow* _Pnode)
	{
		ow** owPtr;
		owPtr = (ow**)((nint)_Pnode + 8);
		return owPtr;
	}

	internal unsafe static op* qhl(ow* _Pnode)
	{
		op* opPtr;
		opPtr = (op*)((nint)_Pnode + 16);
		return opPtr;
	}

	/// <summary>
	/// Follows offset-8 links until the next node is nil, which gives the outermost node of the
	/// subtree on that side. qhn does the same along offset 0. Neither checks that _Pnode itself is
	/// non-nil.
	/// </summary>
	internal unsafe static ow* qhm(ow* _Pnode)
	{
		while (*Module1.qhh(*Module1.qhk(_Pnode)) == 0)
		{
			_Pnode = *Module1.qhk(_Pnode);
		}
		ow* owNode = _Pnode;
		return owNode;
	}

	internal unsafe static ow* qhn(ow* _Pnode)
	{
		while (*Module1.qhh(*Module1.qhi(_Pnode)) == 0)
		{
			_Pnode = *Module1.qhi(_Pnode);
		}
		ow* owNode = _Pnode;
		return owNode;
	}

	internal unsafe static oh* nef(oh* c, ow* _Pnode, pa* _Plist)
	{
		Module1.ncl((og*)c, _Pnode, _Plist);
		return c;
	}

	internal unsafe static og* ncl(og* c, ow* _Pnode, pa* _Plist)
	{
		Module1.ncn((oi*)c, _Pnode, _Plist);
		return c;
	}

	/// <summary>
	/// Advances the iterator's current node (its third word) to the next node in order. If the
	/// offset-8 subtree is non-nil, it moves to that subtree's outermost node on the offset-0 side.
	/// Otherwise it climbs while the current node is its parent's offset-8 child. Stepping from the
	/// nil head leaves the iterator unchanged.
	/// </summary>
	internal unsafe static oi* qhp(oi* c)
	{
		ow* owNode;
		if (*Module1.qhh(Module1.qhq(c)) == 0)
		{
			if (*Module1.qhh(*Module1.qhk(Module1.qhq(c))) == 0)
			{
				*((int*)c + 2) = (int)Module1.qhn(*Module1.qhk(Module1.qhq(c)));
			}
			else
			{
				// Each pass climbs one level. It stops at the first parent reached from its
				// offset-0 side, or at the nil head when the start was the last node. That parent
				// becomes the current node.
				while (true)
				{
					owNode = *Module1.qhj(Module1.qhq(c));
					if (*Module1.qhh(owNode) != 0 || Module1.qhq(c) != *Module1.qhk(owNode))
					{
						break;
					}
					*((int*)c + 2) = (int)owNode;
				}
				*((int*)c + 2) = (int)owNode;
			}
		}
		oi* oiPtr = c;
		return oiPtr;
	}

	internal unsafe static ow* qhq(oi* c)
	{
		ow* owNode;
		owNode = (ow*)(*((int*)c + 2));
		return owNode;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool qhr(wd* c, s_QS_DBQuery** _Ptr)
	{
		bool flag;
		int num;
		s_QS_DBQuery** num1 = (s_QS_DBQuery**)(*((int*)c + 2));
		if (_Ptr < num1 && (s_QS_DBQuery**)(*((int*)c + 1)) <= _Ptr)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		flag = num != 0;
		return flag;
	}

	/// <summary>
	/// Makes room for _Count more elements. Nothing happens when the unused capacity from qim
	/// already covers _Count. Otherwise qir is called if size plus _Count would exceed qin, and
	/// then qiq gets the new capacity chosen by qip.
	/// </summary>
	internal unsafe static void qhs(wd* c, uint _Count)
	{
		if (Module1.qim(c) < _Count)
		{
			if (Module1.qin(c) - Module1.qgj(c) < _Count)
			{
				Module1.qir(c);
			}
			Module1.qiq(c, Module1.qip(c, Module1.qgj(c) + _Count));
		}
	}

	internal unsafe static wf* qhv(wf* c)
	{
		wf* wfPtr = c;
		return wfPtr;
	}

	internal unsafe static wi* qhy(wh* c, wi* d)
	{
		Module1.qiu((wi*)d);
		wi* wiPtr = d;
		return wiPtr;
	}

	/// <summary>
	/// Moves the contents: after vhs handles the base part, the three data words are copied from
	/// _Right and then zeroed there. This leaves _Right empty, so the storage has a single owner.
	/// </summary>
	internal unsafe static void qhz(os* c, os* _Right)
	{
		Module1.vhs((std._Container_base12*)c, (std._Container_base12*)_Right);
		*((int*)c + 1) = *((int*)_Right + 1);
		*((int*)c + 2) = *((int*)_Right + 2);
		*((int*)c + 3) = *((int*)_Right + 3);
		*((int*)_Right + 1) = 0;
		*((int*)_Right + 2) = 0;
		*((int*)_Right + 3) = 0;
	}

	internal unsafe static op* qic(op* _Val)
	{
		op* opPtr;
		opPtr = Module1.qki(_Val);
		return opPtr;
	}

	internal unsafe static void qid(pa* c)
	{
		Module1.vhc((std._Container_base12*)c);
	}

	internal unsafe static void qie(wl* c)
	{
		Module1.vhc((std._Container_base12*)c);
	}

	internal unsafe static uint* qig(oo* c, op* _Val)
	{
		uint* num;
		num = Module1.qkj(_Val);
		return num;
	}

	internal unsafe static ot* qih(ot* c, nr* __unnamed000, ov* _Al)
	{
		Module1.qiy((ou*)c, _Al);
		return c;
	}

	internal unsafe static oy* qik(oy* c)
	{
		Module1.qiz((pj*)c);
		return c;
	}

	/// <summary>
	/// Frees a node block with delete. The count argument is ignored, as it is in qjb.
	/// </summary>
	internal unsafe static void qil(pj* c, ow* _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

	internal unsafe static uint qim(wd* c)
	{
		uint num;
		// Unused capacity is word 3 minus word 2, divided by 4.
		num = (uint)((int)((((long)(*((int*)c + 3) - *((int*)c + 2)) >> 2))));
		return num;
	}

	/// <summary>
	/// Grows the capacity by half when the result stays within qin; otherwise it starts from 0. The
	/// result is then raised to at least _Count. Example: capacity 10 with _Count 12 gives 15, and
	/// with _Count 20 gives 20. Comparing qin minus half against capacity keeps the check from
	/// overflowing.
	/// </summary>
	internal unsafe static uint qip(wd* c, uint _Count)
	{
		uint num = Module1.qja(c);
		uint num1 = (Module1.qin(c) - num / 2) >= num ? num + (num / 2) : 0;
		num = num1;
		if (num1 < _Count)
		{
			num = _Count;
		}
		uint num2 = num;
		return num2;
	}

	internal unsafe static wi* qiu(wi* c)
	{
		Module1.qhv((wf*)c);
		return c;
	}

	internal unsafe static void qiv(wi* c, s_QS_DBQuery** _Ptr, uint _Count)
	{
		Module1.qjb((wf*)c, _Ptr, _Count);
	}

	internal unsafe static pe* nfb(pe* c, pb* _Right)
	{
		Module1.nek((pb*)c, _Right);
		pe* peP = c;
		return peP;
	}

	internal unsafe static pb* qix(pb* c, pb* _Al)
	{
		Module1.qje((pb*)_Al, (pb*)c);
		pb* pbP = c;
		return pbP;
	}

	internal unsafe static oj* ncp(oj* c)
	{
		Module1.lvr((_Iterator_base12*)c);
		return (oj*)c;
	}

	internal unsafe static ou* qiy(ou* c, ov* _Al)
	{
		Module1.qjf((ox*)c, _Al);
		return c;
	}

	internal unsafe static pj* qiz(pj* c)
	{
		return c;
	}

	/// <summary>
	/// Total capacity is word 3 minus word 1, divided by 4.
	/// </summary>
	internal unsafe static uint qja(wd* c)
	{
		uint num;
		num = (uint)((int)((((long)(*((int*)c + 3) - *((int*)c + 1)) >> 2))));
		return num;
	}

	internal unsafe static void qjb(wf* c, s_QS_DBQuery** _Ptr, uint __unnamed001)
	{
		Module1.delete(_Ptr);
	}

	internal unsafe static s_QS_DBQuery** qjc(wi* c, uint _Count)
	{
		s_QS_DBQuery** num;
		num = Module1.qjg((wf*)c, _Count);
		return num;
	}

	internal unsafe static uint qjd(wi* c)
	{
		uint num;
		num = Module1.qjh((wf*)c);
		return num;
	}

	internal unsafe static pb* qje(pb* c, pb* d)
	{
		Module1.nek(d, c);
		pb* pbP = d;
		return pbP;
	}

	[SpecialName]
	internal unsafe static pb* nek(pb* c, pb* A_0)
	{
		return c;
	}

	internal unsafe static s_QS_DBQuery** qjg(wf* c, uint _Count)
	{
		s_QS_DBQuery** num;
		num = Module1.qkp(_Count, null);
		return num;
	}

	internal unsafe static uint qjh(wf* _Al)
	{
		uint num;
		num = Module1.qjl(_Al);
		return num;
	}

	internal unsafe static uint qjl(wf* c)
	{
		uint num;
		// The maximum element count: the largest count whose byte size, count times 4, still fits
		// in 32 bits. qkp enforces the same limit.
		num = (uint)((int)((uint)1073741823));
		return num;
	}

	internal unsafe static ow* qjm(oy* c, uint _Count)
	{
		ow* owPtr;
		owPtr = Module1.qjn((pj*)c, _Count);
		return owPtr;
	}

	internal unsafe static ow* qjn(pj* c, uint _Count)
	{
		ow* owPtr;
		owPtr = Module1.qkr(_Count, null);
		return owPtr;
	}

	/// <summary>
	/// Builds a two-word pair: the key from ngb(_Val1), then the playback pointer read through
	/// _Val2.
	/// </summary>
	internal unsafe static pq* qjo(pq* c, uint* _Val1, CqxAVPlayback** _Val2, void** __unnamed002)
	{
		*(int*)c = *(int*)Module1.ngb(_Val1);
		*((int*)c + 1) = *(int*)Module1.qkw((CqxAVPlayback**)_Val2);
		pq* pqP = c;
		return pqP;
	}

	internal unsafe static op* qjx(op* _Val)
	{
		op* opPtr = (op*)_Val;
		return opPtr;
	}

	internal unsafe static void qjy(oy* c, op* _Ptr)
	{
		Module1.qli((pj*)c, _Ptr);
	}

	internal unsafe static s_QS_DBQuery** qka(s_QS_DBQuery** _Val)
	{
		s_QS_DBQuery** num = _Val;
		return num;
	}

	internal unsafe static s_QS_DBQuery** qkb(s_QS_DBQuery** _Arg)
	{
		s_QS_DBQuery** num = _Arg;
		return num;
	}

	internal unsafe static void qkc(wi* c, s_QS_DBQuery** _Ptr, s_QS_DBQuery** _V0)
	{
		Module1.qlj((wf*)c, _Ptr, Module1.qkb(_V0));
	}

	internal unsafe static os* qke(os* _Arg)
	{
		os* osPtr = _Arg;
		return osPtr;
	}

	internal unsafe static uint* qkf(uint* _Val)
	{
		uint* num = _Val;
		return num;
	}

	internal unsafe static uint* qkg(uint* _Arg)
	{
		uint* num = _Arg;
		return num;
	}

	internal unsafe static void qkh(pe* c, uint* _Ptr, uint* _V0)
	{
		Module1.qll((pb*)c, _Ptr, Module1.qkg(_V0));
	}

	internal unsafe static op* qki(op* _Val)
	{
		op* opPtr = _Val;
		return opPtr;
	}

	internal unsafe static uint* qkj(op* _Val)
	{
		uint* num = (uint*)_Val;
		return num;
	}

	internal unsafe static pk* qkk(pk* c, oy* _Right)
	{
		Module1.qlm((fz*)c, (pj*)_Right);
		pk* pkP = c;
		return pkP;
	}

	internal unsafe static ow** qkl(ow** _Val)
	{
		ow** owPtr = _Val;
		return owPtr;
	}

	internal unsafe static void qkm(oy* c, ow** _Ptr)
	{
		Module1.qln((pj*)c, _Ptr);
	}

	internal unsafe static void qkn(s_QS_DBQuery** _First, s_QS_DBQuery** _Last, wi* _Al)
	{
		_Scalar_ptr_iterator_tag scalar_ptr_iterator_tag = Module1.qlo(_First, _Last);
		Module1.qkn(_First, _Last, _Al, (_Scalar_ptr_iterator_tag)scalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Allocates raw storage for _Count pointers of 4 bytes each. A count of 0 returns null without
	/// allocating. A count above the limit, or a null result from new, goes to vhm instead.
	/// </summary>
	internal unsafe static s_QS_DBQuery** qkp(uint _Count, s_QS_DBQuery** __unnamed001)
	{
		s_QS_DBQuery** num;
		void* voidPtr = null;
		if (_Count != 0)
		{
			if ((uint)1073741823 < _Count)
			{
				Module1.vhm();
			}
			else
			{
				voidPtr = Module1.@new(_Count * 4);
				if (voidPtr == null)
				{
					Module1.vhm();
				}
			}
		}
		num = (s_QS_DBQuery**)voidPtr;
		return num;
	}

	internal unsafe static void qkq(oy* c, ow** _Ptr, ow** _V0)
	{
		Module1.qlr((pj*)c, _Ptr, Module1.qlq(_V0));
	}

	/// <summary>
	/// Same pattern for 24-byte tree nodes. 178956970 is the largest count whose size times 24 fits
	/// in 32 bits.
	/// </summary>
	internal unsafe static ow* qkr(uint _Count, ow* __unnamed001)
	{
		ow* owPtr;
		void* voidPtr = null;
		if (_Count != 0)
		{
			if ((uint)178956970 < _Count)
			{
				Module1.vhm();
			}
			else
			{
				voidPtr = Module1.@new(_Count * 24);
				if (voidPtr == null)
				{
					Module1.vhm();
				}
			}
		}
		owPtr = (ow*)voidPtr;
		return owPtr;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool qkv(nr* c, uint* _Left, uint* _Right)
	{
		bool flag;
		int num;
		if ((uint)(*(int*)_Left) < (uint)(*(int*)_Right))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		flag = num != 0;
		return flag;
	}

	internal unsafe static CqxAVPlayback** qkw(CqxAVPlayback** _Arg)
	{
		CqxAVPlayback** cqxAVPlaybackPtr = _Arg;
		return cqxAVPlaybackPtr;
	}

	internal unsafe static pq* qkx(pq* _Arg)
	{
		pq* pqP = _Arg;
		return pqP;
	}

	/// <summary>
	/// Searches linearly from _First toward _Last for the first word equal to *_Val. Returns _Last
	/// when nothing matches or the range is empty.
	/// </summary>
	internal unsafe static uint* qlf(uint* _First, uint* _Last, uint* _Val)
	{
		while ((nint)_First != (nint)_Last && *(int*)_First != *(int*)_Val)
		{
			_First = (uint*)((nint)_First + 4);
		}
		uint* num = _First;
		return num;
	}

	internal unsafe static ok* qlg(ok* _Iter, uint* _Right)
	{
		ok* okPtr = Module1.qlx((ok*)_Iter, _Right);
		return okPtr;
	}

	internal unsafe static sbyte* qlh(sbyte* _Arg)
	{
		sbyte* num = _Arg;
		return num;
	}

	internal unsafe static void qli(pj* _Al, op* _Ptr)
	{
		Module1.qmi((pj*)_Al, (op*)_Ptr);
	}

	internal unsafe static void qlj(wf* _Al, s_QS_DBQuery** _Ptr, s_QS_DBQuery** _V0)
	{
		Module1.qmj((wf*)_Al, _Ptr, Module1.qkb(_V0));
	}

	internal unsafe static void qll(pb* _Al, uint* _Ptr, uint* _V0)
	{
		Module1.qmm(_Al, _Ptr, Module1.qkg(_V0));
	}

	internal unsafe static fz* qlm(fz* c, pj* A_0)
	{
		fz* fzP = c;
		return fzP;
	}

	internal unsafe static void qln(pj* _Al, ow** _Ptr)
	{
		Module1.qmn((pj*)_Al, (ow**)_Ptr);
	}

	internal unsafe static _Scalar_ptr_iterator_tag qlo(s_QS_DBQuery** A_0, s_QS_DBQuery** A_1)
	{
		_Scalar_ptr_iterator_tag scalar_ptr_iterator_tag = default(_Scalar_ptr_iterator_tag);
		return scalar_ptr_iterator_tag;
	}

	/// <summary>
	/// Raw pointer elements have nothing to destroy, so this overload does nothing, and the
	/// three-argument qkn ends here.
	/// </summary>
	internal unsafe static void qkn(s_QS_DBQuery** _First, s_QS_DBQuery** _Last, wi* _Al, _Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	internal unsafe static s_QS_DBQuery** qlp(s_QS_DBQuery** _First, s_QS_DBQuery** _Last, s_QS_DBQuery** _Dest, wi* _Al)
	{
		s_QS_DBQuery** num;
		_Scalar_ptr_iterator_tag scalar_ptr_iterator_tag = Module1.qlo(_First, _Dest);
		num = Module1.qmp(_First, _Last, _Dest, (wi*)_Al, Module1.qmo(_First), (_Scalar_ptr_iterator_tag)scalar_ptr_iterator_tag);
		return num;
	}

	internal unsafe static ow** qlq(ow** _Arg)
	{
		ow** owPtr = _Arg;
		return owPtr;
	}

	internal unsafe static void qlr(pj* _Al, ow** _Ptr, ow** _V0)
	{
		Module1.qmq((pj*)_Al, (ow**)_Ptr, Module1.qlq(_V0));
	}
}
