/*
 * Helper routines that work on dialog boxes, message boxes, a dialog header, shade buttons,
 * strings and two interface-pointer holders, all reached through raw pointers. Border and
 * separator drawing first call bkrh on a caller-owned rect and then paint it with bkri or bkrg, so
 * the rect is changed in place. Message boxes take cascade slots from a 25-entry table in their
 * factory, and their button handlers turn the low word of the style into a result passed to bbuk.
 * Header setters store a value and then call RedrawHeader, which only repaints when the field at
 * offset 32 is nonzero. Many routines read or write fields at fixed byte offsets, so they depend
 * on the exact structure layout.
 */
using System.Runtime.InteropServices;
using DBInitializePtrBase=LantaVel.ATL.aqx;
using DBInitializePtr=LantaVel.ATL.apk;
using OpenRowsetPtrBase=LantaVel.ATL.ari;
using OpenRowsetPtr=LantaVel.ATL.apf;
using InterfacePtr=LantaVel.ATL.aok;
using InterfacePtrBase=LantaVel.ATL.apr;
using AtlString=LantaVel.ATL.fd;
using AtlSimpleString=LantaVel.ATL.fe;
using PointerList=LantaVel.mi;

namespace LantaVel
{
	internal partial class Module1
	{
		internal static unsafe void DrawSeparator(CmxDialogBox* b, CDC* pDC, CRect* rect, int nWidth, int nHeight, CBrush* pBrush)
		{
			// Loops over the larger dimension, and equal sizes take the else branch. Example:
			// nWidth=2, nHeight=5 gives five passes in which bkrh gets a first argument of 1, 1,
			// 0, 0, 0 and a second argument of 1 each time.
			if (nHeight>nWidth)
			{
				for (int i = 0; i < nHeight; ++i)
				{
					// Left
					bkrh(rect,(nWidth>0)?1:(0),1);
					bkri(pDC,rect,pBrush);
					// The counter is decremented after the test, so the first nWidth passes use 1
					// and the rest use 0.
					--nWidth;
				}
			}
			else
			{
				// Mirror of the branch above: nWidth passes, with the second bkrh argument 1 only
				// for the first nHeight passes.
				for (int i = 0; i < nWidth; ++i)
				{
					// Top
					bkrh(rect,1,(nHeight>0)?1:(0));
					bkri(pDC,rect,pBrush);
					--nHeight;
				}
			}
		}
		
		/// <summary>
		/// Makes one bkrh/bkrg round on the rect, using attribute border colors 4 and 1.
		/// </summary>
		internal static unsafe void DrawSingleBorder(CmxDialogBox* b, CDC* pDC, CRect* rect)
		{
			bkrh(rect,1,1,1,1);
			bkrg(pDC,rect,bcat(b->m_pAttributes,(e_BorderColor)4),bcat(b->m_pAttributes,(e_BorderColor)1));
		}
		
		/// <summary>
		/// Two rounds on the same rect, in order. The second round works on the rect as the first
		/// one left it, with colors 3/2 and then 4/1.
		/// </summary>
		internal static unsafe void DrawDoubleBorder(CmxDialogBox* b, CDC* pDC, CRect* rect)
		{
			bkrh(rect,1,1,1,1);
			bkrg(pDC,rect,bcat(b->m_pAttributes,(e_BorderColor)3),bcat(b->m_pAttributes,(e_BorderColor)2));
			bkrh(rect,1,1,1,1);
			bkrg(pDC,rect,bcat(b->m_pAttributes,(e_BorderColor)4),bcat(b->m_pAttributes,(e_BorderColor)1));
		}
		
		/// <summary>
		/// Three rounds on the same rect, in order, with color pairs 2/5, 1/4 and 0/3. The caller
		/// gets the rect back as the last bkrh left it.
		/// </summary>
		internal static unsafe void DrawTripleBorder(CmxDialogBox* b, CDC* pDC, CRect* rect)
		{
			bkrh(rect,1,1,1,1);
			bkrg(pDC,rect,bcat(b->m_pAttributes,(e_BorderColor)2),bcat(b->m_pAttributes,(e_BorderColor)5));
			bkrh(rect,1,1,1,1);
			bkrg(pDC,rect,bcat(b->m_pAttributes,(e_BorderColor)1),bcat(b->m_pAttributes,(e_BorderColor)4));
			bkrh(rect,1,1,1,1);
			bkrg(pDC,rect,bcat(b->m_pAttributes,(e_BorderColor)0),bcat(b->m_pAttributes,(e_BorderColor)3));
		}
		
		// CmxDialogBox.cpp
		
		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool IsDragging(CmxDialogBox* b)
		{
			// Nonzero byte at offset 168 means true.
			return !(0==(int)((byte)(*(sbyte*)((nint)b+168))));
		}
		
		// CmxDialogBox.cpp
		
