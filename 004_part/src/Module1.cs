/*
 * Reads and writes fields of native objects through raw pointers at fixed byte offsets, treating
 * each field as a 4-byte int and keeping handles and pointers in those ints. Recorder helpers look
 * up resources and strings first in a module handle held at the recorder's start, then in a
 * fallback module. Attribute helpers get and set colors, a brush and font settings in one shared
 * attribute block, where a getter reads the same offset its matching setter writes. Monitor
 * helpers wrap a handle kept at offset 4 and supply enumeration callbacks. Message box helpers
 * place boxes in one of 25 cascade slots and turn button presses into item codes by dialog type.
 * The remaining helpers build strings, read button and bitmap colors, and set a shade button's
 * style, colors and text layout.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;

using System.Runtime.CompilerServices;

unsafe partial class Module1
{
  /// <summary>
  /// Inputs whose signed value is zero or negative come back unchanged, so success stays 0 and a
  /// value that already has the high bit set is not wrapped again. Any other code keeps its low 16
  /// bits, gets the facility from bit 16 up and gets the failure bit: 534 (0x216) becomes
  /// 0x80070216.
  /// </summary>
  internal static int HRESULT_FROM_WIN32(uint x)
  {
    // 7 is FACILITY_WIN32
    return unchecked((int)((int)x <= 0 ? x : ((x & 0x0000FFFF) | (7u << 16) | 0x80000000)));
  }

  // Proto Type: PUBLIC int Multiply(uint32 *piResult, uint32 Left, uint32 Right);
  // Fails with ERROR_ARITHMETIC_OVERFLOW when the product does not fit in 32 bits
  internal static unsafe int Multiply(uint* piResult, uint iLeft, uint iRight) {
    // Both operands are widened to 64 bits so the product cannot wrap before it is compared; 65535
    // * 65537 = 4294967295 still fits, while 65536 * 65536 = 4294967296 is rejected.
    ulong product = ((ulong)iLeft) * ((ulong)iRight);
    if (product > uint.MaxValue)
      return HRESULT_FROM_WIN32(534);
    *piResult = (uint)product;
    // On the overflow path *piResult is left untouched, so callers need to check the return before
    // reading it.
    return 0;
  }

  // Proto Type: PUBLIC void PackedFileVersion(PCmxRecorder*pVideoRecorder, uint32 *nSELMEVIAFileVersion);
  // ==========================================================================================
  internal static unsafe void PackedFileVersion(CmxRecorder* pVideoRecorder, uint* nSELMEVIAFileVersion) {
    *(int*)nSELMEVIAFileVersion = *(int*)((byte*)pVideoRecorder + 264);
  }

  // Proto Type: PUBLIC void DestroyEncoder(PCmxRecorder*pVideoRecorder);
  // ==========================================================================================
  internal static unsafe void DestroyEncoder(CmxRecorder* pVideoRecorder) {
    // The recorder keeps two module handles at offsets 0 and 4; each is freed only when nonzero
    // and then set to 0, so a second call does not free the same handle again.
    if (*(int*)pVideoRecorder != 0) {
      FreeLibrary((HINSTANCE__*)(*(int*)pVideoRecorder));
      *(int*)pVideoRecorder = 0;
    }
    if (*(int*)((byte*)pVideoRecorder + 4) != 0) {
      FreeLibrary((HINSTANCE__*)(*(int*)((byte*)pVideoRecorder + 4)));
      *(int*)((byte*)pVideoRecorder + 4) = 0;
    }
  }

  // Proto Type: PUBLIC void *Cmx_FindAndLoadResource(PCmxRecorder*pVideoRecorder, PSZ lpResourceName, PSZ lpResourceType);
  // =======================================================================================================================
  internal static unsafe void* 
    Cmx_FindAndLoadResource(CmxRecorder* pVideoRecorder, sbyte* lpResourceName, sbyte* lpResourceType) {
    HINSTANCE__* hInst;
    HRSRC__* hRsrc;
    void* pRet = null;
    hRsrc = null;
    // The handle at offset 0 is searched first; when it is 0 the lookup goes straight to the
    // application's resource module.
    hInst = (HINSTANCE__*)(*(int*)pVideoRecorder);

    if( hInst!=null )
      hRsrc=FindResourceA(hInst, lpResourceName, lpResourceType);
    // Reached both when the first module had no handle and when it lacked the resource.
    if( hRsrc==null ){
      // try the internal set
      hInst=AfxGetResourceHandle();
      hRsrc=FindResourceA(hInst, lpResourceName, lpResourceType); 
    }
    if( hRsrc!=null ){	
      pRet=LoadResource(hInst, hRsrc);	
    }
    // Null when neither module holds the resource; LockResource is not called here, so the caller
    // gets the loaded handle as LoadResource returned it.
    return pRet;
  }

  //  Proto Type: 
  //  PUBLIC int Load_String( PCmxRecorder*pVideoRecorder,
  //      uint32 nID, sbyte* lpszBuf, int nMaxBuf )
  // ====================================================================	
  internal static unsafe int 
    Load_String(CmxRecorder* pVideoRecorder, uint nID, sbyte* lpszBuf, int nMaxBuf) {
    int iLen = 0;

    // The module at offset 0 is tried first, then the application's resource module; a zero length
    // from the first call, whether from a missing handle or a missing string, triggers the
    // fallback.
    if( *(int*)pVideoRecorder!=0 )
      iLen =LoadStringA((HINSTANCE__*)(*(int*)pVideoRecorder), nID, lpszBuf, nMaxBuf );
    if( iLen==0 )
      iLen =LoadStringA(AfxGetResourceHandle(), nID, lpszBuf, nMaxBuf );  
    // On total failure the buffer becomes an empty string, so lpszBuf needs at least one writable
    // byte even when nothing is found, and the 0 return tells the caller the lookup failed.
    if( iLen==0 ) /* Failed to find it */
      lpszBuf[0]=0;
    return iLen;
  }
  // Proto Type: 
  // PUBLIC int Cmx_LoadString( PCmxRecorder*pVideoRecorder,
  //      uint32 nID, sbyte* lpszBuf, int nMaxBuf )
  // ====================================================================	
  internal static unsafe int 
    Cmx_LoadString(CmxRecorder* pVideoRecorder, uint nID, sbyte* lpszBuf, int nMaxBuf) {
    int iLen = 0;
    // Unlike Load_String, the fallback is the second module handle at offset 4 rather than the
    // application's resource module, and it is skipped when that handle is 0.
    if( *(int*)pVideoRecorder!=0 )
      iLen =LoadStringA((HINSTANCE__*)(*(int*)pVideoRecorder), nID, lpszBuf, nMaxBuf );
    if( iLen==0 && *(int*)((byte*)pVideoRecorder + 4)!=0 )
      iLen =LoadStringA((HINSTANCE__*)(*(int*)((byte*)pVideoRecorder + 4)), nID, lpszBuf, nMaxBuf );
    // Same empty-string rule as Load_String: a zero return leaves lpszBuf holding only a
    // terminator.
    if( iLen==0 ) /* Failed to find it */
      lpszBuf[0]=0;
    return iLen;
  }

  public static unsafe sbyte* _tcsncpy(sbyte* _Dst, sbyte* _Source, uint _Count)
  {
    // _Count is handed to _mbsnbcpy as a byte count, not a character count, and the destination
    // pointer comes back cast to sbyte*.
    return (sbyte*)_mbsnbcpy((byte*)_Dst, (byte*)_Source, _Count);
  }
  // ============ Inline fn wrapper ==============
  // Proto Type: ARGB Cmx_MenuGetColor(CmxAttributes *pAttributes)
  // =============================================
  internal static unsafe uint Cmx_MenuGetColor(CmxAttributes* pAttributes) {
    // Attribute block layout as these accessors use it: 4 brush handle, 8 menu color, 12, 16 and
    // 20 menu selection colors, 28 the color read here, 32 to 44 the main colors, 48 selected
    // text, 52 menu background, 56 disabled text style, 60 onward border colors. Colors are kept
    // as signed ints and reinterpreted bit for bit as uint.
    return unchecked((uint)(*((int*)((byte*)pAttributes + 28))));
  }

  // ============ Inline fn wrapper ==============
  // Proto Type: ARGB Cmx_MenuGetColorBk(CmxAttributes *pAttributes)
  // =============================================
  internal static unsafe uint Cmx_MenuGetColorBk(CmxAttributes* pAttributes) {
    // Offset 52 is the slot Cmx_MenuSetColorBk writes.
    return unchecked((uint)(*((int*)((byte*)pAttributes + 52))));
  }

  // Proto Type: eDisabledTextStyle Cmx_MenuGetDisabledTextStyle(CmxAttributes *pAttributes)
  // ===========
  internal static unsafe eDisabledTextStyle Cmx_MenuGetDisabledTextStyle(CmxAttributes* pAttributes) {
    // The int at offset 56 is cast straight to the enum with no range check, so whatever
    // Cmx_MenuSetDisabledTextStyle stored comes back unchanged.
    return (eDisabledTextStyle)(*((int*)((byte*)pAttributes + 56)));
  }

  // ============ Inline fn wrapper ==============
  // Proto Type: ARGB Cmx_MenuGetSelectedClrTextColor(CmxAttributes *pAttributes) 
  // =============================================
  internal static unsafe uint Cmx_MenuGetSelectedClrTextColor(CmxAttributes* pAttributes) {
    // Offset 48 is paired with Cmx_MenuSetSelectedClrTextColor.
    return unchecked((uint)(*((int*)((byte*)pAttributes + 48))));
  }

  // ============ Inline fn wrapper ==============
  // Proto Type: ARGB Cmx_GetColorMain(CmxAttributes *pAttributes)
  // =============================================
  internal static unsafe uint Cmx_GetColorMain(CmxAttributes* pAttributes) {
    // Offsets 32, 36, 40 and 44 hold four consecutive main colors; this getter and the next three
    // read them in that order, matching the four Cmx_SetColorMain setters.
    return unchecked((uint)(*((int*)((byte*)pAttributes + 32))));
  }

  // Proto Type: ARGB 
  //  Cmx_GetColorMainHi(CmxAttributes *pAttributes)
  // =============================================
  internal static unsafe uint Cmx_GetColorMainHi(CmxAttributes* pAttributes) {
    return unchecked((uint)(*((int*)((byte*)pAttributes + 36))));
  }

  // Proto Type: ARGB  Cmx_GetColorMainLo(CmxAttributes *pAttributes)
  // =============================================
  internal static unsafe uint Cmx_GetColorMainLo(CmxAttributes* pAttributes) {
    return unchecked((uint)(*((int*)((byte*)pAttributes + 40))));
  }

  // Proto Type: ARGB 
  // Cmx_GetColorMainMouseIn(CmxAttributes *pAttributes) =============================================
  internal static unsafe uint Cmx_GetColorMainMouseIn(CmxAttributes* pAttributes) {
    return unchecked((uint)(*((int*)((byte*)pAttributes + 44))));
  }

  // ============ Inline fn wrapper ==============
  // Proto Type: //  Cmx_SetColorMenuSelect(CmxAttributes *pAttributes, 
  //                     ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_SetColorMenuSelect(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 12)) = unchecked((int)(rgbColor));
  }

  // Proto Type: //  Cmx_SetColorMenuSelectClrBack(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_SetColorMenuSelectClrBack(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 16)) = unchecked((int)(rgbColor));

  }
  // Proto Type: //  Cmx_SetColorMenuSelectClrText(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_SetColorMenuSelectClrText(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 20)) = unchecked((int)(rgbColor));

  }

  // Proto Type: //  Cmx_SetColorBorder(CmxAttributes *pAttributes, 
  // e_BorderColor eBorderColor, ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_SetColorBorder(CmxAttributes* pAttributes, e_BorderColor eBorderColor, uint rgbColor) {
    *((int*)((byte*)pAttributes + 60 + (int)eBorderColor * 4)) = unchecked((int)(rgbColor));
  }

  // ============ Inline fn wrapper ==============
  // Proto Type: //  Cmx_MenuSetColor(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_MenuSetColor(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 28)) = unchecked((int)(rgbColor));
  }

  // ============ Inline fn wrapper ==============
  // Proto Type: //  Cmx_MenuSetColorBk(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_MenuSetColorBk(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 52)) = unchecked((int)(rgbColor));
  }
  // Proto Type: //  Cmx_MenuSetDisabledTextStyle(CmxAttributes *pAttributes, eDisabledTextStyle style)
  // =============================================
  internal static unsafe void Cmx_MenuSetDisabledTextStyle(CmxAttributes* pAttributes, eDisabledTextStyle style) {
    *((int*)((byte*)pAttributes + 56)) = (int)style;
  }

  // ============ Inline fn wrapper ==============
  // Proto Type: //  Cmx_MenuSetSelectedClrTextColor(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_MenuSetSelectedClrTextColor(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 48)) = unchecked((int)(rgbColor));
  }


  // ============ Inline fn wrapper ==============
  // Proto Type: //  Cmx_SetColorMain(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // ============================================= 
  internal static unsafe void Cmx_SetColorMain(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 32)) = unchecked((int)(rgbColor));

  }

  // Proto Type: //  Cmx_SetColorMainHi(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_SetColorMainHi(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 36)) = unchecked((int)(rgbColor));

  }

  // Proto Type: //  Cmx_SetColorMainLo(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_SetColorMainLo(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 40)) = unchecked((int)(rgbColor));

  }

  // Proto Type: //  Cmx_SetColorMainMouseIn(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // =============================================
  internal static unsafe void Cmx_SetColorMainMouseIn(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 44)) = unchecked((int)(rgbColor));

  }

  // ============ Inline fn wrapper ==============
  // Proto Type://  Cmx_GetColorMenu(CmxAttributes *pAttributes)
  // =============================================
  internal static unsafe uint Cmx_GetColorMenu(CmxAttributes* pAttributes) {
    // Offset 8 holds the color last given to Cmx_SetColorMenu, kept next to the brush made from it
    // at offset 4.
    return unchecked((uint)(*((int*)((byte*)pAttributes + 8))));
  }

  // Proto Type: //  Cmx_GetColorMenuSelect(CmxAttributes *pAttributes)
  // =============================================
  internal static unsafe uint Cmx_GetColorMenuSelect(CmxAttributes* pAttributes) {
    // Offsets 12, 16 and 20 hold the selection color, its background and its text, written by the
    // matching Cmx_SetColorMenuSelect setters.
    return unchecked((uint)(*((int*)((byte*)pAttributes + 12))));
  }

  // Proto Type: //  Cmx_GetColorMenuSelectClrBack(CmxAttributes *pAttributes)
  // =============================================
  internal static unsafe uint Cmx_GetColorMenuSelectClrBack(CmxAttributes* pAttributes) {
    return unchecked((uint)(*((int*)((byte*)pAttributes + 16))));
  }

  // Proto Type: //  Cmx_GetColorMenuSelectClrText(CmxAttributes *pAttributes)
  // =============================================
  internal static unsafe uint Cmx_GetColorMenuSelectClrText(CmxAttributes* pAttributes) {
    return unchecked((uint)(*((int*)((byte*)pAttributes + 20))));
  }

  // Proto Type: //  Cmx_GetColorBorder(CmxAttributes *pAttributes, e_BorderColor eBorderColor)
  // =============================================
  internal static unsafe uint Cmx_GetColorBorder(CmxAttributes* pAttributes, e_BorderColor eBorderColor) {
    // Border colors form an array of six ints from offset 60 to 83, index e at 60 + 4 * e. Indexes
    // of 6 and above return a fixed fallback color instead of reading past the array.
    if((int)eBorderColor >= 6) return 13172735u;
    // Example: index 2 reads the int at offset 68, the same slot Cmx_SetColorBorder writes for
    // index 2.
    return unchecked((uint)(*((int*)((byte*)pAttributes + 60 + (int)eBorderColor * 4))));
  }

  //=============== Inline fn Wrapper ===============
  // Proto Type: PUBLIC BOOL Cmx_SetColorMenu(CmxAttributes *pAttributes, ARGB bkColor)
  // =================================================
  internal static unsafe int Cmx_SetColorMenu(CmxAttributes* pAttributes, uint bkColor){
	// The old brush at offset 4 is deleted first, and a new solid brush is created only if that
	// deletion succeeds; otherwise the old handle stays in place. The color at offset 8 is updated
	// either way and the method returns 1 in every case.
	if( DeleteObject((void*)(*(int*)((byte*)pAttributes + 4)))!=0 )
	  *(int*)((byte*)pAttributes + 4)=(int)CreateSolidBrush(bkColor);
	*(int*)((byte*)pAttributes + 8)=unchecked((int)bkColor);
	return 1;
  }

  /// <summary>
  /// Font settings sit at offsets 184 to 203: size 184, face name string 188, bold 192, italic 196,
  /// character set 200. The bold and italic flags are stored as passed; nothing is normalized to 0
  /// or 1.
  /// </summary>
  internal static unsafe void Cmx_SetFont(CmxAttributes* pAttributes, int nFontSize, int bFontBold, int bFontItalic,
										 int nFontCharSet, sbyte *szFontName) {
	*(int*)((byte*)pAttributes + 184)=nFontSize;
	*(int*)((byte*)pAttributes + 192)=bFontBold;
	*(int*)((byte*)pAttributes + 196)=bFontItalic;
	// The face name is assigned to the string object embedded at offset 188, between the size and
	// bold fields.
	CString_Assign((ATL.CStringT*)((byte*)pAttributes + 188), szFontName);
	*(int*)((byte*)pAttributes + 200) = nFontCharSet;
  }

  // Proto Type: //  Cmx_SetButtonClrFont(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // ======================================
  internal static unsafe void Cmx_SetButtonClrFont(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 124)) = unchecked((int)(rgbColor));
  }

  // Proto Type: //  Cmx_SetColorTextShadowOffset(CmxAttributes *pAttributes, 
  // int nTextShadowOffset)
  // ======================================
  internal static unsafe void Cmx_SetColorTextShadowOffset(CmxAttributes* pAttributes, int nTextShadowOffset) {
    *((int*)((byte*)pAttributes + 152)) = nTextShadowOffset;
  }

  // Proto Type: //  Cmx_SetColorBackHiLo(CmxAttributes *pAttributes, 
  //           ARGB rgbColorHi, ARGB rgbColorMid, ARGB rgbColorLow)
  // ========================================================
  internal static unsafe void Cmx_SetColorBackHiLo(CmxAttributes* pAttributes, uint rgbColorHi, uint rgbColorMid, uint rgbColorLow) {
    *((int*)((byte*)pAttributes + 128)) = unchecked((int)(rgbColorHi));
    *((int*)((byte*)pAttributes + 132)) = unchecked((int)(rgbColorMid));
    *((int*)((byte*)pAttributes + 136)) = unchecked((int)(rgbColorLow));
  }

  // Proto Type: //  Cmx_SetButtonClrBk(CmxAttributes *pAttributes, ARGB rgbColor, ARGB rgbPressedColor, ARGB rgbColorMouseIn )
  // ========================================================
  internal static unsafe void Cmx_SetButtonClrBk(CmxAttributes* pAttributes, uint rgbColor, uint rgbPressedColor, uint rgbColorMouseIn) {
    *((int*)((byte*)pAttributes + 92)) = unchecked((int)(rgbPressedColor));
    *((int*)((byte*)pAttributes + 100)) = unchecked((int)(rgbColor));
    *((int*)((byte*)pAttributes + 96)) = unchecked((int)(rgbColorMouseIn));
  }

  // Proto Type: //  Cmx_SetButtonTextIconClr(CmxAttributes *pAttributes, ARGB rgbColorText, ARGB rgbColorIcon)
  // ========================================================
  internal static unsafe void Cmx_SetButtonTextIconClr(CmxAttributes* pAttributes, uint rgbColorText, uint rgbColorIcon) {
    *((int*)((byte*)pAttributes + 104)) = unchecked((int)(rgbColorText));
    *((int*)((byte*)pAttributes + 148)) = unchecked((int)(rgbColorIcon));
  }

  // Proto Type: //  Cmx_SetButtonClrPressed(CmxAttributes *pAttributes, ARGB rgbColor)
  // ========================================================
  internal static unsafe void Cmx_SetButtonClrPressed(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 108)) = unchecked((int)(rgbColor));
  }

  // Proto Type: //  Cmx_SetButtonClrFrame(CmxAttributes *pAttributes, 
  // ARGB rgbColor)
  // ======================================
  internal static unsafe void Cmx_SetButtonClrFrame(CmxAttributes* pAttributes, uint rgbColor) {
    *((int*)((byte*)pAttributes + 112)) = unchecked((int)(rgbColor));
  }

  // Proto Type: //  Cmx_SetButtonClrHiSh(CmxAttributes *pAttributes, ARGB rgbColorHl, ARGB rgbColorSh)
  // ========================================================
  internal static unsafe void Cmx_SetButtonClrHiSh(CmxAttributes* pAttributes, uint rgbColorHl, uint rgbColorSh) {
    *((int*)((byte*)pAttributes + 140)) = unchecked((int)(rgbColorHl));
    *((int*)((byte*)pAttributes + 144)) = unchecked((int)(rgbColorSh));
  }

  //============ Inline fn wrapper =============
  // Proto Type: PUBLIC DWORD GetPrivateProfileSectionNames( PSZ lpszReturnBuffer, DWORD nSize, PSZ lpFileName )
  // ============================================
  internal static unsafe uint GetPrivateProfileSectionNames(sbyte* lpszReturnBuffer, uint nSize, sbyte* lpFileName) {
    // Calls the ANSI form directly; section names come back as consecutive zero-terminated strings
    // ending with an extra zero.
    return GetPrivateProfileSectionNamesA(lpszReturnBuffer, nSize, lpFileName);
  }

  // PUBLIC UINT GetPrivateProfileInt( LPCTSTR lpAppName, LPCTSTR lpKeyName, int nDefault, LPCTSTR lpFileName)
  // ================================================
  internal static unsafe uint GetPrivateProfileInt(sbyte* lpAppName, sbyte* lpKeyName, int nDefault, sbyte* lpFileName) {
    // ANSI form; nDefault comes back when the key is not found.
    return GetPrivateProfileIntA(lpAppName, lpKeyName, nDefault, lpFileName);
  }

  // Proto Type: PUBLIC void CmxMonitorsArrayBuilder_Construct( CmxMonitorsArrayBuilder *pThis, PCmxMonitor arrMonitors, int nCount)
  // ================================================
  internal static unsafe CmxMonitorsArrayBuilder* CmxMonitorsArrayBuilder_Construct(CmxMonitorsArrayBuilder* b, CmxMonitor* arrMonitors, int nCount) {
    *(int*)b = (int)arrMonitors;
    *(int*)((byte*)b + 4) = nCount;
    *(int*)((byte*)b + 8) = 0;
    // Builder layout: offset 0 the caller's array, 4 its capacity nCount, 8 the number of monitors
    // added so far, starting at 0. The same pointer is returned so construction can sit inside an
    // expression.
    return b;
  }

  // Proto Type: PUBLIC int CmxMonitorsArrayBuilder_Count( CmxMonitorsArrayBuilder *pThis )
  // ================================================
  internal static unsafe int CmxMonitorsArrayBuilder_Count(CmxMonitorsArrayBuilder* b) {
    // Returns the running count at offset 8, not the capacity at offset 4.
    return *(int*)((byte*)b + 8);
  }

  // Proto Type: PUBLIC HMONITOR CmxMonitor_hMonitor( PCmxMonitor pThis )
  // ================================================
  internal static unsafe HMONITOR__* CmxMonitor_hMonitor(CmxMonitor* b) {
    // A monitor wrapper keeps its handle at offset 4; a null wrapper yields a null handle rather
    // than being dereferenced, which lets IsSame and Copy take a null source.
    return b==null ? null: (HMONITOR__*)(*(uint*)((byte*)b + 4));
  }

  // Proto Type: PUBLIC BOOL CmxMonitor_IsSame( PCmxMonitor pThis, PCmxMonitor monitor )
  // =========================================
  internal static unsafe int CmxMonitor_IsSame(CmxMonitor* b, CmxMonitor* monitor) {
     // b is read directly, so it has to be non-null. When monitor is null, the result is 1 only if
     // b's handle is 0.
     return ((HMONITOR__*)(*(uint*)((byte*)b + 4))==CmxMonitor_hMonitor(monitor)) ? 1: 0;
  }

  // Proto Type: PUBLIC BOOL CmxMonitor_IsDistinct( PCmxMonitor pThis, PCmxMonitor monitor )
  // =========================================
  internal static unsafe int CmxMonitor_IsDistinct(CmxMonitor* b, CmxMonitor* monitor) {
    // Plain negation of CmxMonitor_IsSame.
    return ( 0==CmxMonitor_IsSame(b,monitor)) ? 1: 0;
  }

  // Proto Type: PUBLIC void CmxMonitor_Copy( PCmxMonitor pThis, PCmxMonitor monitor )
  // =========================================
  internal static unsafe void CmxMonitor_Copy(CmxMonitor* b, CmxMonitor* monitor) {
    *(int*)((byte*)b + 4) = (int)CmxMonitor_hMonitor(monitor);
  }

  // Proto Type: PUBLIC bool CmxMonitor_CreateFromMonitorHandle( PCmxMonitor pThis, HMONITOR hMonitor );
  // =========================================
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CmxMonitor_CreateFromMonitorHandle(CmxMonitor* b, HMONITOR__* hMonitor) {
    // The handle is tested by the HMONITOR overload of CmxMonitor_IsValid; on failure b is left as
    // it was and false is returned.
    if( CmxMonitor_IsValid(hMonitor)==0 ) return false;
    *(int*)((byte*)b + 4) = (int)hMonitor; return true;
  }

  // Proto Type: PUBLIC HMONITOR CmxMonitor_MakeDistinct( PCmxMonitor pThis )
  // =========================================
  internal static unsafe HMONITOR__* CmxMonitor_MakeDistinct(CmxMonitor* b) {
    // Detaches the handle: the value is returned and offset 4 is cleared, so later IsValid or
    // IsSame calls on b see 0.
    HMONITOR__* v = (HMONITOR__*)(*(uint*)((byte*)b + 4));
    *(int*)((byte*)b + 4) = 0;
    return v;
  }

  // Proto Type: PUBLIC int CmxMonitor_ColorBits( PCmxMonitor pThis);
  // Color planes times bits per pixel of the monitor's device context
  // =========================================
  internal static unsafe int CmxMonitor_ColorBits(CmxMonitor* b) {
    // Both capability values are read before the DC made for the monitor is deleted; 0 comes back
    // when no DC could be created. Example: 1 plane at 32 bits gives 32.
    HDC__* hdc = CmxMonitor_CreatehDC(b);
    if( hdc!=null ) {
      int v,h;
      v=GetDeviceCaps(hdc, 14);
      h=GetDeviceCaps(hdc, 12);
      DeleteDC(hdc);
      return v*h;
    }
    return 0;
  }

  // Proto Type: PUBLIC BOOL CmxMonitor_IsValid( PCmxMonitor pThis )
  // =========================================
  internal static unsafe int CmxMonitor_IsValid(CmxMonitor* b) {
    // Reads the handle field and defers to the handle overload, so both forms apply the same test.
    return CmxMonitor_IsValid((HMONITOR__*)(*(uint*)((byte*)b + 4)));
  }

  // Proto Type: BOOL CmxMonitor_IsInMonitors(LPCRECT lpRect)
  // ==========================================
  internal static unsafe int CmxMonitor_IsInMonitors(tagRECT* lpRect) {
    // Flag 0 makes MonitorFromRect return null instead of a nearest monitor, so the result is 1
    // only when the rectangle touches at least one monitor.
    return (null!=MonitorFromRect(lpRect,0u)) ? 1 : 0;
  }

  // Proto Type: BOOL CmxMonitor_IsInMonitors(POINT pt)
  // ==========================================
  internal static unsafe int CmxMonitor_IsInMonitors(tagPOINT pt) {
    // Same rule for a point: 1 only when the point lies on some monitor.
    return (null!=MonitorFromPoint(pt,0u)) ? 1 : 0;
  }

  // Proto Type: BOOL CmxMonitor_IsInMonitors(CWnd* pWnd)
  // ==========================================
  internal static unsafe int CmxMonitor_IsInMonitors(CWnd* pWnd) {
    // Tests the window's HWND; a window on no monitor gives 0.
    return (null!=MonitorFromWindow(CWnd_GetSafeHwnd(pWnd),0u)) ? 1 : 0;
  }

  // Proto Type: PUBLIC UINT CmxMonitor__SM_SAMEDISPLAYFORMAT( VOID )
  // ==================================
  internal static int CmxMonitor__SM_SAMEDISPLAYFORMAT() {
    return GetSystemMetrics(81);
  }

  // Proto Type: PUBLIC void CmxMonitor__SM_VIRTUALSCREEN( LPRECT lpRect)
  internal static unsafe void CmxMonitor__SM_VIRTUALSCREEN(tagRECT* lpRect) {
    // Right is the first metric plus the third and bottom the second plus the fourth, so a
    // negative origin is kept: origin -1920,0 with size 3840x1080 gives a rectangle from -1920,0
    // to 1920,1080.
    SetRect(lpRect,
            GetSystemMetrics(76),
            GetSystemMetrics(77),
            GetSystemMetrics(76) + GetSystemMetrics(78),
            GetSystemMetrics(77) + GetSystemMetrics(79));
  }

  // Proto Type: PUBLIC UINT CmxMonitor__SM_CMONITORS( VOID )
  // ==========================================
  internal static int CmxMonitor__SM_CMONITORS() {
    return GetSystemMetrics(80);
  }

  // Proto Type: PUBLIC BOOL __stdcall CmxMonitor_ScanMonitor( HMONITOR hMonitor, HDC hdcMonitor, LPRECT lprcMonitor, LPARAM dwData)
  // =========================================
  internal static unsafe int CmxMonitor_ScanMonitor(HMONITOR__* hMonitor, HDC__* hdcMonitor, tagRECT* lprcMonitor, int dwData) {
    /* dwData points to the monitor handle being searched for */
    int* pMonitor = (int*)dwData;
    // dwData is the address of an int holding the handle sought. A match zeroes that int and
    // returns 0, which stops the enumeration; the caller sees the monitor was found because its
    // int became 0.
    if(hMonitor == (HMONITOR__*)(uint)(*pMonitor)) {
      *pMonitor=0;
      return 0;
    }
    // 1 lets the enumeration go on to the next monitor.
    return 1;
  }

  // Proto Type: PUBLIC BOOL __stdcall CmxMonitor_ScanMonitors( HMONITOR hMonitor, HDC hdcMonitor, LPRECT lprcMonitor, LPARAM dwData);
  // =========================================
  internal static unsafe int CmxMonitor_ScanMonitors(HMONITOR__* hMonitor, HDC__* hdcMonitor, tagRECT* lprcMonitor, int dwData) {
    /* dwData is a pointer to the builder object*/
    CmxMonitorsArrayBuilder* pBuilder = (CmxMonitorsArrayBuilder*)(dwData);
    // A null builder is tolerated: the monitor is not recorded but enumeration still continues.
    if (pBuilder != null) {
      CmxMonitorsArrayBuilder_Add(pBuilder, hMonitor);
    }
    return 1;  /* Scan all monitors */
  }

  // ============ Inline fn wrapper ==============
  // __POSITION* CmxPrompt_GetPosition(CmxPrompt* this_)
  // ============================================= 
  internal static unsafe __POSITION* CmxPrompt_GetPosition(CmxPrompt* b) {
    // The prompt's position value is stored as an int at offset 4.
    return (__POSITION*)(*(int*)((byte*)b + 4));
  }

  internal static unsafe CmxAttributes *CmxDialogBox_GetAttributes(CmxDialogBox* b) {
    // The dialog keeps its attributes pointer at offset 148; this getter and
    // CmxDialogBox_SetAttributes share that slot.
    return (CmxAttributes*)(*(int*)((byte*)b + 148));
  }

  internal static unsafe void CmxDialogBox_SetAttributes(CmxDialogBox* b, CmxAttributes* pAttributes) {
    *(int*)((byte*)b + 148) = (int)pAttributes;
  }

  // Proto Type: PUBLIC  bool	CmxMsgBox_IsPressed(CmxMsgBox *pThis);
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CmxMsgBox_IsPressed(CmxMsgBox* b) {
    // Bit 0x20000 of the style word at offset 196 is the pressed flag; the low 16 bits of the same
    // word pick the button mapping in the OnPress handlers.
    return ( (*(int*)((byte*)b + 196) & 0x20000)!=0 )? true : false;
  }

  // ============ Inline fn wrapper ==============
  // CmxMsgBox_SavePos(CmxMsgBox* this_, __POSITION* pos) { this_->pos = pos; }
  // ============================================= 
  internal static unsafe void CmxMsgBox_SavePos(CmxMsgBox* b, __POSITION* pos){
    *(int*)((byte*)b + 3252) = (int)pos;
  }

  // ============ Inline fn wrapper ==============
  // CmxMsgBox_GetSavedPos(CmxMsgBox* this_) { return this_->pos; }
  // ============================================= 
  internal static unsafe __POSITION* CmxMsgBox_GetSavedPos(CmxMsgBox* b){
    // Offset 3252 is the slot CmxMsgBox_SavePos writes.
    return (__POSITION*)(*(int*)((byte*)b + 3252));
  }

  /// <summary>
  /// Picks a cascade slot for a new box and its top-left point. Slot flags are 25 bytes at offset
  /// 52 of the factory and the first zero byte wins. A null rectParent or pPoint returns -1 before
  /// any slot is touched.
  /// </summary>
  internal static unsafe int CMsgBoxFactory_NextFree(CmxMsgBox.CMsgBoxFactory *b, CRect *rectParent, int nWidth, int nHeight, CPoint *pPoint)
  {
    if(pPoint == null || rectParent == null) return -1;
    int j = 0;
    // The scan stops at the first free slot, or at 25 when every flag is set.
    while (j < 25 && *((byte*)b + 52 + j) != 0)
      ++j;

    *(int*)pPoint = (*(int*)rectParent + CRect_Width(rectParent) / 2) - (nWidth / 2) + (j) * 20;
    *((int*)pPoint + 1) = (*((int*)rectParent + 1) + CRect_Height(rectParent) / 2) - (nHeight / 2) + (j ) * 20;
    // Left and top are the first two ints of the CRect; x and y the first two of the CPoint.
    // Example: parent 0,0 sized 800x600, box 200x100, slots 0 and 1 taken: j = 2, x = 400 - 100 +
    // 40 = 340, y = 300 - 50 + 40 = 290. When j is 25 the point still moves by 500 but no flag is
    // set.
    if (j < 25)
      *((byte*)b + 52 + j) = 1;

    // The slot index is what CMsgBoxFactory_Release takes to free the slot.
    return j;
  }

  internal static unsafe void CMsgBoxFactory_Release(CmxMsgBox.CMsgBoxFactory *b, int nIndex)
  {
    // Indexes outside 0 to 24 are ignored, so the -1 and 25 results of CMsgBoxFactory_NextFree can
    // be passed back without effect.
    if(0 <= nIndex && nIndex < 25) *((byte*)b + 52 + nIndex) = 0;
  }

  internal static unsafe CmxMsgBox.s_DlgLayout *CmxMsgBox_s_DlgLayout__s_DlgLayout_void_( CmxMsgBox.s_DlgLayout *b)
  {
    // The layout object begins with a CRect, so only that leading rectangle is default-constructed
    // here.
    CRect__CRect_void_( (CRect *)b);
    return b;
  }

  // Proto Type: VOID CmxMsgBox::DoDataExchange(CDataExchange* pDX)
  internal static unsafe void CmxMsgBox_DoDataExchange(CmxMsgBox* b, CDataExchange *pDX) {
    // The base dialog exchange runs first, then each control ID is bound to a control object
    // embedded in the message box at the given offset.
    CmxDialogBox_DoDataExchange((CmxDialogBox*)b,pDX);
    // The objects at 284, 400 and 516 are spaced 116 bytes apart, and those at 632, 1428 and 2224
    // are spaced 796 bytes apart.
    DDX_Control(pDX, 4034, (CWnd*)((byte*)b + 284));
    DDX_Control(pDX, 4033, (CWnd*)((byte*)b + 400));
    DDX_Control(pDX, 4032, (CWnd*)((byte*)b + 516));
    DDX_Control(pDX, 8023, (CWnd*)((byte*)b + 632));
    DDX_Control(pDX, 8022, (CWnd*)((byte*)b + 1428));
    DDX_Control(pDX, 8021, (CWnd*)((byte*)b + 2224));
    DDX_Control(pDX, 4031, (CWnd*)((byte*)b + 3020));

    DDX_Control(pDX, 1021, (CWnd*)((byte*)b + 3136));
  }

  // Proto Type: AFX_MSGMAP* CmxMsgBox::GetMessageMap() 
  internal static unsafe AFX_MSGMAP* CmxMsgBox_GetMessageMap(CmxMsgBox *b){
    return CmxMsgBox__messageMap();
  }

  // Proto Type: void CmxMsgBox::OnLButtonUp(UINT nFlags, CPoint point)
  internal static unsafe void CmxMsgBox_OnLButtonUp(CmxMsgBox *b, uint nFlags, CPoint point) {
    // A nonzero int at offset 244 marks that the box holds the mouse capture; the flag is cleared
    // and the capture released before the base handler runs, so the two end together.
    if(*(int*)((byte*)b + 244) != 0)
    {
      *(int*)((byte*)b + 244) = 0;
      ReleaseCapture();
    }

    CmxDialogBox_OnLButtonUp((CmxDialogBox *)b,nFlags,point);
  }

  // Proto Type: private: void OnPressB1()
  internal static unsafe void CmxMsgBox_OnPressB1(CmxMsgBox *b) {
    int iItem = 0;
    // The low 16 bits of the style word at offset 196 pick the box type; high bits such as the
    // pressed flag are masked off. Example: type 3 maps the first button to item 6.
    switch ((ushort)(*(int*)((byte*)b + 196) & 0xFFFF))
    {
    // Types 6 to 15 and any type above 18 leave iItem at 0; only the listed types produce other
    // codes.
    case 0:
      iItem = -1;
      break;
    case 1:
      iItem = 1;
      break;
    case 2:
      iItem = 3;
      break;
    case 3:
      iItem = 6;
      break;
    case 4:
      iItem = 6;
      break;
    case 5:
      iItem = 4;
      break;
    case 6:
      break;
    case 7:
      break;
    case 8:
      break;
    case 9:
      break;
    case 10:
      break;
    case 11:
      break;
    case 12:
      break;
    case 13:
      break;
    case 14:
      break;
    case 15:
      break;
    case 16:
      iItem = 15;
      break;
    case 17:
      iItem = 16;
      break;
    case 18:
      iItem = 17;
      break;
    }
    // The chosen code, which may be -1, 0 or a positive item, goes to CmxMsgBox__OnBtnPress.
    CmxMsgBox__OnBtnPress(b,iItem);
  }

  // Proto Type: private: void OnPressB2()
  internal static unsafe void CmxMsgBox_OnPressB2(CmxMsgBox *b) {
    int iItem = 0;
    // Same type switch as OnPressB1 with the second button's codes; types 1, 4, 5 and 17 give -1
    // here. Example: type 2 gives 4, where OnPressB1 gave 3.
    switch ((ushort)(*(int*)((byte*)b + 196) & 0xFFFF))
    {
    case 0:
      iItem = 1;
      break;
    case 1:
      iItem = -1;
      break;
    case 2:
      iItem = 4;
      break;
    case 3:
      iItem = 7;
      break;
    case 4:
      iItem = -1;
      break;
    case 5:
      iItem = -1;
      break;
    case 6:
      break;
    case 7:
      break;
    case 8:
      break;
    case 9:
      break;
    case 10:
      break;
    case 11:
      break;
    case 12:
      break;
    case 13:
      break;
    case 14:
      break;
    case 15:
      break;
    case 16:
      iItem = 16;
      break;
    case 17:
      iItem = -1;
      break;
    case 18:
      iItem = 18;
      break;
    }
    CmxMsgBox__OnBtnPress(b,iItem);
  }

  // Proto Type: private: void OnPressB3()
  internal static unsafe void CmxMsgBox_OnPressB3(CmxMsgBox *b) {
    int iItem = 0;
    // Third-button codes: types 1, 3, 5, 16, 17 and 18 give 2, type 2 gives 5, type 4 gives 7 and
    // type 0 gives -1.
    switch ((ushort)(*(int*)((byte*)b + 196) & 0xFFFF))
    {
    case 0:
      iItem = -1;
      break;
    case 1:
      iItem = 2;
      break;
    case 2:
      iItem = 5;
      break;
    case 3:
      iItem = 2;
      break;
    case 4:
      iItem = 7;
      break;
    case 5:
      iItem = 2;
      break;
    case 6:
      break;
    case 7:
      break;
    case 8:
      break;
    case 9:
      break;
    case 10:
      break;
    case 11:
      break;
    case 12:
      break;
    case 13:
      break;
    case 14:
      break;
    case 15:
      break;
    case 16:
      iItem = 2;
      break;
    case 17:
      iItem = 2;
      break;
    case 18:
      iItem = 2;
      break;
    }
    CmxMsgBox__OnBtnPress(b,iItem);
  }

  // Proto Type: private: void OnTrackB1()
  internal static unsafe void CmxMsgBox_OnTrackB1(CmxMsgBox *b) {
    // Tracking the first button reuses the first button's mapping.
    CmxMsgBox_OnPressB1(b);
  }

  // Proto Type: private: void OnTrackB2()
  internal static unsafe void CmxMsgBox_OnTrackB2(CmxMsgBox *b) {
    CmxMsgBox_OnPressB3(b);
  }

  internal static unsafe int QSR_MessageBoxEx( CWnd *pParent, sbyte* lpszText, sbyte* lpszSecondaryText, sbyte* lpszCaption,
    MsgBoxGroup eMsgBoxGroup, int bRemove, uint nStyle, int iIcon, uint iTime, uint nContextId) {
    // The factory takes the caption before the text and the context id ahead of the group and
    // flags, so its argument order differs from this method's.
    return CMsgBoxFactory__Display(pParent, lpszCaption, lpszText, lpszSecondaryText, nContextId, eMsgBoxGroup, bRemove, nStyle, iIcon, iTime);
  }

  /// <summary>
  /// Removes the boxes registered under the given context id through the factory.
  /// </summary>
  internal static void QSR_DestroyMessageBox(uint nContextId) { CMsgBoxFactory__DestroyAllMsg(nContextId); }
  /// <summary>
  /// Counts the popup boxes registered under that context id.
  /// </summary>
  internal static int GetMessageBoxCount(uint nContextId) { return CMsgBoxFactory__CountPopupMessage(nContextId); }

  // Proto Type: int arryIntPtr_Count( arryIntPtr *this_ ) { return this_->pindex; }
  // ============================================= 
  internal static unsafe int arryIntPtr_Count(arryIntPtr* b) {
    // Offset 12 holds the count here and offset 4 the position read by arryIntPtr_GetPos.
    return *(int*)((byte*)b + 12);
  }

  // Proto Type: inline __POSITION arryIntPtr_GetPos(arryIntPtr* this_ ) { return this_->gindex; }
  // ============================================= 
  internal static unsafe __POSITION* arryIntPtr_GetPos(arryIntPtr* b) {
    return (__POSITION*)(*(int*)((byte*)b + 4));
  }

  // Proto Type: char * POINT_ARRAY(int Count, char *Desc)
  // ========================================
  internal static unsafe sbyte* POINT_ARRAY(uint Count, sbyte* Desc) {
    // Allocation layout: a 4-byte header holding Count, then Count one-byte elements. Example:
    // Count 10 asks for 14 bytes.
    uint i;
    sbyte *p_array, pBase;
    uint size = Count*sizeof(sbyte);	// Until now
    size += sizeof(uint);		// Our own overhead

    // Now we have the real size, we can allocate it
    pBase = (sbyte*)(QSSYS_RawAllocBasic(size, Desc));

    // The caller gets the address just past the header, so the allocation start and the stored
    // count both lie 4 bytes before the returned pointer.
    p_array = &pBase[sizeof(uint)];

    // Each element address is passed to @new with size 1 before the count is written into the
    // header.
    for(i=0;i<Count;i++)
      @new(1u, (void*)(p_array + i));

    *((uint *)pBase) = Count;

    return p_array;
  }

  // CmxString::CmxString;
  internal static unsafe CmxString* CmxString_Construct(CmxString* b){
    // Each constructor overload forwards to the CmxString_Init overload with the same arguments
    // and returns b, so construction can be used inline.
    CmxString_Init((ATL.CStringT*)b);
    return b;
  }
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe CmxString* CmxString_Construct(CmxString* b, CmxString *stringSrc){
    CmxString_Init((ATL.CStringT*)b,(ATL.CStringT*)stringSrc);
    return b;
  }
  internal static unsafe CmxString* CmxString_Construct(CmxString* b, sbyte ch, int nRepeat){
    CmxString_Init((ATL.CStringT*)b,ch,nRepeat);
    return b;
  }
  internal static unsafe CmxString* CmxString_Construct(CmxString* b, sbyte *lpch, int nLength){
    CmxString_Init((ATL.CStringT*)b,lpch,nLength);
    return b;
  }
  internal static unsafe CmxString* CmxString_Construct(CmxString* b, byte *psz){
    CmxString_Init((ATL.CStringT*)b,psz);
    return b;
  }
  /// <summary>
  /// In C# char* is a UTF-16 string, while the byte* and sbyte* overloads take narrow strings, so
  /// these overloads differ by encoding.
  /// </summary>
  internal static unsafe CmxString* CmxString_Construct(CmxString* b, char *lpsz){
    CmxString_Init((ATL.CStringT*)b,lpsz);
    return b;
  }
  internal static unsafe CmxString* CmxString_Construct(CmxString* b, sbyte *lpsz){
    CmxString_Init((ATL.CStringT*)b,lpsz);
    return b;
  }

  // Proto Type: void CmxString_SetString(CmxString* this_, int nSrcLen, PSZ lpszSrcData);
  // ==============================	
  internal static unsafe void CmxString_SetString(CmxString* b, int nSrcLen, sbyte* lpszSrcData) {
    // GetBuffer reserves room for nSrcLen characters plus the terminator written at nSrcLen.
    // ReleaseBuffer(-1) then takes the length from the first zero, so a source with an embedded
    // zero is cut there: copying 5 bytes of "ab\0cd" leaves length 2.
    sbyte* lpszNew = CSimpleStringT_GetBuffer((ATL.CSimpleStringT*)b,nSrcLen);	
    memcpy(lpszNew, lpszSrcData, unchecked((uint)(nSrcLen)));
    lpszNew[nSrcLen] = 0;
    CSimpleStringT_ReleaseBuffer((ATL.CSimpleStringT*)b,-1);
  }

  // Proto Type: uint32 CmxDib_GetColorDefaultHi(CmxDib *pThis)
  // ==============================	
  internal static unsafe uint CmxDib_GetColorDefaultHi(CmxDib* b) {
    // Bitmap colors: low default at offset 8, high default at 12, frame at 44.
    return unchecked((uint)(*(int*)((byte*)b + 12)));
  }

  // Proto Type: uint32 CmxDib_GetColorDefaultLo(CmxDib *pThis)
  // ==============================	
  internal static unsafe uint CmxDib_GetColorDefaultLo(CmxDib* b) {
    return unchecked((uint)(*(int*)((byte*)b + 8)));
  }

  // Proto Type: uint32 CmxDib_GetColorFrame(CmxDib *pThis)
  // ==============================	
  internal static unsafe uint CmxDib_GetColorFrame(CmxDib* b) {
    return unchecked((uint)(*(int*)((byte*)b + 44)));
  }

  // Proto Type: inline CmxString* CmxString_CmxString_PSZ( CmxString *this_, PSZ pchrString ) 
  internal static unsafe CmxString* CmxString_CmxString_PSZ(CmxString* b, sbyte* str) {
    // str has to be zero-terminated since its length comes from strlen; everything up to that
    // terminator is passed on to CmxString_SetString.
    CmxString_SetString(b, (int)strlen(str), str);
    return b;
  }

  /// <summary>
  /// Button property offsets: 4 text, 8 normal, 12 pressed, 16 frame, 20 highlight, 24 shadow, 36
  /// pattern, 52 pressed pattern, 56 mouse-in pattern, 60 icon. Colors come back as uint bit for
  /// bit.
  /// </summary>
  internal static unsafe uint Cmx_GetButtonClrText(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 4)));
  }
  internal static unsafe uint Cmx_GetButtonClr(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 8)));
  }
  internal static unsafe uint Cmx_GetButtonClrPressed(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 12)));
  }
  internal static unsafe uint Cmx_GetButtonClrFrame(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 16)));
  }
  internal static unsafe uint Cmx_GetButtonClrHl(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 20)));
  }
  internal static unsafe uint Cmx_GetButtonClrSh(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 24)));
  }
  internal static unsafe uint Cmx_GetButtonClrPressedClrPattern(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 52)));
  }
  internal static unsafe uint Cmx_GetButtonClrMouseInClrPattern(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 56)));
  }
  internal static unsafe uint Cmx_GetButtonClrClrPattern(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 36)));
  }
  internal static unsafe uint Cmx_GetButtonClrIcon(CmxAttributes.CButtonProp *b) {
    return unchecked((uint)(*(int*)((byte*)b + 60)));
  }
  /// <summary>
  /// The int getters read offsets, masks and a significance value from 64 to 112; the mouse-in
  /// pattern offset at 84 lies between the pressed offset at 80 and the pattern offset at 88.
  /// </summary>
  internal static unsafe int Cmx_IGetButtonClrOffset(CmxAttributes.CButtonProp *b) {
    return *(int*)((byte*)b + 64);
  }
  internal static unsafe int Cmx_IGetButtonPressedClrOffset(CmxAttributes.CButtonProp *b) {
    return *(int*)((byte*)b + 80);
  }
  internal static unsafe int Cmx_IGetButtonClrPatternOffset(CmxAttributes.CButtonProp *b) {
    return *(int*)((byte*)b + 88);
  }
  internal static unsafe int Cmx_IGetButtonPressedClrPatternOffset(CmxAttributes.CButtonProp *b) {
    return *(int*)((byte*)b + 92);
  }
  internal static unsafe int Cmx_IGetButtonMouseInClrPatternOffset(CmxAttributes.CButtonProp *b) {
    return *(int*)((byte*)b + 84);
  }
  internal static unsafe int Cmx_IGetButtonClrTextOffset(CmxAttributes.CButtonProp *b) {
    return *(int*)((byte*)b + 96);
  }
  internal static unsafe int Cmx_IGetButtonClrMask(CmxAttributes.CButtonProp *b) {
    return *(int*)((byte*)b + 104);
  }
  internal static unsafe int Cmx_IGetButtonPressedClrMask(CmxAttributes.CButtonProp *b) {
    return *(int*)((byte*)b + 108);
  }
  internal static unsafe int Cmx_IGetButtonClrSignificant(CmxAttributes.CButtonProp *b) {
    return *(int*)((byte*)b + 112);
  }

  /// <summary>
  /// The shade button keeps its attributes pointer at offset 780.
  /// </summary>
  internal static unsafe void CmxShadeButton_SetAttributes(CmxShadeButton *b, CmxAttributes *pAttributes) {
    *(int*)((byte*)b + 780) = (int)pAttributes;
  }

  /// <summary>
  /// Mode flag at offset 140: SetMode stores 1 and ResetMode stores 0.
  /// </summary>
  internal static unsafe void CmxShadeButton_SetMode(CmxShadeButton *b) {
    *(int*)((byte*)b + 140) = 1;
  }

  internal static unsafe void CmxShadeButton_ResetMode(CmxShadeButton *b) {
    *(int*)((byte*)b + 140) = 0;
  }

  internal static void UpdateScaleHalf() {
    // s_dScaleHalf is derived, so this needs calling after s_dScale changes; a scale of 1.5 gives
    // 0.75.
    s_dScaleHalf = s_dScale * 0.5;
  }

  // Proto Type: AFX_MSGMAP* CmxShadeButton::GetMessageMap()
  internal static unsafe AFX_MSGMAP* CmxShadeButton_GetMessageMap(CmxShadeButton *b) {
    return CmxShadeButton__messageMap();
  }

  /// <summary>
  /// Offset 124 holds a pointer to the button's LOGFONT, returned as is.
  /// </summary>
  internal static unsafe tagLOGFONTA *CmxShadeButton__GetFont(CmxShadeButton *b) {
    return (tagLOGFONTA*)(*(int*)((byte*)b + 124));
  }

  /// <summary>
  /// Bit 4096 sets the byte flag at 137 and bit 32768 the byte at 724, which
  /// CmxShadeButton_SetTextRenderHover also writes.
  /// </summary>
  internal static unsafe void CmxShadeButton_SetShadeStyle(CmxShadeButton *b, uint nStyle, int bRedraw) {
    *((sbyte*)b + 137) = (sbyte)(((nStyle & 4096u) != 0) ? 1 : 0);
    *((sbyte*)b + 724) = (sbyte)(((nStyle & 32768u) != 0) ? 1 : 0);

    // The shape at offset 144 is sticky: 2 when nStyle has both low bits or the field already
    // holds bit 2, 4 when nStyle has bits 1 and 8 or the field holds bit 4. Example: field 0 and
    // nStyle 3 gives 2; a later call with nStyle 9 keeps 2. The fallback sets 0, forces byte 137
    // to 1 and byte 136 to 0.
    if((nStyle & 3u) == 3u || (*(int*)((byte*)b + 144) & 2) == 2) {
      *(int*)((byte*)b + 144) = 2;
    } else if((nStyle & 9u) == 9u || (*(int*)((byte*)b + 144) & 4) == 4)    {
      *(int*)((byte*)b + 144) = 4;
    } else     {
      *(int*)((byte*)b + 144) = 0;
      *((sbyte*)b + 137) = 1;
      *((sbyte*)b + 136) = 0;
    }

    // Byte 137 can be 0 here only after the 2 or 4 branches, since the fallback forces it to 1;
    // then the int at 680 is cleared.
    if(*((byte*)b + 137) == 0) *(int*)((byte*)b + 680) = 0;

    // Invalidate with erase set to 1 repaints the background too; with bRedraw 0 the change shows
    // at the next paint.
    if(bRedraw != 0) CWnd_Invalidate((CWnd*)b, 1);
  }

  internal static unsafe void CmxShadeButton_SetTextAlign(CmxShadeButton *b, uint nTextAlign) {
    // Alignment code at offset 716: 256 stores 0, 512 stores 2, and any other value, including 0,
    // stores 1.
    switch(nTextAlign)
    {
    case 256:
      *(int*)((byte*)b + 716)=0;
      break;
    case 512:
      *(int*)((byte*)b + 716)=2;
      break;
    default:
      *(int*)((byte*)b + 716)=1;
      break;
    }
  }

  /// <summary>
  /// Writes a bool into the byte at 724, the same byte SetShadeStyle derives from bit 32768.
  /// </summary>
  internal static unsafe void CmxShadeButton_SetTextRenderHover(CmxShadeButton *b, [MarshalAs(UnmanagedType.U1)] bool bFlag)
  {
    *(bool*)((byte*)b + 724) = bFlag;
  }

  internal static unsafe uint CmxShadeButton_SetShadowColor(CmxShadeButton *b, uint color){
    // Edge at 636, shadow at 640 and check at 648 are swapped in: the new value is stored and the
    // previous one returned, so a caller can restore it later.
    uint old = unchecked((uint)(*(int*)((byte*)b + 640)));
    *(int*)((byte*)b + 640) = unchecked((int)(color));
    return old;
  }

  internal static unsafe uint CmxShadeButton_SetEdgeColor(CmxShadeButton *b, uint color) {
    uint old = unchecked((uint)(*(int*)((byte*)b + 636)));
    *(int*)((byte*)b + 636) = unchecked((int)(color));
    return old;
  }

  internal static unsafe uint CmxShadeButton_SetCheckColor(CmxShadeButton *b, uint color) {
    uint old=unchecked((uint)(*(int*)((byte*)b + 648)));
    *(int*)((byte*)b + 648) = unchecked((int)(color));
    return old;
  }

  /// <summary>
  /// Text color at 644 and icon color at 672.
  /// </summary>
  internal static unsafe void CmxShadeButton_SetTextColor(CmxShadeButton *b, uint colorText, uint colorIcon){
    *(int*)((byte*)b + 644) = unchecked((int)(colorText));
    *(int*)((byte*)b + 672) = unchecked((int)(colorIcon));
  }

  /// <summary>
  /// Focus color at 652 and its offset at 676.
  /// </summary>
  internal static unsafe void CmxShadeButton_SetFocusStyle(CmxShadeButton *b, int nOffset, uint color) {
    *(int*)((byte*)b + 652) = unchecked((int)(color));
    *(int*)((byte*)b + 676) = nOffset;
  }

  /// <summary>
  /// Disabled text color at 656 and its style enum at 660.
  /// </summary>
  internal static unsafe void CmxShadeButton_SetDisabledColor(CmxShadeButton *b, uint color, eDisabledTextStyle style) {
    *(int*)((byte*)b + 656) = unchecked((int)(color));
    *(int*)((byte*)b + 660) = (int)style;
  }

  /// <summary>
  /// Highlight at 664 and shadow at 668; CmxShadeButton_PaintBorder reads the same two slots.
  /// </summary>
  internal static unsafe void CmxShadeButton_SetHiShColor(CmxShadeButton *b, uint colorHl, uint colorSh) {
    *(int*)((byte*)b + 664) = unchecked((int)(colorHl));
    *(int*)((byte*)b + 668) = unchecked((int)(colorSh));
  }

  internal static unsafe void CmxShadeButton_PaintBorder(CmxShadeButton *b, CDC *pDC, tagRECT *pRect, int bSunken, int bDisabled) {
    // A raised border passes highlight then shadow to AddIntensityToRect; a sunken border passes
    // the same two colors in reverse order.
    if(bSunken != 0) AddIntensityToRect(pDC, pRect, unchecked((uint)(*(int*)((byte*)b + 668))), unchecked((uint)(*(int*)((byte*)b + 664))));
    else AddIntensityToRect(pDC, pRect, unchecked((uint)(*(int*)((byte*)b + 664))), unchecked((uint)(*(int*)((byte*)b + 668))));
  }

  internal static unsafe int CmxShadeButton_CanPaint(CmxShadeButton* b, CDC* pDC) {
    return 1;
  }
}
