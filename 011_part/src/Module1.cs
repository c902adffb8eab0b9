/*
 * Thin native-style helpers for a set of MFC window classes, each taking the object as a raw
 * pointer `b` and reading or writing its fields at fixed byte offsets. The groups are a resource
 * list view, a resource form view, colour/font attribute records, a shaded button, a resource
 * recorder, a string wrapper and a device-independent bitmap. State is shared only through those
 * offsets. For example, the resource list's int at offset 364 is cleared by
 * ResourceList_HideToolTip and checked by three handlers, and the button's byte at 136 is read by
 * OnGetHover and cleared by OnMouseLeave. Most other methods either forward to a base routine or
 * to a Win32 ANSI function.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal static unsafe void ResourceList_OnColumnClick(CResourceList* b, tagNMHDR* pNMHDR, int* pResult)
	{
		// The header is reinterpreted as the list-view notification so its fields can be read at
		// byte offsets past the header.
		tagNMLISTVIEW* ptr = (tagNMLISTVIEW*)(void*)pNMHDR;
		// Acts only when the notification's int at offset 12 is -1 and the list's int at 356 is
		// nonzero. Otherwise the click is ignored, but *pResult is still set to 0.
		if (*(int*)((ulong)ptr + 12L) == -1 && *(int*)((ulong)b + 356L) != 0)
		{
			// The int at offset 16 is passed to fna as the column number.
			// ResourceList_SortFirstColumn and ResourceList_SortSecondColumn pass the literal
			// columns 0 and 1 to the same call.
			fna(b, *(int*)((ulong)ptr + 16L));
		}
		*pResult = 0;
	}

	internal static unsafe void ResourceList_SortFirstColumn(CResourceList* b)
	{
		fna(b, 0);
	}

	internal static unsafe void ResourceList_SortSecondColumn(CResourceList* b)
	{
		fna(b, 1);
	}

	internal static unsafe void ResourceList_OnMouseMove(CResourceList* b, uint nFlags, CPoint point)
	{
		// The int at 364 is the flag that ResourceList_HideToolTip clears. Testing it first keeps
		// gmd from being called on every mouse move while nothing is shown.
		if (*(int*)((ulong)b + 364L) != 0)
		{
			ResourceList_HideToolTip(b);
		}
		// The base handler runs whether or not the tooltip was hidden, so default mouse handling
		// is never skipped.
		gkn((CWnd*)(void*)b, nFlags, point);
	}

	internal static unsafe void ResourceList_OnListNotify(CResourceList* b, tagNMHDR* pNMHDR, int* pResult)
	{
		if (*(int*)((ulong)b + 364L) != 0)
		{
			ResourceList_HideToolTip(b);
		}
		*pResult = 0;
	}

	internal static unsafe int ResourceList_PreTranslateMessage(CResourceList* b, tagMSG* pMsg)
	{
		// The message is routed to the tooltip member at offset 536 only while the flag at 364 is
		// set. It is then always passed to gkp, whose result is returned.
		if (*(int*)((ulong)b + 364L) != 0)
		{
			gmf((CToolTipCtrl*)((ulong)b + 536uL), pMsg);
			gmh((CToolTipCtrl*)((ulong)b + 536uL));
		}
		int result = gkp((CWnd*)(void*)b, pMsg);
		return result;
	}

	internal static unsafe void ResourceList_HideToolTip(CResourceList* b)
	{
		// Calls gmd with 0 on the tooltip at offset 536, then clears the flag at 364, so the three
		// handlers above stop calling this until something sets the flag again.
		gmd((CToolTipCtrl*)((ulong)b + 536uL), 0);
		*(int*)((ulong)b + 364L) = 0;
	}

	internal static unsafe void ResourceList_AssertValid(CResourceList* b)
	{
		gml((CCtrlView*)(void*)b);
	}

	internal static unsafe void ResourceList_Dump(CResourceList* b, CDumpContext* dc)
	{
		gmk((CCtrlView*)(void*)b, dc);
	}

	internal static unsafe CLTUDoc* ResourceList_GetDocument(CResourceList* b)
	{
		// The document pointer is stored as a 32-bit int at offset 116 and cast back to a pointer.
		CLTUDoc* result = (CLTUDoc*)(*(int*)((ulong)b + 116L));
		return result;
	}

	internal static unsafe CFrameWnd* ResourceList_GetMainFrame(CResourceList* b)
	{
		CFrameWnd* result = (CFrameWnd*)(void*)AfxGetMainWnd();
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool String_Less(ATL.fi* str1, ATL.fi* str2)
	{
		int num;
		// Returns true only when gdd yields a negative value for str1 against the buffer gci
		// returns for str2. Zero or positive gives false.
		if (gdd(str1, gci((ATL.gv*)(void*)str2)) < 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = (byte)num != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool String_Greater(ATL.fi* str1, ATL.fi* str2)
	{
		int num;
		// Mirror of String_Less: true only for a positive gdd result, so equal inputs make both
		// functions return false.
		if (gdd(str1, gci((ATL.gv*)(void*)str2)) > 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = (byte)num != 0;
		return result;
	}

	internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		// Forwards to the ANSI SendMessageA and returns its result unchanged.
		int result = SendMessageA(hWnd, Msg, wParam, lParam);
		return result;
	}

	internal static unsafe int FormView_GetAccessibleChild(CFormView* b, tagVARIANT varChild, IDispatch** ppdispChild)
	{
		int result = gms((CWnd*)(void*)b, varChild, ppdispChild);
		return result;
	}

	internal static unsafe int FormView_GetAccessibleChildCount(CFormView* b, int* pcountChildren)
	{
		*pcountChildren = gmr((CWnd*)(void*)b);
		// The count is written through the out pointer and 0 is always returned, whatever gmr
		// produced.
		int result = 0;
		return result;
	}

	internal static unsafe int FormView_GetAccessibleName(CFormView* b, tagVARIANT varChild, char** pszName)
	{
		int result = gmt((CWnd*)(void*)b, varChild, pszName);
		return result;
	}

	internal static unsafe int FormView_AccessibleLocation(CFormView* b, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight, tagVARIANT varChild)
	{
		int result = gmu((CWnd*)(void*)b, varChild, pxLeft, pyTop, pcxWidth, pcyHeight);
		return result;
	}

	internal static unsafe int FormView_AccessibleHitTest(CFormView* b, int xLeft, int yTop, tagVARIANT* pvarChild)
	{
		int result = gmv((CWnd*)(void*)b, xLeft, yTop, pvarChild);
		return result;
	}

	internal static unsafe uint ControlResource_GetStyle(CControlResource* b)
	{
		// Style and extended style are adjacent uints at offsets 32 and 36 of the control
		// resource.
		uint result = *(uint*)((ulong)b + 32L);
		return result;
	}

	internal static unsafe uint ControlResource_GetExStyle(CControlResource* b)
	{
		uint result = *(uint*)((ulong)b + 36L);
		return result;
	}

	internal static unsafe CRuntimeClass* GetBaseRuntimeClass()
	{
		CRuntimeClass* result = gna();
		return result;
	}

	internal static unsafe void ResourceView_DoDataExchange(CResourceView* b, CDataExchange* pDX)
	{
		// The base exchange runs first. Control IDs 1011 and 1012 are then bound to the member
		// windows at offsets 200 and 316. Offset 316 is the window that OnInitialUpdate,
		// RefreshEdit and SetFont treat as the edit control.
		gcn((CWnd*)(void*)b, pDX);
		DDX_Control(pDX, 1011, (CWnd*)((ulong)b + 200uL));
		DDX_Control(pDX, 1012, (CWnd*)((ulong)b + 316uL));
	}

	internal static unsafe AFX_MSGMAP* ResourceView_GetMessageMap(CResourceView* b)
	{
		AFX_MSGMAP* result = fpp();
		return result;
	}

	internal static unsafe int ResourceView_PreCreateWindow(CResourceView* b, tagCREATESTRUCTA* cs)
	{
		int result = gkf((CView*)(void*)b, cs);
		return result;
	}

	internal static unsafe void ResourceView_OnInitialUpdate(CResourceView* b)
	{
		// After the base initial update, every child is hidden and gnj is called on the edit with
		// 1023. The field at 448 is then reset to 0.
		gnf((CFormView*)(void*)b);
		ResourceView_ShowControls(b, 0);
		gnj((CEdit*)((ulong)b + 316uL), 1023);
		*(int*)((ulong)b + 448L) = 0;
	}

	internal static unsafe void ResourceView_ShowControls(CResourceView* b, int bShow)
	{
		int nCmdShow;
		// bShow is mapped to the show command 5 when nonzero and 0 otherwise, and the same value
		// is applied to every child in the walk below.
		if (bShow != 0)
		{
			nCmdShow = 5;
		}
		else
		{
			nCmdShow = 0;
		}
		// Walks the chain that starts with gjm(b, 5) and continues with gjm(ptr, 2) until a null
		// is returned. With no children the loop body never runs.
		CWnd* ptr = gjm((CWnd*)(void*)b, 5u);
		while (ptr != null)
		{
			gdi(ptr, nCmdShow);
			ptr = gjm(ptr, 2u);
		}
	}

	internal static unsafe void ResourceView_EnableControls(CResourceView* b, int bEnable)
	{
		// Same child walk as ShowControls, but bEnable is passed straight to gdj for each window.
		CWnd* ptr = gjm((CWnd*)(void*)b, 5u);
		while (ptr != null)
		{
			gdj(ptr, bEnable);
			ptr = gjm(ptr, 2u);
		}
	}

	internal static unsafe void ResourceView_OnSize(CResourceView* b, uint nType, int cx, int cy)
	{
		gey((CWnd*)(void*)b, nType, cx, cy);
	}

	internal static unsafe HBRUSH__* ResourceView_OnCtlColor(CResourceView* b, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		HBRUSH__* result;
		// nCtlColor 4 always gets the brush stored at offset 192, without looking at which control
		// asked.
		if (4u == nCtlColor)
		{
			result = (HBRUSH__*)(*(int*)((ulong)b + 192L));
		}
		else
		{
			int num = gde((CWnd*)(void*)pWnd);
			// Control IDs are rebased on 1011, so 1011 and 1012 become cases 0 and 1, and 1013 and
			// 1014 become cases 2 and 3. Any other ID falls through to the base handler gdk.
			num -= 1011;
			switch (num)
			{
			case 0:
			case 1:
				// For IDs 1011 and 1012, gjx is called on the DC with 1 and the brush at offset
				// 196 is returned.
				gjx((CDC*)(void*)pDC, 1);
				result = (HBRUSH__*)(*(int*)((ulong)b + 196L));
				break;
			case 2:
			case 3:
				result = (HBRUSH__*)(*(int*)((ulong)b + 192L));
				break;
			default:
				result = gdk((CWnd*)(void*)b, pDC, pWnd, nCtlColor);
				break;
			}
		}
		return result;
	}

	internal static unsafe void ResourceView_RefreshEdit(CResourceView* b)
	{
		// Calls geu with 1, then gfz, on the edit at offset 316, in that order.
		geu((CWnd*)((ulong)b + 316uL), 1);
		gfz((CWnd*)((ulong)b + 316uL));
	}

	internal static unsafe void ResourceView_OnCommandRange(CResourceView* b, uint uID)
	{
		// The command ID is not used. Both command handlers end in the same gng call on the form
		// view.
		ResourceView_CallBase(b);
	}

	internal static unsafe void ResourceView_OnCommand(CResourceView* b)
	{
		ResourceView_CallBase(b);
	}

	internal static unsafe void ResourceView_CallBase(CResourceView* b)
	{
		gng((CFormView*)(void*)b);
	}

	internal static unsafe void FontDialog_Dispose(CFontDialog* b)
	{
		foz((CCommonDialog*)(void*)b);
	}

	internal static unsafe void ResourceView_SetFont(CResourceView* b, CmxFont* pFont)
	{
		int num;
		// A non-null pFont is copied into the member font at 432. With null, the font gkk reports
		// for the control at 200 is copied instead, so the member is never left unset by this
		// call.
		if (pFont != null)
		{
			fsi((CmxFont*)((ulong)b + 432uL), (CFont*)(void*)pFont);
		}
		else
		{
			CFont* ptr = gkk((CWnd*)((ulong)b + 200uL));
			fsi((CmxFont*)((ulong)b + 432uL), ptr);
		}
		// The int at 436, inside the member font object, decides whether gdj gets 1 or 0 for the
		// window gcl returns for ID 1026. This is the same gdj that EnableControls uses.
		if (*(int*)((ulong)b + 436L) != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		gdj((CWnd*)(void*)gcl((CWnd*)(void*)b, 1026), num);
		// The member font is then applied to the edit at 316 with 1 as the last argument.
		gjj((CWnd*)((ulong)b + 316uL), (CFont*)((ulong)b + 432uL), 1);
	}

	internal static unsafe void ResourceView_GetFont(CResourceView* b, CmxFont* pFont)
	{
		// Copies the member font at 432 out to the caller. A null pFont does nothing.
		if (pFont != null)
		{
			fsi((CmxFont*)(void*)pFont, (CFont*)((ulong)b + 432uL));
		}
	}

	internal static unsafe void ResourceView_AssertValid(CResourceView* b)
	{
		gnd((CFormView*)(void*)b);
	}

	internal static unsafe void ResourceView_Dump(CResourceView* b, CDumpContext* dc)
	{
		gne((CFormView*)(void*)b, dc);
	}

	internal static unsafe CFrameWnd* ResourceView_GetMainFrame(CResourceView* b)
	{
		CFrameWnd* result = (CFrameWnd*)(void*)AfxGetMainWnd();
		return result;
	}

	internal static unsafe int UnlockResource(void* hResData)
	{
		// Does no work and always returns 0.
		return 0;
	}

	internal static unsafe AFX_MSGMAP* DynamicSplitter_GetMessageMap(CmxDynamicSplitter* b)
	{
		AFX_MSGMAP* result = fsk();
		return result;
	}

	internal static unsafe uint Attributes_GetFrameColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 28L);
		return result;
	}

	internal static unsafe uint Attributes_GetDisabledTextColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 52L);
		return result;
	}

	internal static unsafe eDisabledTextStyle Attributes_GetDisabledTextStyle(CmxAttributes* b)
	{
		eDisabledTextStyle result = (eDisabledTextStyle)(*(int*)((ulong)b + 56L));
		return result;
	}

	internal static unsafe uint Attributes_GetSelectedTextColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 48L);
		return result;
	}

	internal static unsafe uint Attributes_GetLightColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 32L);
		return result;
	}

	internal static unsafe uint Attributes_GetHighlightColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 36L);
		return result;
	}

	internal static unsafe uint Attributes_GetShadowColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 40L);
		return result;
	}

	internal static unsafe uint Attributes_GetDarkShadowColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 44L);
		return result;
	}

	/// <summary>
	/// Text colour and text background are stored at 16 and 20 and read back by
	/// Attributes_GetTextColor and Attributes_GetTextBkColor.
	/// </summary>
	internal static unsafe void Attributes_SetTextColor(CmxAttributes* b, uint rgbColor)
	{
		*(int*)((ulong)b + 16L) = (int)rgbColor;
	}

	internal static unsafe void Attributes_SetTextBkColor(CmxAttributes* b, uint rgbColor)
	{
		*(int*)((ulong)b + 20L) = (int)rgbColor;
	}

	internal static unsafe void Attributes_SetDisabledTextColor(CmxAttributes* b, uint rgbColor)
	{
		*(int*)((ulong)b + 52L) = (int)rgbColor;
	}

	internal static unsafe void Attributes_SetDisabledTextStyle(CmxAttributes* b, eDisabledTextStyle style)
	{
		*(int*)((ulong)b + 56L) = (int)style;
	}

	internal static unsafe void Attributes_SetSelectedTextColor(CmxAttributes* b, uint rgbColor)
	{
		*(int*)((ulong)b + 48L) = (int)rgbColor;
	}

	internal static unsafe uint Attributes_GetBkColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 8L);
		return result;
	}

	internal static unsafe uint Attributes_GetForeColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 12L);
		return result;
	}

	internal static unsafe uint Attributes_GetTextColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 16L);
		return result;
	}

	internal static unsafe uint Attributes_GetTextBkColor(CmxAttributes* b)
	{
		uint result = *(uint*)((ulong)b + 20L);
		return result;
	}

	internal static unsafe uint Attributes_GetBorderColor(CmxAttributes* b, e_BorderColor eBorderColor)
	{
		uint result;
		// Indices 6 and above return a fixed colour constant. Indices 0 to 5 read a table of uints
		// that starts at offset 60, so index 2 reads offset 60 + 2*4 = 68.
		if (6 <= (int)eBorderColor)
		{
			result = 13172735u;
		}
		else
		{
			result = *(uint*)(ulong)((long)b + 60L + (long)eBorderColor * 4L);
		}
		return result;
	}

	internal static unsafe int Attributes_SetBkColor(CmxAttributes* b, uint bkColor)
	{
		// The old brush handle at offset 4 is deleted first. A new solid brush is created only if
		// that deletion reports success. The colour value at 8 is updated either way, and 1 is
		// always returned.
		if (DeleteObject((void*)(*(int*)((ulong)b + 4L))) != 0)
		{
			*(int*)((ulong)b + 4L) = (int)CreateSolidBrush(bkColor);
		}
		*(int*)((ulong)b + 8L) = (int)bkColor;
		return 1;
	}

	internal static unsafe void Attributes_SetFont(CmxAttributes* b, int nFontSize, int bFontBold, int bFontItalic, int nFontCharSet, sbyte* szFontName)
	{
		*(int*)((ulong)b + 184L) = nFontSize;
		*(int*)((ulong)b + 192L) = bFontBold;
		*(int*)((ulong)b + 196L) = bFontItalic;
		// The face name is passed to gcv for the member at 188, between the size at 184 and the
		// bold flag at 192. The italic flag goes to 196 and the character set to 200.
		gcv((ATL.fi*)((ulong)b + 188uL), szFontName);
		*(int*)((ulong)b + 200L) = nFontCharSet;
	}

	internal static unsafe void Attributes_SetButtonTextShadowColor(CmxAttributes* b, uint rgbColor)
	{
		*(int*)((ulong)b + 124L) = (int)rgbColor;
	}

	internal static unsafe void Attributes_SetButtonTextShadowOffset(CmxAttributes* b, int nTextShadowOffset)
	{
		*(int*)((ulong)b + 152L) = nTextShadowOffset;
	}

	internal static unsafe void Attributes_SetButtonShadeColors(CmxAttributes* b, uint rgbColorHi, uint rgbColorMid, uint rgbColorLow)
	{
		*(int*)((ulong)b + 128L) = (int)rgbColorHi;
		*(int*)((ulong)b + 132L) = (int)rgbColorMid;
		*(int*)((ulong)b + 136L) = (int)rgbColorLow;
	}

	/// <summary>
	/// The storage order differs from the parameter order: pressed colour at 92, mouse-in colour at
	/// 96 and normal colour at 100.
	/// </summary>
	internal static unsafe void Attributes_SetButtonColors(CmxAttributes* b, uint rgbColor, uint rgbPressedColor, uint rgbColorMouseIn)
	{
		*(int*)((ulong)b + 92L) = (int)rgbPressedColor;
		*(int*)((ulong)b + 100L) = (int)rgbColor;
		*(int*)((ulong)b + 96L) = (int)rgbColorMouseIn;
	}

	/// <summary>
	/// The text colour goes to 104, and the icon colour goes further along to 148, next to the
	/// shadow offset at 152.
	/// </summary>
	internal static unsafe void Attributes_SetButtonTextColors(CmxAttributes* b, uint rgbColorText, uint rgbColorIcon)
	{
		*(int*)((ulong)b + 104L) = (int)rgbColorText;
		*(int*)((ulong)b + 148L) = (int)rgbColorIcon;
	}

	internal static unsafe void Attributes_SetButtonBorderColor(CmxAttributes* b, uint rgbColor)
	{
		*(int*)((ulong)b + 108L) = (int)rgbColor;
	}

	internal static unsafe void Attributes_SetButtonFocusColor(CmxAttributes* b, uint rgbColor)
	{
		*(int*)((ulong)b + 112L) = (int)rgbColor;
	}

	internal static unsafe void Attributes_SetButtonEdgeColors(CmxAttributes* b, uint rgbColorHl, uint rgbColorSh)
	{
		*(int*)((ulong)b + 140L) = (int)rgbColorHl;
		*(int*)((ulong)b + 144L) = (int)rgbColorSh;
	}

	internal static unsafe uint GetPrivateProfileSectionNames(sbyte* lpszReturnBuffer, uint nSize, sbyte* lpFileName)
	{
		uint result = GetPrivateProfileSectionNamesA(lpszReturnBuffer, nSize, lpFileName);
		return result;
	}

	internal static unsafe uint GetPrivateProfileInt(sbyte* lpAppName, sbyte* lpKeyName, int nDefault, sbyte* lpFileName)
	{
		uint result = GetPrivateProfileIntA(lpAppName, lpKeyName, nDefault, lpFileName);
		return result;
	}

	internal static unsafe uint Dib_GetHeight(CmxDib* b)
	{
		uint result = *(uint*)((ulong)b + 12L);
		return result;
	}

	internal static unsafe uint Dib_GetWidth(CmxDib* b)
	{
		uint result = *(uint*)((ulong)b + 8L);
		return result;
	}

	internal static unsafe uint Dib_GetImageSize(CmxDib* b)
	{
		uint result = *(uint*)((ulong)b + 44L);
		return result;
	}

	internal static unsafe CmxString* String_Assign(CmxString* b, sbyte* str)
	{
		String_AssignCopy(b, (int)strlen(str), str);
		CmxString* result = b;
		return result;
	}

	internal static unsafe uint ButtonProp_GetPressedColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 4L);
		return result;
	}

	internal static unsafe uint ButtonProp_GetMouseInColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 8L);
		return result;
	}

	internal static unsafe uint ButtonProp_GetColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 12L);
		return result;
	}

	internal static unsafe uint ButtonProp_GetTextColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 16L);
		return result;
	}

	internal static unsafe uint ButtonProp_GetBorderColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 20L);
		return result;
	}

	internal static unsafe uint ButtonProp_GetFocusColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 24L);
		return result;
	}

	internal static unsafe uint ButtonProp_GetHighlightColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 52L);
		return result;
	}

	internal static unsafe uint ButtonProp_GetShadowColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 56L);
		return result;
	}

	internal static unsafe uint ButtonProp_GetTextShadowColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 36L);
		return result;
	}

	internal static unsafe uint ButtonProp_GetIconColor(CmxAttributes.CButtonProp* b)
	{
		uint result = *(uint*)((ulong)b + 60L);
		return result;
	}

	internal static unsafe int ButtonProp_GetTextShadowOffset(CmxAttributes.CButtonProp* b)
	{
		int result = *(int*)((ulong)b + 64L);
		return result;
	}

	internal static unsafe int ButtonProp_GetShadeEffect(CmxAttributes.CButtonProp* b)
	{
		int result = *(int*)((ulong)b + 80L);
		return result;
	}

	internal static unsafe int ButtonProp_GetHighlight(CmxAttributes.CButtonProp* b)
	{
		int result = *(int*)((ulong)b + 88L);
		return result;
	}

	internal static unsafe int ButtonProp_GetColoring(CmxAttributes.CButtonProp* b)
	{
		int result = *(int*)((ulong)b + 92L);
		return result;
	}

	internal static unsafe int ButtonProp_GetGranularity(CmxAttributes.CButtonProp* b)
	{
		int result = *(int*)((ulong)b + 84L);
		return result;
	}

	internal static unsafe int ButtonProp_GetTextAlign(CmxAttributes.CButtonProp* b)
	{
		int result = *(int*)((ulong)b + 96L);
		return result;
	}

	internal static unsafe int ButtonProp_GetCornerRadius(CmxAttributes.CButtonProp* b)
	{
		int result = *(int*)((ulong)b + 104L);
		return result;
	}

	internal static unsafe int ButtonProp_GetCornerStyle(CmxAttributes.CButtonProp* b)
	{
		int result = *(int*)((ulong)b + 108L);
		return result;
	}

	internal static unsafe int ButtonProp_GetBorderWidth(CmxAttributes.CButtonProp* b)
	{
		int result = *(int*)((ulong)b + 112L);
		return result;
	}

	internal static unsafe void ShadeButton_SetAttributes(CmxShadeButton* b, CmxAttributes* pAttributes)
	{
		*(int*)((ulong)b + 780L) = (int)(ulong)pAttributes;
	}

	internal static unsafe void ShadeButton_SetChecked(CmxShadeButton* b)
	{
		*(int*)((ulong)b + 140L) = 1;
	}

	internal static unsafe void ShadeButton_ClearChecked(CmxShadeButton* b)
	{
		*(int*)((ulong)b + 140L) = 0;
	}

	internal static void SetHalfScale()
	{
		// Halves dub into dtz. For example, a dub of 3.0 gives a dtz of 1.5. dub itself is left
		// unchanged.
		dtz = dub * 0.5;
	}

	internal static unsafe void String_Destroy(CmxString* b)
	{
		gck((ATL.fi*)(void*)b);
	}

	internal static unsafe AFX_MSGMAP* ShadeButton_GetMessageMap(CmxShadeButton* b)
	{
		AFX_MSGMAP* result = fvk();
		return result;
	}

	internal static unsafe tagLOGFONTA* ShadeButton_GetLogFont(CmxShadeButton* b)
	{
		// The LOGFONT pointer is kept as a 32-bit int at offset 124 and cast back on read.
		tagLOGFONTA* result = (tagLOGFONTA*)(*(int*)((ulong)b + 124L));
		return result;
	}

	internal static unsafe void ShadeButton_SetStyle(CmxShadeButton* b, uint nStyle, int bRedraw)
	{
		int num;
		// Bit 0x1000 of nStyle sets the byte at 137. Bit 0x8000 sets the byte at 724, the same
		// byte that ShadeButton_SetFlat writes as a bool.
		if ((nStyle & 0x1000) != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		*(sbyte*)((ulong)b + 137L) = (sbyte)num;
		if ((nStyle & 0x8000) != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		*(sbyte*)((ulong)b + 724L) = (sbyte)num;
		// The mode at 144 becomes 2 when both low bits (3) are set or when it already holds bit 2,
		// and 4 for bits 1 and 8 (9) or an existing bit 4. A mode already at 2 or 4 therefore
		// keeps it. For example, nStyle 0x1003 on a fresh button gives 137=1, 724=0 and mode 2.
		// Otherwise the mode becomes 0, byte 137 is forced to 1 and the hover byte at 136 is
		// cleared.
		if ((nStyle & 3) == 3 || (*(int*)((ulong)b + 144L) & 2) == 2)
		{
			*(int*)((ulong)b + 144L) = 2;
		}
		else if ((nStyle & 9) == 9 || (*(int*)((ulong)b + 144L) & 4) == 4)
		{
			*(int*)((ulong)b + 144L) = 4;
		}
		else
		{
			*(int*)((ulong)b + 144L) = 0;
			*(sbyte*)((ulong)b + 137L) = 1;
			*(sbyte*)((ulong)b + 136L) = 0;
		}
		// When the byte at 137 ends up 0, the int at 680 is reset. Since the fallback branch
		// forces 137 to 1, this can only happen in modes 2 or 4.
		if (*(byte*)((ulong)b + 137L) == 0)
		{
			*(int*)((ulong)b + 680L) = 0;
		}
		// Redraw happens only on request, via geu with 1.
		if (bRedraw != 0)
		{
			geu((CWnd*)(void*)b, 1);
		}
	}

	internal static unsafe void ShadeButton_SetTextAlign(CmxShadeButton* b, uint nTextAlign)
	{
		// 256 is stored as 0 and 512 as 2. Every other value, including 0, is stored as 1.
		switch (nTextAlign)
		{
		case 256u:
			*(int*)((ulong)b + 716L) = 0;
			break;
		case 512u:
			*(int*)((ulong)b + 716L) = 2;
			break;
		default:
			*(int*)((ulong)b + 716L) = 1;
			break;
		}
	}

	internal static unsafe void ShadeButton_SetFlat(CmxShadeButton* b, [MarshalAs(UnmanagedType.U1)] bool bFlag)
	{
		*(bool*)((ulong)b + 724L) = bFlag;
	}

	internal static unsafe uint ShadeButton_SetPressedColor(CmxShadeButton* b, uint color)
	{
		uint result;
		// Each colour setter returns the previous value, so a caller can restore it later.
		uint num = *(uint*)((ulong)b + 640L);
		*(int*)((ulong)b + 640L) = (int)color;
		result = num;
		return result;
	}

	internal static unsafe uint ShadeButton_SetColor(CmxShadeButton* b, uint color)
	{
		uint result;
		uint num = *(uint*)((ulong)b + 636L);
		*(int*)((ulong)b + 636L) = (int)color;
		result = num;
		return result;
	}

	internal static unsafe uint ShadeButton_SetMouseInColor(CmxShadeButton* b, uint color)
	{
		uint result;
		uint num = *(uint*)((ulong)b + 648L);
		*(int*)((ulong)b + 648L) = (int)color;
		result = num;
		return result;
	}

	internal static unsafe void ShadeButton_SetTextColors(CmxShadeButton* b, uint colorText, uint colorIcon)
	{
		*(int*)((ulong)b + 644L) = (int)colorText;
		*(int*)((ulong)b + 672L) = (int)colorIcon;
	}

	internal static unsafe void ShadeButton_SetTextShadow(CmxShadeButton* b, int nOffset, uint color)
	{
		*(int*)((ulong)b + 652L) = (int)color;
		*(int*)((ulong)b + 676L) = nOffset;
	}

	internal static unsafe void ShadeButton_SetDisabledText(CmxShadeButton* b, uint color, eDisabledTextStyle style)
	{
		*(int*)((ulong)b + 656L) = (int)color;
		*(int*)((ulong)b + 660L) = (int)style;
	}

	internal static unsafe void ShadeButton_SetEdgeColors(CmxShadeButton* b, uint colorHl, uint colorSh)
	{
		*(int*)((ulong)b + 664L) = (int)colorHl;
		*(int*)((ulong)b + 668L) = (int)colorSh;
	}

	internal static unsafe void ShadeButton_DrawEdge(CmxShadeButton* b, CDC* pDC, tagRECT* pRect, int bSunken, int bDisabled)
	{
		// Sunken edges swap the two colours set by SetEdgeColors, passing shadow (668) then
		// highlight (664) to gos. Raised edges pass them in the other order. bDisabled is not
		// read.
		if (bSunken != 0)
		{
			gos((CDC*)(void*)pDC, (tagRECT*)(void*)pRect, *(uint*)((ulong)b + 668L), *(uint*)((ulong)b + 664L));
		}
		else
		{
			gos((CDC*)(void*)pDC, (tagRECT*)(void*)pRect, *(uint*)((ulong)b + 664L), *(uint*)((ulong)b + 668L));
		}
	}

	internal static unsafe int ShadeButton_OnEraseBkgnd(CmxShadeButton* b, CDC* pDC)
	{
		// Returns 1 without painting anything.
		return 1;
	}

	internal static unsafe int ShadeButton_OnResetPressed(CmxShadeButton* b, uint wParam, int lParam)
	{
		int result;
		// The redraw happens only when the byte at 484 was set. It is cleared before geu runs, and
		// 0 is returned in both cases.
		if (*(byte*)((ulong)b + 484L) == 0)
		{
			result = 0;
		}
		else
		{
			*(sbyte*)((ulong)b + 484L) = 0;
			geu((CWnd*)(void*)b, 1);
			result = 0;
		}
		return result;
	}

	internal static unsafe int ShadeButton_OnMouseLeave(CmxShadeButton* b, uint wParam, int lParam)
	{
		// Only acts if the hover byte at 136 is set, so repeated leave messages cause one redraw
		// at most.
		if (*(byte*)((ulong)b + 136L) != 0)
		{
			*(sbyte*)((ulong)b + 136L) = 0;
			// The int at 520 (tooltip member at 488 plus 32) must be nonzero before gmg is called
			// with the buffer that gci gives for the string at 128.
			if (*(int*)((ulong)b + 488L + 32L) != 0)
			{
				gmg((CToolTipCtrl*)((ulong)b + 488uL), gci((ATL.gv*)((ulong)b + 128uL)), (CWnd*)(void*)b, 0u);
			}
			geu((CWnd*)(void*)b, 1);
		}
		return 0;
	}

	internal static unsafe void ShadeButton_OnKeyDown(CmxShadeButton* b, uint nChar, uint nRepCnt, uint nFlags)
	{
		// Keys are swallowed while the int at 140 (set by Check, cleared by Uncheck) is nonzero.
		// Key code 32 is also swallowed. Only the remaining keys reach gnq.
		if (*(int*)((ulong)b + 140L) != 0)
		{
			return;
		}
		if (nChar == 32)
		{
			return;
		}
		gnq((CWnd*)(void*)b, nChar, nRepCnt, nFlags);
	}

	internal static unsafe int ShadeButton_OnGetHover(CmxShadeButton* b, uint wParam, int lParam)
	{
		return *(byte*)((ulong)b + 136L);
	}

	internal static unsafe uint ShadeButton_OnGetDlgCode(CmxShadeButton* b)
	{
		uint result;
		// Modes 9 and 4 return 64 directly and skip gnn. ShadeButton_SetStyle in this file only
		// stores 2, 4 or 0 in that field.
		if (*(int*)((ulong)b + 144L) == 9 || *(int*)((ulong)b + 144L) == 4)
		{
			result = 64u;
		}
		else
		{
			result = gnn((CWnd*)(void*)b);
		}
		return result;
	}

	internal static unsafe void ShadeButton_Check(CmxShadeButton* b)
	{
		// gns is called first and then the local flag at 140 is set, so the button's own state and
		// the key-handling flag in OnKeyDown change together.
		gns((CButton*)(void*)b, 1);
		ShadeButton_SetChecked(b);
	}

	internal static unsafe void ShadeButton_Uncheck(CmxShadeButton* b)
	{
		gns((CButton*)(void*)b, 0);
		ShadeButton_ClearChecked(b);
	}

	internal static unsafe void ShadeButton_DrawTopLeftCorner(CmxShadeButton* b, CDC* pDC, int nRadius, uint crBright, uint crDark)
	{
		// Bit 1 of the corner mask at 776 selects a circular top-left corner, and bits 2, 4 and 8
		// do the same for top-right, bottom-left and bottom-right. The four anchor points are
		// 8-byte CPoints at 732, 740, 748 and 756.
		if ((*(int*)((ulong)b + 776L) & 1) != 0)
		{
			DrawCircleTopLeft((CDC*)(void*)pDC, *(CPoint*)((ulong)b + 732L), nRadius, crBright, crDark);
		}
		else
		{
			DrawTopLeftEdge((CDC*)(void*)pDC, *(CPoint*)((ulong)b + 732L), nRadius, crBright, crDark);
		}
	}

	internal static unsafe void ShadeButton_DrawBottomLeftCorner(CmxShadeButton* b, CDC* pDC, int nRadius, uint crBright, uint crDark)
	{
		if ((*(int*)((ulong)b + 776L) & 4) != 0)
		{
			DrawCircleBottomLeft((CDC*)(void*)pDC, *(CPoint*)((ulong)b + 748L), nRadius, crBright, crDark);
		}
		else
		{
			DrawBottomLeftEdge((CDC*)(void*)pDC, *(CPoint*)((ulong)b + 748L), nRadius, crBright, crDark);
		}
	}

	internal static unsafe void ShadeButton_DrawTopRightCorner(CmxShadeButton* b, CDC* pDC, int nRadius, uint crBright, uint crDark)
	{
		if ((*(int*)((ulong)b + 776L) & 2) != 0)
		{
			DrawCircleTopRight((CDC*)(void*)pDC, *(CPoint*)((ulong)b + 740L), nRadius, crBright, crDark);
		}
		else
		{
			DrawTopRightEdge((CDC*)(void*)pDC, *(CPoint*)((ulong)b + 740L), nRadius, crBright, crDark);
		}
	}

	internal static unsafe void ShadeButton_DrawBottomRightCorner(CmxShadeButton* b, CDC* pDC, int nRadius, uint crBright, uint crDark)
	{
		if ((*(int*)((ulong)b + 776L) & 8) != 0)
		{
			DrawCircleBottomRight((CDC*)(void*)pDC, *(CPoint*)((ulong)b + 756L), nRadius, crBright, crDark);
		}
		else
		{
			DrawBottomRightEdge((CDC*)(void*)pDC, *(CPoint*)((ulong)b + 756L), nRadius, crBright, crDark);
		}
	}

	internal static unsafe void Recorder_GetFileVersion(CmxRecorder* b, uint* nSELMEVIAFileVersion)
	{
		*(int*)(void*)nSELMEVIAFileVersion = *(int*)((ulong)b + 264L);
	}

	internal static unsafe void Recorder_FreeLibraries(CmxRecorder* b)
	{
		// Each module handle, at offsets 0 and 4, is freed only when nonzero and then zeroed. A
		// second call therefore frees nothing again.
		if (*(int*)(void*)b != 0)
		{
			FreeLibrary((HINSTANCE__*)(*(int*)(void*)b));
			*(int*)(void*)b = 0;
		}
		if (*(int*)((ulong)b + 4L) != 0)
		{
			FreeLibrary((HINSTANCE__*)(*(int*)((ulong)b + 4L)));
			*(int*)((ulong)b + 4L) = 0;
		}
	}

	internal static unsafe void* Recorder_LoadResource(CmxRecorder* b, sbyte* lpResourceName, sbyte* lpResourceType)
	{
		HINSTANCE__* ptr = null;
		void* result = null;
		HRSRC__* ptr2 = null;
		ptr = (HINSTANCE__*)(*(int*)(void*)b);
		// The library at offset 0 is searched first. If it is absent or lacks the resource, the
		// application resource handle is searched instead.
		if (ptr != null)
		{
			ptr2 = FindResourceA(ptr, lpResourceName, lpResourceType);
		}
		if (ptr2 == null)
		{
			// ptr is replaced together with ptr2, so LoadResource always receives the module in
			// which the resource was actually found.
			ptr = AfxGetResourceHandle();
			ptr2 = FindResourceA(ptr, lpResourceName, lpResourceType);
		}
		if (ptr2 != null)
		{
			result = LoadResource(ptr, ptr2);
		}
		return result;
	}

	internal static unsafe int Recorder_LoadString(CmxRecorder* b, uint nID, sbyte* lpszBuf, int nMaxBuf)
	{
		int num = 0;
		// The library at offset 0 is tried first. A zero count, meaning failure or an empty
		// string, falls back to AfxGetResourceHandle.
		if (*(int*)(void*)b != 0)
		{
			num = LoadStringA((HINSTANCE__*)(*(int*)(void*)b), nID, lpszBuf, nMaxBuf);
		}
		if (num == 0)
		{
			num = LoadStringA(AfxGetResourceHandle(), nID, lpszBuf, nMaxBuf);
		}
		// On total failure the first byte of lpszBuf is set to 0, so the caller gets an empty
		// string and a return of 0. lpszBuf must hold at least one byte.
		if (num == 0)
		{
			*(sbyte*)((ulong)lpszBuf + unchecked(1uL * 0uL)) = 0;
		}
		return num;
	}

	internal static unsafe int Recorder_LoadStringFromLibraries(CmxRecorder* b, uint nID, sbyte* lpszBuf, int nMaxBuf)
	{
		int num = 0;
		if (*(int*)(void*)b != 0)
		{
			num = LoadStringA((HINSTANCE__*)(*(int*)(void*)b), nID, lpszBuf, nMaxBuf);
		}
		// Unlike Recorder_LoadString, this tries the two stored libraries at offsets 0 and 4 and
		// never falls back to the application's resource handle.
		if (num == 0 && *(int*)((ulong)b + 4L) != 0)
		{
			num = LoadStringA((HINSTANCE__*)(*(int*)((ulong)b + 4L)), nID, lpszBuf, nMaxBuf);
		}
		if (num == 0)
		{
			*(sbyte*)((ulong)lpszBuf + unchecked(1uL * 0uL)) = 0;
		}
		return num;
	}

	internal static unsafe CmxString* String_Construct(CmxString* b)
	{
		gcj((ATL.fi*)(void*)b);
		return b;
	}

	[SpecialName]
	internal static unsafe CmxString* String_Construct(CmxString* b, CmxString* stringSrc)
	{
		// Each overload forwards its arguments to the matching gcj overload and returns b, so
		// construction can be chained.
		gcj((ATL.fi*)(void*)b, (ATL.fi*)(void*)stringSrc);
		return b;
	}

	internal static unsafe CmxString* String_Construct(CmxString* b, sbyte ch, int nRepeat)
	{
		gcj((ATL.fi*)(void*)b, ch, nRepeat);
		return b;
	}

	internal static unsafe CmxString* String_Construct(CmxString* b, sbyte* lpch, int nLength)
	{
		gcj((ATL.fi*)(void*)b, lpch, nLength);
		return b;
	}

	internal static unsafe CmxString* String_Construct(CmxString* b, byte* psz)
	{
		gcj((ATL.fi*)(void*)b, psz);
		return b;
	}

	internal static unsafe CmxString* String_Construct(CmxString* b, char* lpsz)
	{
		gcj((ATL.fi*)(void*)b, lpsz);
		return b;
	}

	internal static unsafe CmxString* String_Construct(CmxString* b, sbyte* lpsz)
	{
		gcj((ATL.fi*)(void*)b, lpsz);
		return b;
	}

	internal static unsafe void String_AssignCopy(CmxString* b, int nSrcLen, sbyte* lpszSrcData)
	{
		// ggm supplies the target buffer for nSrcLen characters. The copy writes nSrcLen bytes
		// plus a terminating zero at index nSrcLen, so "abc" fills indices 0 to 2 and writes the
		// zero at 3. gfx is then called with -1.
		sbyte* ptr = ggm((ATL.gv*)(void*)b, nSrcLen);
		memcpy(ptr, lpszSrcData, unchecked((uint)nSrcLen));
		*(sbyte*)((ulong)ptr + unchecked((ulong)nSrcLen)) = 0;
		gfx((ATL.gv*)(void*)b, -1);
	}

	internal static unsafe ushort Dib_GetBitCount(CmxDib* b)
	{
		ushort result = *(ushort*)((ulong)b + 18L);
		return result;
	}

	internal static unsafe ushort Dib_GetPaletteSize(CmxDib* b)
	{
		// The uint16 at 48 is multiplied by 4 and truncated to 16 bits. For example, 256 entries
		// give 1024, while 16384 entries would wrap to 0.
		ushort result = (ushort)(*(ushort*)((ulong)b + 48L) * 4);
		return result;
	}

	internal static unsafe int Dib_Draw(CmxDib* b, HDC__* pDC, int xoffset, int yoffset)
	{
		int result;
		// Drawing requires a non-null DC and a nonzero header pointer at offset 52. That pointer
		// is used as the BITMAPINFO, and fza(b) supplies the pixel data.
		if (*(int*)((ulong)b + 52L) != 0 && pDC != null)
		{
			sbyte* ptr = (sbyte*)(*(int*)((ulong)b + 52L));
			SetStretchBltMode(pDC, 3);
			SetDIBitsToDevice(pDC, xoffset, yoffset, *(uint*)((ulong)b + 8L), *(uint*)((ulong)b + 12L), 0, 0, 0u, *(uint*)((ulong)b + 12L), fza(b), (tagBITMAPINFO*)(void*)ptr, 0u);
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal static unsafe int Dib_StretchDraw(CmxDib* b, HDC__* pDC, int xoffset, int yoffset, int xsize, int ysize)
	{
		int result;
		if (*(int*)((ulong)b + 52L) != 0 && pDC != null)
		{
			sbyte* ptr = (sbyte*)(*(int*)((ulong)b + 52L));
			SetStretchBltMode(pDC, 3);
			// Scales the full source rectangle (0,0, width at 8, height at 12) into xsize by ysize
			// at the given offset. 1 is returned regardless of what StretchDIBits reports.
			StretchDIBits(pDC, xoffset, yoffset, xsize, ysize, 0, 0, *(int*)((ulong)b + 8L), *(int*)((ulong)b + 12L), fza(b), (tagBITMAPINFO*)(void*)ptr, 0u, 13369376u);
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}
}