		internal static unsafe void SetDragWindow(CmxDialogBox* b, CWnd* pWnd)
		{
			*(int*)((nint)b+180)=(int)pWnd;
		}
		
		// CmxDialogBox.cpp
		
		internal static unsafe void DialogOnDestroy(CmxDialogBox* b)
		{
			*(sbyte*)((nint)b+152)=0;
			// The byte at offset 152 is zeroed before bkqv runs, so IsDialogActive returns false
			// from this point on.
			bkqv(b);
		}
		
		// CmxDialogBox.cpp
		
		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool IsDialogActive(CmxDialogBox* b)
		{
			// Reads the same byte that DialogOnDestroy clears.
			return !(0==(int)((byte)(*(sbyte*)((nint)b+152))));
		}
		
		// CmxDialogBox.cpp
		
		internal static unsafe int EnumChildCallback(HWND__* hwnd, int lParam)
		{
			// lParam carries the dialog pointer. A zero lParam returns 0 without calling bbrq;
			// otherwise the result is whatever bbrq returns for this hwnd.
			CmxDialogBox* dlg = (CmxDialogBox*)((nint)lParam);
			if (null==dlg)
			{
				return 0;
			}
			return bbrq(dlg,hwnd);
		}
		
		// CmxDialogBox.cpp
		
		internal static unsafe void DialogEndDialog(CmxDialogBox* b, int nResult)
		{
			// The parent, if there is one, gets message 0x888 with the int at offset 32 as its
			// third argument. This happens before bkqt ends the dialog with nResult.
			CWnd* pParent = bklq(b);
			if (null!=pParent)
			{
				bkmb(pParent,0x888,(uint)(*(int*)((nint)b+32)),0);
			}
			bkqt(b,nResult);
		}
		
		// CmxDialogBox.cpp
		
		internal static unsafe int DialogCreateIndirect(CmxDialogBox* b, void* hDialogTemplate, CWnd* pParentWnd)
		{
			// Forwards to bbrs with a fixed fourth argument of 0.
			return bbrs(b,hDialogTemplate,pParentWnd,0);
		}
		
		// AtlBase.h
		
		internal static unsafe DBInitializePtr* InitDBInitializePtr(DBInitializePtr* b)
		{
			// Clears the base pointer and returns b, so the call can be chained in a constructor.
			InitDBInitializePtrBase((DBInitializePtrBase*)b);
			return b;
		}
		
		// AtlBase.h
		
		internal static unsafe IDBInitialize* GetDBInitialize(DBInitializePtrBase* b)
		{
			return b->m_p;
		}
		
		// AtlBase.h
		
		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool DBInitializeNotEquals(DBInitializePtrBase* b, IDBInitialize* pT)
		{
			// Plain pointer inequality, the negation of DBInitializeEquals.
			return !DBInitializeEquals(b,pT);
		}
		
		// AtlBase.h
		
		internal static unsafe OpenRowsetPtr* InitOpenRowsetPtr(OpenRowsetPtr* b)
		{
			InitOpenRowsetPtrBase((OpenRowsetPtrBase*)b);
			return b;
		}
		
		// AtlBase.h
		
		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool OpenRowsetNotEquals(OpenRowsetPtrBase* b, IOpenRowset* pT)
		{
			return !OpenRowsetEquals(b,pT);
		}
		
		// AtlBase.h
		
		internal static unsafe InterfacePtr* AssignInterfacePtr(InterfacePtr* b, InterfacePtr* lp)
		{
			// Only the first 32-bit word of lp is passed to bbso. b is returned so assignments can
			// be chained.
			bbso((InterfacePtrBase*)b,*(int*)lp);
			return b;
		}
		
		// AtlBase.h
		
		internal static unsafe DBInitializePtr* AssignDBInitializePtr(DBInitializePtr* b, DBInitializePtr* lp)
		{
			bbsh((DBInitializePtrBase*)b,*(int*)lp);
			return b;
		}
		
		// AtlBase.h
		
		internal static unsafe DBInitializePtrBase* InitDBInitializePtrBase(DBInitializePtrBase* b)
		{
			// A fresh holder starts with a null pointer, so Equals(null) is true until an
			// assignment.
			b->m_p=null;
			return b;
		}
		
		// AtlBase.h
		
		internal static unsafe void SwapDBInitializePtr(DBInitializePtrBase* b, DBInitializePtrBase* other)
		{
			// Exchanges only the raw pointers and calls nothing else on either of them.
			IDBInitialize* p=b->m_p;
			b->m_p=other->m_p;
			other->m_p=p;
		}
		
		// AtlBase.h
		
		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool DBInitializeEquals(DBInitializePtrBase* b, IDBInitialize* pT)
		{
			// Raw address comparison.
			return b->m_p==pT;
		}
		
		// AtlBase.h
		
		internal static unsafe OpenRowsetPtr* AssignOpenRowsetPtr(OpenRowsetPtr* b, OpenRowsetPtr* lp)
		{
			bbsk((OpenRowsetPtrBase*)b,*(int*)lp);
			return b;
		}
		
		// AtlBase.h
		
		internal static unsafe OpenRowsetPtrBase* InitOpenRowsetPtrBase(OpenRowsetPtrBase* b)
		{
			b->m_p=null;
			return b;
		}
		
		// AtlBase.h
		
		internal static unsafe void SwapOpenRowsetPtr(OpenRowsetPtrBase* b, OpenRowsetPtrBase* other)
		{
			IOpenRowset* p=b->m_p;
			b->m_p=other->m_p;
			other->m_p=p;
		}
		
		// AtlBase.h
		
		internal static unsafe IOpenRowset* GetOpenRowset(OpenRowsetPtrBase* b)
		{
			return b->m_p;
		}
		
		// AtlBase.h
		
		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool OpenRowsetEquals(OpenRowsetPtrBase* b, IOpenRowset* pT)
		{
			return b->m_p==pT;
		}

		internal static unsafe int _tcscmp(sbyte* _s1, sbyte* _s2)
		{
			// Compares through the byte-wise multibyte routine _mbscmp, giving a negative, zero or
			// positive result.
			int ret=_mbscmp((byte*)_s1,(byte*)_s2);
			return ret;
		}
		
		internal static unsafe int GetClassName(HWND__* hWnd, sbyte* lpClassName, int nMaxCount)
		{
			// Forwards to the ANSI class-name API with the same buffer and size.
			return GetClassNameA(hWnd,lpClassName,nMaxCount);
		}
		
		internal static unsafe int UnlockResource(void* hResData)
		{
			// Returns 0 and never reads hResData.
			int ret=0;
			return ret;
		}
		
		// WinError.h
		
		internal static int HRESULT_FROM_WIN32(uint x)
		{
			// Values that are zero or negative as int, which includes ones with the high bit
			// already set, pass through unchanged. Otherwise the low 16 bits are kept, facility 7
			// and the failure bit are added. Example: 534 (0x216) becomes 0x80070216.
			int ret=(int)((((int)(x))<=0)?(x):((x)&0x0000FFFF|(7<<16)|0x80000000));
			return ret;
		}

		internal static unsafe int UIntMult(uint* piResult, uint iLeft, uint iRight)
		{
			// The limit works out to 4294967295, the largest uint, and the product is taken in 64
			// bits so it cannot wrap. Example: 65536*65536=4294967296 is over the limit, so the
			// method returns HRESULT_FROM_WIN32(534) and leaves *piResult untouched.
			if ((ulong)iLeft*iRight>1073741823u*4+3)
			{
				return HRESULT_FROM_WIN32(534);
			}
			*piResult=iLeft*iRight;
			return 0;
		}
		
		// AtlStr.h
		
		internal static unsafe CmxString* InitCmxString(CmxString* b)
		{
			// The InitCmxString overloads all forward their arguments unchanged to the bkmn
			// overload of the same shape and return b.
			bkmn(b);
			return b;
		}
		
		// AtlStr.h
		
		internal static unsafe CmxString* InitCmxString(CmxString* b, CmxString* stringSrc)
		{
			bkmn(b,stringSrc);
			return b;
		}
		
		// AtlStr.h
		
		internal static unsafe CmxString* InitCmxString(CmxString* b, sbyte ch, int nRepeat)
		{
			bkmn(b,ch,nRepeat);
			return b;
		}
		
		// AtlStr.h
		
		internal static unsafe CmxString* InitCmxString(CmxString* b, sbyte* lpch, int nLength)
		{
			bkmn(b,lpch,nLength);
			return b;
		}
		
		// AtlStr.h
		
		internal static unsafe CmxString* InitCmxString(CmxString* b, byte* psz)
		{
			bkmn(b,psz);
			return b;
		}
		
		// AtlStr.h
		
		internal static unsafe CmxString* InitCmxString(CmxString* b, char* lpsz)
		{
			bkmn(b,lpsz);
			return b;
		}
		
		// AtlStr.h
		
		internal static unsafe CmxString* InitCmxString(CmxString* b, sbyte* lpsz)
		{
			bkmn(b,lpsz);
			return b;
		}
		
		// AtlStr.h
		
		internal static unsafe void SetCmxString(CmxString* b, int nSrcLen, sbyte* lpszSrcData)
		{
			// bksd must hand back room for nSrcLen+1 bytes. The source needs no terminator,
			// because exactly nSrcLen bytes are copied and a zero is written at index nSrcLen.
			// Example: "abc" with nSrcLen=3 copies three bytes and writes 0 at [3]; bkrb then runs
			// with -1.
			sbyte* pchData=bksd(b,nSrcLen);
			memcpy(pchData,lpszSrcData,(uint)nSrcLen);
			*(sbyte*)((nint)pchData+nSrcLen)=0;
			bkrb(b,-1);
		}
		
		// CmxDialogBox.cpp
		
		internal static unsafe CmxAttributes* GetDialogAttributes(CmxDialogBox* b)
		{
			return b->m_pAttributes;
		}
		
		// CmxDialogBox.cpp
		
		internal static unsafe void SetDialogAttributes(CmxDialogBox* b, CmxAttributes* pAttributes)
		{
			b->m_pAttributes=pAttributes;
		}
		
		// CmxMsgBox.cpp
		
		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool HasMsgBoxStyleFlag(CmxMsgBox* b)
		{
			// Tests only bit 0x20000. The button handlers switch on the low 16 bits, so this bit
			// does not change their results.
			return 0!=(b->m_nStyle&0x20000);
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe void SetFactoryPosition(CmxMsgBox* b, __POSITION* pos)
		{
			// Stores the position that the factory hands out, for GetFactoryPosition to return
			// later.
			b->m_MsgBoxFactoryPos=pos;
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe __POSITION* GetFactoryPosition(CmxMsgBox* b)
		{
			return b->m_MsgBoxFactoryPos;
		}

		// CmxMsgBox.cpp
		
		internal static unsafe int AllocateBoxPosition(CmxMsgBox.CMsgBoxFactory* b, CRect* rectParent, int nWidth, int nHeight, CPoint* pPoint)
		{
			// A null point or parent rect returns -1 without touching the slot table.
			if (0==(nint)pPoint || null==rectParent)
			{
				return -1;
			}
			int i=0;
			// Finds the first free slot among the 25 (0x19) used flags.
			for (; i<0x19&&0!=((byte*)&b->Used.e0)[i]; ++i)
			{
			}
			// The box is centered on the parent and moved 20 (0x14) pixels right and down per
			// slot. Example: parent 0,0,400,300, box 200x100, slot 2 gives x=0+200-100+40=140 and
			// y=0+150-50+40=140.
			pPoint->x=rectParent->left+(rectParent->right-rectParent->left)/2-nWidth/2+i*0x14;
			pPoint->y=rectParent->top+(rectParent->bottom-rectParent->top)/2-nHeight/2+i*0x14;
			// When all slots are taken, i is 25: the point is still written for that index, but no
			// flag is set and -1 is returned.
			if (i<0x19)
			{
				((byte*)&b->Used.e0)[i]=1;
				return i;
			}
			return -1;
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe void ReleaseBoxPosition(CmxMsgBox.CMsgBoxFactory* b, int nIndex)
		{
			// Out-of-range indices, including the -1 returned by AllocateBoxPosition, are ignored.
			if (0<=nIndex&&nIndex<0x19)
			{
				((byte*)&b->Used.e0)[nIndex]=0;
			}
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe CmxMsgBox.s_DlgLayout* InitDlgLayout(CmxMsgBox.s_DlgLayout* b)
		{
			// The layout is treated as a CRect for bkkn and returned for chaining.
			bkkn((CRect*)b);
			return b;
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe void MsgBoxDoDataExchange(CmxMsgBox* b, CDataExchange* pDX)
		{
			// bbpv runs first, then eight controls are bound by ID to members at fixed offsets.
			// The offsets must match the CmxMsgBox layout.
			bbpv(b,pDX);
			DDX_Control(pDX,0xfc2,(CWnd*)((nint)b+284));
			DDX_Control(pDX,0xfc1,(CWnd*)((nint)b+400));
			DDX_Control(pDX,0xfc0,(CWnd*)((nint)b+516));
			DDX_Control(pDX,0x1f57,(CWnd*)((nint)b+632));
			DDX_Control(pDX,0x1f56,(CWnd*)((nint)b+1428));
			DDX_Control(pDX,0x1f55,(CWnd*)((nint)b+2224));
			DDX_Control(pDX,0xfbf,(CWnd*)((nint)b+3020));
			DDX_Control(pDX,0x3fd,(CWnd*)((nint)b+3136));
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe AFX_MSGMAP* MsgBoxGetMessageMap(CmxMsgBox* b)
		{
			return bbty();
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe void MsgBoxOnLButtonUp(CmxMsgBox* b, uint nFlags, CPoint point)
		{
			// If the int at offset 244 is set, it is cleared before ReleaseCapture. The dialog-box
			// handler then runs in every case.
			if (0!=*(int*)((nint)b+244))
			{
				*(int*)((nint)b+244)=0;
				ReleaseCapture();
			}
			global::Module1.CmxDialogBox_OnLButtonUp((CmxDialogBox*)b,nFlags,point);
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe void OnFirstButton(CmxMsgBox* b)
		{
			int result=0;
			// Only the low 16 bits of the style pick the case. A low word with no case sends 0.
			// Example: style 0x20003 has low word 3 and sends 6.
			switch ((ushort)(b->m_nStyle))
			{
			case 0:
				result=-1;
				break;
			case 1:
				result=1;
				break;
			case 2:
				result=3;
				break;
			case 3:
				result=6;
				break;
			case 4:
				result=6;
				break;
			case 5:
				result=4;
				break;
			case 0x10:
				result=15;
				break;
			case 0x11:
				result=16;
				break;
			case 0x12:
				result=17;
				break;
			}
			// The chosen value is handed to bbuk.
			bbuk(b,result);
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe void OnSecondButton(CmxMsgBox* b)
		{
			int result=0;
			// Same switch for the second button. Several styles map to -1. Example: low word 2
			// sends 4, low word 4 sends -1.
			switch ((ushort)(b->m_nStyle))
			{
			case 0:
				result=1;
				break;
			case 1:
				result=-1;
				break;
			case 2:
				result=4;
				break;
			case 3:
				result=7;
				break;
			case 4:
				result=-1;
				break;
			case 5:
				result=-1;
				break;
			case 0x10:
				result=16;
				break;
			case 0x11:
				result=-1;
				break;
			case 0x12:
				result=18;
				break;
			}
			bbuk(b,result);
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe void OnThirdButton(CmxMsgBox* b)
		{
			int result=0;
			// Third-button mapping; 0x10, 0x11 and 0x12 share the value 2.
			switch ((ushort)(b->m_nStyle))
			{
			case 0:
				result=-1;
				break;
			case 1:
				result=2;
				break;
			case 2:
				result=5;
				break;
			case 3:
				result=2;
				break;
			case 4:
				result=7;
				break;
			case 5:
				result=2;
				break;
			case 0x10:
			case 0x11:
			case 0x12:
				result=2;
				break;
			}
			bbuk(b,result);
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe void MsgBoxOnOK(CmxMsgBox* b)
		{
			// OK behaves like the first button, with the same style mapping.
			OnFirstButton(b);
		}
		
		// CmxMsgBox.cpp
		
		internal static unsafe void MsgBoxOnCancel(CmxMsgBox* b)
		{
			// Cancel behaves like the third button.
			OnThirdButton(b);
		}
		
		// QSRMessageBox.cpp
		
		internal static unsafe int QSR_MessageBoxEx(CWnd* pParent, sbyte* lpszText, sbyte* lpszSecondaryText, sbyte* lpszCaption, MsgBoxGroup eMsgBoxGroup, int bRemove, uint nStyle, int iIcon, uint iTime, uint nContextId)
		{
			// bbtu takes the caption before the text, and the context id fifth, so the argument
			// order differs from this signature.
			return bbtu(pParent,lpszCaption,lpszText,lpszSecondaryText,nContextId,eMsgBoxGroup,bRemove,nStyle,iIcon,iTime);
		}
		
		// QSRMessageBox.cpp
		
		internal static void QSR_DestroyMessageBox(uint nContextId)
		{
			// Forwards the context id to bbui.
			bbui(nContextId);
		}
		
		// QSRMessageBox.cpp
		
		internal static int GetMessageBoxCount(uint nContextId)
		{
			// Returns whatever bbuj reports for the context id.
			return bbuj(nContextId);
		}

		internal static unsafe int GetListBlockSize(PointerList* b)
		{
			// Returns m_nStep unchanged.
			return b->m_nStep;
		}
		
		internal static unsafe __POSITION* GetListHeadPosition(PointerList* b)
		{
			// Returns the stored head position without walking the list.
			return b->m_pHead;
		}
		
		internal static unsafe sbyte* AllocCountedBytes(uint Count, sbyte* Desc)
		{
			const uint nByteSize=4;
			uint i;
			sbyte* pData, pResult, pPtr;
			// A 4-byte header in front of the data holds the count. Example: Count=10 allocates 14
			// bytes, writes 10 into the first four, and returns pData+4.
			uint nAlloc=nByteSize+Count;
			pData=(sbyte*)QSSYS_RawAllocBasic(nAlloc,Desc);
			pPtr=pData+nByteSize;// offset
			for (i=0; i<Count; ++i)
			{
				// Calls @new with size 1 for each byte slot after the header.
				@new(1u,pPtr+i);
			}
			*(int*)pData=(int)Count;
			// The caller gets the address just past the header, so the count sits 4 bytes before
			// it.
			pResult=pPtr;
			return pResult;
		}
		
		internal static unsafe AFX_MSGMAP* HeaderGetMessageMap(CDialogHeader* b)
		{
			return bbvs();
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderColor(CDialogHeader* b, uint color)
		{
			// The color is stored and then a repaint is requested.
			b->m_colorHeader=color;
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderHeight(CDialogHeader* b, int height)
		{
			int textHeight=0;
			int iconHeight=0;
			int attrHeight=0;
			
			// Two minimum heights are computed: the icon one from the ints at offsets 124 and 132,
			// and the text one from the static rmo and rmn plus 2 and the int at 132, both with
			// twice the icon offset added.
			iconHeight=b->m_nIconOffset*2+*(int*)((nint)b+124)+*(int*)((nint)b+132);
			textHeight=b->m_nIconOffset*2+rmo+rmn+2+*(int*)((nint)b+132);
			if (iconHeight<textHeight)
			{
				attrHeight=textHeight;
			}
			else
			{
				attrHeight=iconHeight;
			}
			// A height below the larger minimum is raised to it. Example: icon offset 2, ints 32
			// and 4, rmo 13, rmn 3 give minimums 40 and 26. A request of 30 becomes 40, and 50
			// stays 50.
			if (height<attrHeight)
			{
				b->m_nHeight=attrHeight;
			}
			else
			{
				b->m_nHeight=height;
			}
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderIconOffset(CDialogHeader* b, int offset)
		{
			// Offsets below 2, including negative ones, are clamped to 2.
			if (offset<2)
			{
				b->m_nIconOffset=2;
			}
			else
			{
				b->m_nIconOffset=offset;
			}
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderTextOffset(CDialogHeader* b, int offset)
		{
			if (offset<2)
			{
				b->m_nTextOffset=2;
			}
			else
			{
				b->m_nTextOffset=offset;
			}
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderAttrOffset(CDialogHeader* b, int offset)
		{
			b->m_nAttrOffset=offset;
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderAttrAlign(CDialogHeader* b, uint align)
		{
			// Only 0, 1 and 2 are kept; any other value falls back to 0.
			switch (align)
			{
			case 0:
			case 1:
			case 2:
				{
					b->m_nAttrAlign=(int)align;
					break;
				}
			default:
				{
					b->m_nAttrAlign=0;
					break;
				}
			}
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderAttrBlank(CDialogHeader* b, int blank)
		{
			b->m_nAttrBlank=blank;
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderIcon(CDialogHeader* b, HICON__* icon)
		{
			// The icon handle is stored in an int field.
			b->m_nAttrIcon=(int)icon;
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderCaption(CDialogHeader* b, sbyte* text)
		{
			// The caption goes into the string at offset 160, the same string SetHeaderContent
			// uses for its title.
			bkmm((AtlString*)((nint)b+160),text);
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void SetHeaderContent(CDialogHeader* b, HICON__* hIcon, sbyte* strTitle, sbyte* strDesc)
		{
			// Sets icon, title (offset 160) and description (offset 164) with a single repaint
			// instead of one per field.
			b->m_nAttrIcon=(int)((nint)hIcon);
			bkmm((AtlString*)((nint)b+160),strTitle);
			bkmm((AtlString*)((nint)b+164),strDesc);
			RedrawHeader(b);
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void RedrawHeader(CDialogHeader* b)
		{
			// bkom only runs when the value at offset 32 is nonzero, so setters called before that
			// point just store their values.
			if (0!=*(int*)((nint)b+32))
			{
				bkom(b,1);
			}
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe int HeaderOnEraseBkgnd(CDialogHeader* b, CDC* pDC)
		{
			// Returns nonzero without painting the background.
			const int result=1;
			return result;
		}
		
		// CDialogHeader.cpp
		
		internal static unsafe void HeaderOnLButtonUp(CDialogHeader* b, uint nFlags, CPoint point)
		{
			// A nonzero byte at offset 188 is cleared, capture is released and a repaint
			// requested. bkqy then gets the event in every case.
			if (0!=*(byte*)((nint)b+188))
			{
				*(sbyte*)((nint)b+188)=0;
				ReleaseCapture();
				bkom(b,1);
			}
			bkqy(b,nFlags,point);
		}
		
		/// <summary>
		/// Forwards to the ANSI DrawText. GetTextMetrics below forwards the same way to its ANSI
		/// form.
		/// </summary>
		internal static unsafe int DrawText(HDC__* hdc, sbyte* lpchText, int cchText, tagRECT* lprc, uint format)
		{
			return DrawTextA(hdc,lpchText,cchText,lprc,format);
		}

		internal static unsafe int GetTextMetrics(HDC__* hdc, tagTEXTMETRICA* lptm)
		{
			return GetTextMetricsA(hdc,lptm);
		}
		
		// CmxDib.cpp
		
		internal static unsafe uint GetDibWidth(CmxDib* b)
		{
			// The signed field is cast to uint, so a negative width comes back as a large value.
			// Height and scanline work the same way.
			return (uint)(b->m_nWidth);
		}
		
		// CmxDib.cpp
		
		internal static unsafe uint GetDibHeight(CmxDib* b)
		{
			return (uint)(b->m_nHeight);
		}
		
		// CmxDib.cpp
		
		internal static unsafe uint GetDibScanline(CmxDib* b)
		{
			return (uint)(b->m_nScanline);
		}
		
		// CmxString.cpp
		
		internal static unsafe CmxString* AssignCmxString(CmxString* b, sbyte* str)
		{
			// str must be NUL-terminated, since its length comes from strlen. SetCmxString writes
			// the terminator itself.
			SetCmxString(b,(int)strlen(str),str);
			return b;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe eDisabledTextStyle GetDisabledTextStyle(CmxAttributes* b)
		{
			// The attribute getters below return their fields unchanged: colors as uint, shades
			// and offsets as int.
			return b->m_DisTextStyle;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonLineColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrLine;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonMoreColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrMore;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonBrightColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrBright;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonDarkColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrDark;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonTextColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrText;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonFaceColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrFace;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonHiliteTextColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrHiliteText;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonHiliteFaceColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrHiliteFace;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonLightColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrLight;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe uint GetButtonHiliteLightColor(CmxAttributes.CButtonProp* b)
		{
			return b->m_clrHiliteLight;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe int GetButtonDefaultFlatBrightOffset(CmxAttributes.CButtonProp* b)
		{
			return b->m_nDefaultFlatBrightOffset;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe int GetButtonDefaultGradientColorCount(CmxAttributes.CButtonProp* b)
		{
			return b->nDefaultGradientColorCount;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe int GetButtonPressedLightShade(CmxAttributes.CButtonProp* b)
		{
			return b->m_colorPressedLight;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe int GetButtonPressedBrightShade(CmxAttributes.CButtonProp* b)
		{
			return b->m_colorPressedBright;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe int GetButtonPressedDarkShade(CmxAttributes.CButtonProp* b)
		{
			return b->m_colorPressedDark;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe int GetButtonPressedMoreShade(CmxAttributes.CButtonProp* b)
		{
			return b->m_colorPressedMore;
		}

		// CmxAttributes.cpp
		
		internal static unsafe int GetButtonHiliteLightShade(CmxAttributes.CButtonProp* b)
		{
			return b->m_colorHiliteLight;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe int GetButtonHiliteBrightShade(CmxAttributes.CButtonProp* b)
		{
			return b->m_colorHiliteBright;
		}
		
		// CmxAttributes.cpp
		
		internal static unsafe int GetButtonHiliteDarkShade(CmxAttributes.CButtonProp* b)
		{
			return b->m_colorHiliteDark;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe void SetButtonAttributes(CmxShadeButton* b, CmxAttributes* pAttributes)
		{
			// Only stores the pointer; nothing is redrawn.
			b->m_pAttributes=pAttributes;
		}
		
		// CmxShadeButton.cpp
		
		internal static void InitStaticScale()
		{
			// Reads rsv when called, so rst is half of whatever rsv holds at that moment.
			rst=0.5*rsv;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe AFX_MSGMAP* ButtonGetMessageMap(CmxShadeButton* b)
		{
			return bbxt();
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe tagLOGFONTA* GetDampedFont(CmxShadeButton* b)
		{
			return b->m_pDampedFont;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe void SetButtonStyle(CmxShadeButton* b, uint nStyle, int bRedraw)
		{
			// Bit 0x1000 sets damped and bit 0x8000 sets flat. The type branches below can
			// override damped.
			if (0!=(nStyle&0x1000u))
			{
				b->m_bDamped=true;
			}
			else
			{
				b->m_bDamped=false;
			}
			if (0!=(nStyle&0x8000u))
			{
				b->m_bFlat=true;
			}
			else
			{
				b->m_bFlat=false;
			}
			// Type 2 wins when both low bits are set, or when m_nTypeFlags already has bit 2, so
			// once set it stays set. Type 4 needs bits 0 and 3 (0x9), or an existing bit 4.
			if (0x3u==(nStyle&0x3u)||0!=(b->m_nTypeFlags&2))
			{
				b->m_nTypeFlags=2;
			}
			else if (9u==(nStyle&0x9u)||0!=(b->m_nTypeFlags&4))
			{
				b->m_nTypeFlags=4;
			}
			else
			{
				// The plain type forces damped on and the highlight off, whatever bit 0x1000 said.
				b->m_nTypeFlags=0;
				b->m_bDamped=true;
				b->m_bHilited=false;
			}
			// Example: style 0x8003 gives flat, not damped, type 2, so m_nDampleType is reset to
			// 0.
			if (!b->m_bDamped)
			{
				b->m_nDampleType=0;
			}
			// Repaints only when bRedraw is nonzero.
			if (0!=bRedraw)
			{
				bkom(b,1);
			}
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe void SetButtonTextAlign(CmxShadeButton* b, uint nTextAlign)
		{
			// Only the exact values 0x100 and 0x200 are recognized; any other value, including
			// both bits together, gives 1.
			switch (nTextAlign)
			{
			case 0x100:
				{
					b->m_nTextAlign=0;
					break;
				}
			case 0x200:
				{
					b->m_nTextAlign=2;
					break;
				}
			default:
				{
					b->m_nTextAlign=1;
					break;
				}
			}
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe void SetButtonFlat(CmxShadeButton* b, [MarshalAs(UnmanagedType.U1)]bool bFlag)
		{
			b->m_bFlat=bFlag;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe uint SetIconBrightColor(CmxShadeButton* b, uint color)
		{
			// Returns the previous color so the caller can restore it. The two setters that follow
			// do the same.
			uint result=(uint)(b->m_colorIconBright);
			b->m_colorIconBright=(int)color;
			return result;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe uint SetIconDarkColor(CmxShadeButton* b, uint color)
		{
			uint result=(uint)(b->m_colorIconDark);
			b->m_colorIconDark=(int)color;
			return result;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe uint SetTextStyleColor(CmxShadeButton* b, uint color)
		{
			uint result=(uint)(b->m_colorTextStyle);
			b->m_colorTextStyle=(int)color;
			return result;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe void SetIconColors(CmxShadeButton* b, uint colorText, uint colorIcon)
		{
			// colorText goes into m_colorIconOld and colorIcon into m_colorIconSunkenBright. No
			// repaint follows, unlike the header setters.
			b->m_colorIconOld=(int)colorText;
			b->m_colorIconSunkenBright=(int)colorIcon;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe void SetTextHilite(CmxShadeButton* b, int nOffset, uint color)
		{
			// Stores color and offset without a repaint. SetDisabledText and SetBorderColors also
			// only store.
			b->m_colorTextHilite=(int)color;
			b->m_nTextHiliteOffset=nOffset;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe void SetDisabledText(CmxShadeButton* b, uint color, eDisabledTextStyle style)
		{
			b->m_colorTextDisabled=(int)color;
			b->m_colorTextDisStyle=(int)style;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe void SetBorderColors(CmxShadeButton* b, uint colorHl, uint colorSh)
		{
			b->m_colorBorderHl=(int)colorHl;
			b->m_colorBorderSh=(int)colorSh;
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe void DrawButtonBorder(CmxShadeButton* b, CDC* pDC, tagRECT* pRect, int bSunken, int bDisabled)
		{
			// A sunken border swaps the order of the two colors passed to bkrg.
			if (0!=bSunken)
			{
				bkrg(pDC,pRect,(uint)(b->m_colorBorderSh),(uint)(b->m_colorBorderHl));
			}
			else
			{
				bkrg(pDC,pRect,(uint)(b->m_colorBorderHl),(uint)(b->m_colorBorderSh));
			}
		}
		
		// CmxShadeButton.cpp
		
		internal static unsafe int ButtonOnEraseBkgnd(CmxShadeButton* b, CDC* pDC)
		{
			// Returns nonzero without painting, like HeaderOnEraseBkgnd.
			const int result=1;
			return result;
		}
		
		internal static unsafe int ButtonOnClearChecked(CmxShadeButton* b, uint wParam, int lParam)
		{
			int result;
			// Returns 0 whether or not anything changed; only a checked button is cleared and
			// repainted.
			if (!b->m_bChecked)
			{
				result=0;
			}
			else
			{
				b->m_bChecked=false;
				bkom(b,1);
				result=0;
			}
			return result;
		}
		
		internal static unsafe int ButtonOnMouseLeave(CmxShadeButton* b, uint wParam, int lParam)
		{
			// Nothing happens unless the button is highlighted, so repeated leave messages repaint
			// only once.
			if (b->m_bHilited)
			{
				b->m_bHilited=false;
				// bkuy is called only when the int 32 bytes into the tooltip at offset 488 is
				// nonzero, with the text from the string at offset 128.
				if (0!=*(int*)((nint)b+488+32))
				{
					bkuy((CToolTipCtrl*)((nint)b+488),bklj((AtlSimpleString*)((nint)b+128)),(CWnd*)b,0);
				}
				bkom(b,1);
			}
			return 0;
		}
		
		internal static unsafe void ButtonOnKeyDown(CmxShadeButton* b, uint nChar, uint nRepCnt, uint nFlags)
		{
			// Keys are ignored while the int at offset 140 is nonzero.
			if (0!=*(int*)((nint)b+140))
			{
				return ;
			}
			// Space (0x20) is consumed here and never reaches bkue.
			if (0x20==nChar)
			{
				return ;
			}
			bkue(b,nChar,nRepCnt,nFlags);
		}
		
		internal static unsafe int ButtonOnGetHilite(CmxShadeButton* b, uint wParam, int lParam)
		{
			// Maps the highlight flag to 1 or 0.
			return (b->m_bHilited)?1:0;
		}
	}
}
