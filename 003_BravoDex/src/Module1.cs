/*
 * Helpers for a network camera driver that read and write fields of native structs at fixed byte
 * offsets, and that talk to the camera over text requests. The camera-side methods work on the
 * CqhGarnelioCamera block directly: they snap region edges to a step grid, map a video state's
 * output code to buffer offsets, a channel and a resolution, bucket picture settings into levels,
 * and classify model numbers by their decimal digits. The client-side methods build "get?key" or
 * "set?key=value" strings and pass them to bvd with a 7500 timeout. They then treat a nonzero bvd
 * result as failure and pull the value out of a "key=value" reply. On failure they return 0, false
 * or "" and sometimes report the reply through bvf.
 */
using System;

internal partial class Module1 {

  /// <summary>
  /// Copies _Rhs into pThis through __ExceptionPtrCopy and returns pThis, so assignments can be
  /// chained.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal unsafe static std.exception_ptr* AssignExceptionPtr (std.exception_ptr* pThis, std.exception_ptr* _Rhs) {
    __ExceptionPtrCopy ((((void*) (pThis))), ((((void*) (_Rhs)))));
    return ((pThis));
  }

  /// <summary>
  /// Clears both 4-byte words (_Mycont and _Ptr) of the target before handing it and the source to
  /// brj, so brj starts from zeroed fields rather than leftover memory. Returns pThis for chaining.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal unsafe static std._Iterator_base12* CopyIteratorBase (std._Iterator_base12* pThis, std._Iterator_base12* _Right) {
    *((int*) ((((byte*) (pThis))) + 0 /* _Mycont */)) = (0);
    *((int*) ((((byte*) (pThis))) + 4 /* _Ptr */)) = (0);
    brj (pThis, _Right);
    return ((pThis));
  }

  /// <summary>
  /// Returns pThis untouched; pOther is never read, so no bytes move.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal unsafe static std.cn* CopyCn (std.cn* pThis, std.cn* pOther) {
    return ((pThis));
  }

  /// <summary>
  /// Returns true for any pThis, without reading the device.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool IsGarnelioCamera (CqhDevice* pThis) {
    return 1 != 0;
  }

  /// <summary>
  /// Reads the 32-bit value at offset 112 and casts it to the enum without a range check, so any
  /// stored integer comes back as is.
  /// </summary>
  internal unsafe static e_QS_FrameFormat GetFrameFormat (CqhHardware* pThis) {
    return ((e_QS_FrameFormat)(((*((int*) ((((byte*) (pThis))) + 112 /* m_eFrameFormat */))))));
  }

  /// <summary>
  /// Stores the two pointers as 4-byte ints at offsets 0 and 8 and zeroes the frame counter at
  /// offset 4. Each pointer takes a 4-byte slot, so the layout matches a 32-bit process. Returns
  /// pThis.
  /// </summary>
  internal unsafe static GarnelioGopSetter* InitGopSetter (GarnelioGopSetter* pThis, CqhGarnelioHttpClient* pHttpClient, s_DebugEntity* pDebugEntity) {
    *((int*) ((((byte*) (pThis))) + 0 /* _pHttpClient */)) = ((((int) ((CqhGarnelioHttpClient*) (pHttpClient)))));
    *((int*) ((((byte*) (pThis))) + 4 /* _numberOfGopFramesCurrent */)) = (0);
    *((int*) ((((byte*) (pThis))) + 8 /* _pDebugEntity */)) = ((((int) ((s_DebugEntity*) (pDebugEntity)))));
    return ((pThis));
  }

  /// <summary>
  /// Hands the frame count to bsb with the flag true and leaves the current counter at offset 4 as
  /// it is.
  /// </summary>
  internal unsafe static void ApplyGopFrames (GarnelioGopSetter* pThis, uint gopNumFrames) {
    bsb (pThis, gopNumFrames, 1 != 0);
  }

  /// <summary>
  /// Zeroes the counter at offset 4 before calling bsb with the flag false, so bsb always sees a
  /// fresh count here, unlike ApplyGopFrames.
  /// </summary>
  internal unsafe static void ResetGopFrames (GarnelioGopSetter* pThis, uint gopNumFrames) {
    *((int*) ((((byte*) (pThis))) + 4 /* _numberOfGopFramesCurrent */)) = (0);
    bsb (pThis, gopNumFrames, 0 /* False */ != 0);
  }

  /// <summary>
  /// Like every Unsupported method in this class, returns QSR_NOT_SUPPORTED without reading pThis
  /// or any argument.
  /// </summary>
  internal unsafe static e_QSR_RESULT UnsupportedCommand (CqhGarnelioCamera* pThis, uint nContextID) {
    return (e_QSR_RESULT.QSR_NOT_SUPPORTED);
  }

  internal unsafe static e_QSR_RESULT UnsupportedDirectDisplaySurface (CqhGarnelioCamera* pThis, s_QSR_DirectDisplayRequest* pRequest, uint SurfaceAddress, uint nContextID) {
    return (e_QSR_RESULT.QSR_NOT_SUPPORTED);
  }

  internal unsafe static e_QSR_RESULT UnsupportedDirectDisplay (CqhGarnelioCamera* pThis, s_QSR_DirectDisplayRequest* pRequest, uint nContextID) {
    return (e_QSR_RESULT.QSR_NOT_SUPPORTED);
  }

  internal unsafe static e_QSR_RESULT UnsupportedSensitivity (CqhGarnelioCamera* pThis, s_QSR_Sensitivity* pSensitivity, uint nContextID) {
    return (e_QSR_RESULT.QSR_NOT_SUPPORTED);
  }

  internal unsafe static e_QSR_RESULT UnsupportedTimedCommand (CqhGarnelioCamera* pThis, int nSeconds, uint nContextID) {
    return (e_QSR_RESULT.QSR_NOT_SUPPORTED);
  }

  internal unsafe static e_QSR_RESULT UnsupportedAlarm (CqhGarnelioCamera* pThis, e_QS_AlarmType eAlarmType, int bActivate, uint nContextID) {
    return (e_QSR_RESULT.QSR_NOT_SUPPORTED);
  }

  internal unsafe static e_QSR_RESULT UnsupportedBlockmap (CqhGarnelioCamera* pThis, byte* aBlockmap, uint nBMSize, uint nMinimumNumberOfBlocks, int nSensitivityPercent, e_QSD_BlockmapType eBMType, uint nContextID) {
    return (e_QSR_RESULT.QSR_NOT_SUPPORTED);
  }

  /// <summary>
  /// Returns a pointer into the client block itself at offset 4, not a copy, so it stays valid only
  /// as long as pThis does.
  /// </summary>
  internal unsafe static sbyte* GetAddress (CqhGarnelioHttpClient* pThis) {
    return ((sbyte*)((((byte*) (pThis))) + 4 /* szAddress */));
  }

  /// <summary>
  /// The setter is embedded in the camera block at offset 804, so this passes an interior pointer
  /// to bsc rather than a separate object.
  /// </summary>
  internal unsafe static void SetGopFrames (CqhGarnelioCamera* pThis, uint numGopFrames) {
    bsc (((GarnelioGopSetter*)((((byte*) (pThis))) + 804 /* _gopSetter */)), numGopFrames);
  }

  /// <summary>
  /// Uses the requested frames per second as the group length in frames, so 25 fps gives a length
  /// of 25. It goes through ResetGopFrames, which also clears the running counter.
  /// </summary>
  internal unsafe static void SetRequiredFps (CqhGarnelioCamera* pThis, uint nRequiredFps) {
    uint nFrames = nRequiredFps;
    ResetGopFrames (((GarnelioGopSetter*)((((byte*) (pThis))) + 804 /* _gopSetter */)), nFrames);
  }

  internal unsafe static e_QSR_RESULT UnsupportedContextCommand (CqhGarnelioCamera* pThis, uint nContextID) {
    return (e_QSR_RESULT.QSR_NOT_SUPPORTED);
  }

  /// <summary>
  /// Snaps both horizontal edges to multiples of nregionHstep (offset 748). A remainder below half
  /// a step rounds down and any other remainder rounds up, so an exact half goes up. With a step of
  /// 16, left 5 becomes 0, left 10 becomes 16, 37 becomes 32, right 45 becomes 48 and right 70
  /// becomes 64. The step must be nonzero, because Math.DivRem throws DivideByZeroException on
  /// zero.
  /// </summary>
  internal unsafe static void AlignHorizontalRegion (CqhGarnelioCamera* pThis, int* nLeft, int* nRight) {
    int nRemainder;
    int nDivisionResult;

    nDivisionResult = Math.DivRem (*(int*)(nLeft), *((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */)), out nRemainder);

    // Values already on the grid have remainder 0 and are left unchanged.
    if (0 != nRemainder) {
      // Left edges under one step snap to 0 or to one step, by the same half-step rule. For
      // positive input this matches the general branch.
      if (*nLeft < *((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */))) {
        if (*nLeft < *((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */)) / 2) {
          *nLeft = (0);
        } else {
          *nLeft = *((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */));
        }
      } else {
        if (nRemainder < *((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */)) / 2) {
          *nLeft = nDivisionResult * (*((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */)));
        } else {
          *nLeft = (nDivisionResult + 1) * *((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */));
        }
      }
    }

    // The right edge uses the same rounding without the below-one-step case. A negative value has
    // a negative remainder, which is always below half a step, so it rounds toward zero: -20
    // becomes -16.
    nDivisionResult = Math.DivRem (*(int*)(nRight), *((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */)), out nRemainder);

    if (0 != nRemainder) {
      if (nRemainder < *((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */)) / 2) {
        *nRight = nDivisionResult * (*((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */)));
      } else {
        *nRight = (nDivisionResult + 1) * *((int*) ((((byte*) (pThis))) + 748 /* nregionHstep */));
      }
    }
  }

  /// <summary>
  /// Same grid snapping as AlignHorizontalRegion, using nregionVstep at offset 752 for the top and
  /// bottom edges. With a step of 8, top 3 becomes 0, top 4 becomes 8 and bottom 21 becomes 24. A
  /// zero step makes Math.DivRem throw.
  /// </summary>
  internal unsafe static void AlignVerticalRegion (CqhGarnelioCamera* pThis, int* nTop, int* nBottom) {
    int nRemainder;
    int nDivisionResult;

    nDivisionResult = Math.DivRem (*(int*)(nTop), *((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */)), out nRemainder);

    if (0 != nRemainder) {
      if (*nTop < *((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */))) {
        if (*nTop < *((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */)) / 2) {
          *nTop = (0);
        } else {
          *nTop = *((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */));
        }
      } else {
        if (nRemainder < *((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */)) / 2) {
          *nTop = nDivisionResult * (*((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */)));
        } else {
          *nTop = (nDivisionResult + 1) * *((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */));
        }
      }
    }

    nDivisionResult = Math.DivRem (*(int*)(nBottom), *((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */)), out nRemainder);

    if (0 != nRemainder) {
      if (nRemainder < *((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */)) / 2) {
        *nBottom = nDivisionResult * (*((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */)));
      } else {
        *nBottom = (nDivisionResult + 1) * *((int*) ((((byte*) (pThis))) + 752 /* nregionVstep */));
      }
    }
  }

  /// <summary>
  /// Chooses a start offset from the output code byte at offset 10: 128 and 130 give 16, and 129 or
  /// any other code gives 28. When the ushort nVideoType at offset 8 is not 96, it adds 6, so code
  /// 129 gives 28 with type 96 and 34 otherwise. A null state returns 16 before that adjustment.
  /// </summary>
  internal unsafe static int GetFirstJpegBufferOffset (CqhGarnelioCamera* pThis, s_QSR_VideoState* pVideoState) {
    int nFirstJpegBufferOffset = 0;
    int eImageOutput;

    if (((pVideoState) == null)) {
      return (16);
    }

    eImageOutput = *((byte*) ((((byte*) (pVideoState))) + 10 /* eImageOutput */));

    switch (eImageOutput) {
    case 128:
      nFirstJpegBufferOffset = (16);
      break;

    case 129:
      nFirstJpegBufferOffset = (28);
      break;

    case 130:
      nFirstJpegBufferOffset = (16);
      break;

    default:
      nFirstJpegBufferOffset = (28);
      break;
    }

    if (((*((ushort*) ((((byte*) (pVideoState))) + 8 /* nVideoType */)))) == (96)) {
      return (nFirstJpegBufferOffset);
    } else {
      return (checked (nFirstJpegBufferOffset + 6));
    }
  }

  /// <summary>
  /// Same selection as the first offset with its own table: 128 gives 20, 130 gives 21, and 129 or
  /// any other code gives 15. A video type other than 96 subtracts 3, so code 130 gives 21 or 18. A
  /// null state returns 20 unadjusted.
  /// </summary>
  internal unsafe static int GetSecondJpegBufferOffset (CqhGarnelioCamera* pThis, s_QSR_VideoState* pVideoState) {
    int nSecondJpegBufferOffset = 0;
    int eImageOutput;

    if (((pVideoState) == null)) {
      return (20);
    }

    eImageOutput = *((byte*) ((((byte*) (pVideoState))) + 10 /* eImageOutput */));

    switch (eImageOutput) {
    case 128:
      nSecondJpegBufferOffset = (20);
      break;

    case 129:
      nSecondJpegBufferOffset = (15);
      break;

    case 130:
      nSecondJpegBufferOffset = (21);
      break;

    default:
      nSecondJpegBufferOffset = (15);
      break;
    }

    if (((*((ushort*) ((((byte*) (pVideoState))) + 8 /* nVideoType */)))) == (96)) {
      return (nSecondJpegBufferOffset);
    } else {
      return (checked (nSecondJpegBufferOffset - 3));
    }
  }

  /// <summary>
  /// Codes 128 and 129 map to full resolution, while 130 and every unknown code map to half. A null
  /// state falls back to full.
  /// </summary>
  internal unsafe static IMAGE_RESOLUTION GetImageResolution (CqhGarnelioCamera* pThis, s_QSR_VideoState* pVideoState) {
    int eImageOutput;

    if (((pVideoState) == null)) {
      return (IMAGE_RESOLUTION.eFullResolution);
    }

    eImageOutput = *((byte*) ((((byte*) (pVideoState))) + 10 /* eImageOutput */));

    switch (eImageOutput) {
    case 128:
      return (IMAGE_RESOLUTION.eFullResolution);

    case 129:
      return (IMAGE_RESOLUTION.eFullResolution);

    case 130:
      return (IMAGE_RESOLUTION.eHalfResolution);

    default:
      return (IMAGE_RESOLUTION.eHalfResolution);
    }
  }

  /// <summary>
  /// Maps codes 128, 129 and 130 to channels 1, 3 and 5, and any other code to 7. A video type
  /// other than 96 adds 1, so type 96 always yields an odd channel and other types the even one
  /// above it (1 to 8 in all). A null state returns 5 with no adjustment.
  /// </summary>
  internal unsafe static int GetSubLogicalChannel (CqhGarnelioCamera* pThis, s_QSR_VideoState* pVideoState) {
    int nSubLogicalChannel;
    int eImageOutput;

    if (((pVideoState) == null)) {
      return (5);
    }

    eImageOutput = *((byte*) ((((byte*) (pVideoState))) + 10 /* eImageOutput */));

    switch (eImageOutput) {
    case 128:
      nSubLogicalChannel = (1);
      break;

    case 129:
      nSubLogicalChannel = (3);
      break;

    case 130:
      nSubLogicalChannel = (5);
      break;

    default:
      nSubLogicalChannel = (7);
      break;
    }

    if (((*((ushort*) ((((byte*) (pVideoState))) + 8 /* nVideoType */)))) != (96)) {
      nSubLogicalChannel = checked (nSubLogicalChannel + 1);
    }

    return (nSubLogicalChannel);
  }

  /// <summary>
  /// Reads m_PsHue at offset 4 and pulls only values beyond ±50 back to ±49. So 50 and -50 pass
  /// through unchanged, 51 becomes 49 and -60 becomes -49.
  /// </summary>
  internal unsafe static int GetHue (s_QS_PictureSettings* pPictureSettings, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bNormalaizeForPanoramic) {
    int nHue;

    if (((*((int*) ((((byte*) (pPictureSettings))) + 4 /* m_PsHue */)))) > (50)) {
      nHue = (49);
    } else if (((*((int*) ((((byte*) (pPictureSettings))) + 4 /* m_PsHue */)))) < (-50)) {
      nHue = (-49);
    } else {
      nHue = *((int*) ((((byte*) (pPictureSettings))) + 4 /* m_PsHue */));
    }

    return (nHue);
  }

  /// <summary>
  /// Shifts m_PsSaturation (offset 12) up by 128 and buckets it into levels 0 to 6. The tests run
  /// in order, so a boundary value takes the lower level: 50 gives 0 and 75 gives 1. Stored -3
  /// becomes 125 and gives level 3, and any sum above 200 gives 6.
  /// </summary>
  internal unsafe static int GetSaturationLevel (s_QS_PictureSettings* pPictureSettings, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bNormalaizeForPanoramic) {
    uint nValue = 0;

    nValue = ((uint)(((*((int*) ((((byte*) (pPictureSettings))) + 12 /* m_PsSaturation */)))) + 128));

    if ((nValue >= 0) && (nValue <= 50)) {
      return (0);
    } else if ((nValue >= 50) && (nValue <= 75)) {
      return (1);
    } else if ((nValue >= 75) && (nValue <= 100)) {
      return (2);
    } else if ((nValue >= 100) && (nValue <= 125)) {
      return (3);
    } else if ((nValue >= 125) && (nValue <= 150)) {
      return (4);
    } else if ((nValue >= 150) && (nValue <= 200)) {
      return (5);
    } else {
      return (6);
    }
  }

  /// <summary>
  /// Shifts m_PsGamma (offset 8) up by 128 and buckets it in bands of 51 into levels 0 to 4, with
  /// boundaries going to the lower level. A stored 0 becomes 128 and gives level 2, and a stored 77
  /// becomes 205 and gives level 4.
  /// </summary>
  internal unsafe static int GetGammaLevel (s_QS_PictureSettings* pPictureSettings, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bNormalaizeForPanoramic) {
    uint nValue = 0;

    nValue = ((uint)(((*((int*) ((((byte*) (pPictureSettings))) + 8 /* m_PsGamma */)))) + 128));

    if ((nValue >= 0) && (nValue <= 51)) {
      return (0);
    } else if ((nValue >= 51) && (nValue <= 102)) {
      return (1);
    } else if ((nValue >= 102) && (nValue <= 153)) {
      return (2);
    } else if ((nValue >= 153) && (nValue <= 204)) {
      return (3);
    } else {
      return (4);
    }
  }

  internal unsafe static void HandleCamera (CqhGarnelioCamera* pCamera) {
    bto (pCamera);
  }

  /// <summary>
  /// Copies the original supported width and height (offsets 612 and 616) into the two 16-bit
  /// fields. When m_SuggestedResolution at offset 600 is 1, both are halved, reading them as
  /// unsigned: 1920x1080 becomes 960x540.
  /// </summary>
  internal unsafe static void GetSupportedSize (CqhGarnelioCamera* pThis, s_QSR_Size* pSupportedSize) {
    *((short*) (pSupportedSize)) = ((short)((*((int*) ((((byte*) (pThis))) + 612 /* nSupportedHOriginal */)))));
    *((short*) ((((byte*) (pSupportedSize))) + 2 /* nHeight */)) = ((short)((*((int*) ((((byte*) (pThis))) + 616 /* nSupportedVOriginal */)))));
    if (((*((int*) ((((byte*) (pThis))) + 600 /* m_SuggestedResolution */)))) == (1)) {
      *((short*) (pSupportedSize)) = ((short)(checked (((ushort)((ushort)((ushort)((*((ushort*) (pSupportedSize))))))) / 2)));
      *((short*) ((((byte*) (pSupportedSize))) + 2 /* nHeight */)) = ((short)(checked (((ushort)((ushort)((ushort)((*((ushort*) ((((byte*) (pSupportedSize))) + 2 /* nHeight */))))))) / 2)));
    }
  }

  /// <summary>
  /// Drops all but the last three decimal digits, then the last digit, and tests the remaining two.
  /// For example, 3180 gives 180 and then 18, which is true, 8365 gives 36, which is true, and 2100
  /// gives 10, which is false.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool IsPanoramicModel (uint nCameraModel) {
    bool ret;

    uint nT1;
    uint nT2;
    uint nModelSuffix;
    nModelSuffix = (uint)(nCameraModel % 1000);

    nT2 = (uint)((nModelSuffix / 10));
    nT1 = (uint)(nT2);
    switch (nT1) {
    case 18:
    case 36:
      ret = true; 
      break;
    default:
       ret = (false);
       break;
   }
    return (ret);

  }

  /// <summary>
  /// Model numbers from 3000 up give 7, and all lower numbers give 15.
  /// </summary>
  internal unsafe static uint GetModelMaximum (uint nModel) {
    if (nModel >= 3000) {
      return ((uint)(7));
    } else {
      return ((uint)(15));
    }
  }

  /// <summary>
  /// True when the last decimal digit is 5 to 9, so 2365 is true and 2360 is false.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool IsDayNightModel (uint nCameraModel) {
    return (bool)(((nCameraModel % 10)) >= (5));
  }

  /// <summary>
  /// Accepts every model number.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool IsModelSupported (uint nCameraModel) {
    return true;
  }

  /// <summary>
  /// The panoramic test runs first, so 2180 is false even though it is at least 2000, while 2100 is
  /// true and 1100 is false.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool IsHighResolutionModel (CqhGarnelioCamera* pThis, uint nModel) {

    bool ret;

    if (IsPanoramicModel (nModel)) {
      ret = false;
    } else {
      if ((nModel < 2000)) {
        ret = (false);
      } else {
        ret = (true);
      }
    }

    return (ret);

  }

  /// <summary>
  /// True whenever the int at offset 632 is nonzero, whatever its value.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool IsConnectedMaster (CqhGarnelioCamera* pThis) {

    int nConnected;

    if (0 != (*((int*) ((((byte*) (pThis))) + 632 /* bQsConnectedMaster */))))
      nConnected = (1);
    else
      nConnected = (0);
    return nConnected != 0;
  }

  /// <summary>
  /// Copies exactly 84 bytes into the camera at offset 316. GetVideoRequest copies the same 84
  /// bytes back, so it returns whatever was last stored here.
  /// </summary>
  internal unsafe static void SetVideoRequest (CqhGarnelioCamera* pThis, s_QSR_VideoRequest* pRequest) {
    memcpy (((((void*) ((((byte*) (pThis))) + 316 /* _VideoRequest */)))), ((((void*) (pRequest)))), (84));
  }

  internal unsafe static void GetVideoRequest (CqhGarnelioCamera* pThis, s_QSR_VideoRequest* pRequest) {
    memcpy (((((void*) (pRequest)))), ((((void*) ((((byte*) (pThis))) + 316 /* _VideoRequest */)))), (84));
  }

  /// <summary>
  /// Reads the model number from devProperty at offset 620. For non-panoramic models and for
  /// exactly 8360 or 8365, it returns dev's value unchanged; both of those numbers pass
  /// IsPanoramicModel, so they are carved out explicitly. Other panoramic models remap dev's value
  /// using the hard clamp byte at offset 665.
  /// </summary>
  internal unsafe static uint GetDeviceModelType (CqhGarnelioCamera* pThis) {
    uint modelType;

    if (!IsPanoramicModel (
        ((uint)(*((int*) ((((byte*) (pThis))) + 620 /* devProperty */))))
      )
    ) {
      return (dev (((CqhDevice*)(pThis))));
    }
    if ((((*((int*) ((((byte*) (pThis))) + 620 /* devProperty */))))) == (8365)) {
      return (dev (((CqhDevice*)(pThis))));
    }
    if ((((*((int*) ((((byte*) (pThis))) + 620 /* devProperty */))))) == (8360)) {
      return (dev (((CqhDevice*)(pThis))));
    }
    modelType = dev (((CqhDevice*)(pThis)));
    // Remap table, with the flag set and then clear: 1 gives 3 or 1, 2 gives 2 or 4, 3 gives 4 or
    // 2, and any other value gives 1 or 3. For example, model 2180 with dev returning 2 and the
    // flag clear gives 4.
    switch (modelType) {
    case 1:
      if (0 != (*((byte*) ((((byte*) (pThis))) + 665 /* m_bInHardClampMode */))))
        return ((uint)(3));
      else
        return ((uint)(1));

    case 2:
      if (0 != (*((byte*) ((((byte*) (pThis))) + 665 /* m_bInHardClampMode */))))
        return ((uint)(2));
      else
        return ((uint)(4));

    case 3:
      if (0 != (*((byte*) ((((byte*) (pThis))) + 665 /* m_bInHardClampMode */))))
        return ((uint)(4));
      else
        return ((uint)(2));

    default:
      if (0 != (*((byte*) ((((byte*) (pThis))) + 665 /* m_bInHardClampMode */))))
        return ((uint)(1));
      else
        return ((uint)(3));
    }

  }

  internal unsafe static void HandleCameraEx (CqhGarnelioCamera* pCamera) {
    buc (pCamera);
  }

  /// <summary>
  /// Sends "get?model" and treats 0 as "no model". It returns 0 when bvd fails or the reply is
  /// empty. A reply lacking "model=" is passed to bvf and also yields 0. Otherwise the whole reply
  /// goes to ParseModel.
  /// </summary>
  internal unsafe static uint GetModel (CqhGarnelioHttpClient* pThis) {
    string sTestRequest = null;
    string sResponse;
    string sResponseHeader;
    string sResponseBody;
    sTestRequest = "";
    sResponse = "";
    sResponseHeader = "";
    sResponseBody = "";
    sTestRequest = sTestRequest + "get?" + "model";
    if (0 != (int)bvd (pThis, sTestRequest, ref sResponse, ref sResponseHeader, ref sResponseBody, 7500U, 0))
    {
      return (0);
    }

    if (sResponse == "")
    {
      return (0);
    }

    if ((sResponse.Contains ("model=")))
    {

      return (ParseModel (pThis, sResponse));

    }
    else
    {
      bvf (pThis, sResponse);
      return (0);
    }

  }

  /// <summary>
  /// Keeps every digit character in the string and parses the result, so "model=2365" gives 2365.
  /// Digits anywhere are joined, so "model=2365 v2" gives 23652. If the string has no digits,
  /// Convert.ToUInt32 receives "" and throws FormatException, which nothing here catches.
  /// </summary>
  internal unsafe static uint ParseModel (CqhGarnelioHttpClient* pThis, string sModel) {
    int cntChr;
    var sModelClean = "";

    if (String.IsNullOrEmpty(sModel))
    {
      return (0);
    }

    for (cntChr = (0); cntChr < sModel.Length; cntChr++)
    {
        if (Char.IsDigit (sModel [cntChr])) {
          sModelClean = sModelClean + sModel [cntChr];
      }
    }

    return (Convert.ToUInt32 (sModelClean));

  }

  /// <summary>
  /// Sends "get?fwversion". The prefix is removed by its length from position 0, so the reply must
  /// begin with "fwversion=" for the remainder to parse: "fwversion=123" gives 123. A parse failure
  /// is caught, its message goes to bvf, and 0 is returned, the same value as a failed request.
  /// </summary>
  internal unsafe static uint GetFirmwareVersion (CqhGarnelioHttpClient* pThis) {

    string sTestRequest = null;
    string sTestRespond;
    string sResponseHeader;
    string sResponseBody;
    sTestRequest = "";
    sTestRespond = "";
    sResponseHeader = "";
    sResponseBody = "";

    string sCheckMessage;
    sTestRequest = sTestRequest + "get?" + "fwversion";

    if (0 != (int)bvd (pThis, sTestRequest, ref sTestRespond, ref sResponseHeader, ref sResponseBody, 7500U, 0))
    {
      return (0);
    }

    if (sTestRespond == "")
    {
      return (0);
    }

    sCheckMessage = "fwversion=";
    if ((sTestRespond.Contains (sCheckMessage)))
    {
        sCheckMessage = sTestRespond.Remove (0, sCheckMessage.Length);

      try
      {
          return (Convert.ToUInt32 (sCheckMessage));
      }
      catch (Exception ex)
      {
        bvf (pThis, ex.Message);
        return (0);
      }
    }
    else
    {
      bvf (pThis, sTestRespond);
      return (0);
    }
    
  }

  /// <summary>
  /// True only when the text after "rotate=" is exactly "180". Any other value, a failed request,
  /// an empty reply or a missing key gives false, and bvf is not called.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool IsRotated (CqhGarnelioHttpClient* pThis) {

    string sTestRequest = null;
    string sTestRespond;
    string sResponseHeader;
    string sResponseBody;
    sTestRequest = "";
    sTestRespond = "";
    sResponseHeader = "";
    sResponseBody = "";

    string sCheckMessage;
    sTestRequest = sTestRequest + "get?" + "rotate";

    if (0 != (int)bvd (pThis, sTestRequest, ref sTestRespond, ref sResponseHeader, ref sResponseBody, 7500U, 0))
    {
      return (false);
    }

    if (sTestRespond == "")
    {
      return (false);
    }

    sCheckMessage = "rotate=";

    if ((sTestRespond.Contains (sCheckMessage)))
    {
        sCheckMessage = sTestRespond.Remove (0, sCheckMessage.Length);

        return (sCheckMessage.Equals ("180"));
    }
    else
    {
      return false;
    }
    
  }

  /// <summary>
  /// Same request-and-parse pattern as GetFirmwareVersion with the "imgwidth=" key. Every failure
  /// path returns 0, so 0 cannot be told apart from an error.
  /// </summary>
  internal unsafe static uint GetImageWidth (CqhGarnelioHttpClient* pThis) {

    string sTestRequest = null;
    string sTestRespond;
    string sResponseHeader;
    string sResponseBody;
    sTestRequest = "";
    sTestRespond = "";
    sResponseHeader = "";
    sResponseBody = "";

    string sCheckMessage;
    sTestRequest = sTestRequest + "get?" + "imgwidth";

    if (0 != (int)bvd (pThis, sTestRequest, ref sTestRespond, ref sResponseHeader, ref sResponseBody, 7500U, 0))
    {
      return (0);
    }

    if (sTestRespond == "")
    {
      return (0);
    }

    sCheckMessage = "imgwidth=";
    if ((sTestRespond.Contains (sCheckMessage)))
    {
        sCheckMessage = sTestRespond.Remove (0, sCheckMessage.Length);

      try
      {
          return (Convert.ToUInt32 (sCheckMessage));
      }
      catch (Exception ex)
      {
        bvf (pThis, ex.Message);
        return (0);
      }
    }
    else
    {
      bvf (pThis, sTestRespond);
      return (0);
    }
    
  }

  /// <summary>
  /// Same pattern again with the "imgheight=" key, returning 0 on any failure.
  /// </summary>
  internal unsafe static uint GetImageHeight (CqhGarnelioHttpClient* pThis) {

    string sTestRequest = null;
    string sTestRespond;
    string sResponseHeader;
    string sResponseBody;
    sTestRequest = "";
    sTestRespond = "";
    sResponseHeader = "";
    sResponseBody = "";

    string sCheckMessage;
    sTestRequest = sTestRequest + "get?" + "imgheight";

    if (0 != (int)bvd (pThis, sTestRequest, ref sTestRespond, ref sResponseHeader, ref sResponseBody, 7500U, 0))
    {
      return (0);
    }

    if (sTestRespond == "")
    {
      return (0);
    }

    sCheckMessage = "imgheight=";
    if ((sTestRespond.Contains (sCheckMessage)))
    {
        sCheckMessage = sTestRespond.Remove (0, sCheckMessage.Length);

      try
      {
          return (Convert.ToUInt32 (sCheckMessage));
      }
      catch (Exception ex)
      {
        bvf (pThis, ex.Message);
        return (0);
      }
    }
    else
    {
      bvf (pThis, sTestRespond);
      return (0);
    }
    
  }

  /// <summary>
  /// Performs a full model request on each call and returns true for any nonzero model. An
  /// exception thrown by ParseModel reaches the caller.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool IsModelAvailable (CqhGarnelioHttpClient* pThis) {

    if (0 == GetModel (pThis)) {
      return (false);
    } else {
      return (true);
    }

  }

  /// <summary>
  /// Strips "netopt=" wherever it appears, parses the rest as an int and tests bit 64. "netopt=65"
  /// gives true and "netopt=1" gives false. A failed request or non-numeric text gives false.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool HasNetworkOptionFlag (CqhGarnelioHttpClient* pThis) {

    string sTestRequest;
    string sTestRespond = null;
    string sResponseHeader = null;
    string sResponseBody = null;

    bool t;

    int networkOptionsValue;

    sTestRequest = "get?netopt";
    if (0 != (int)bvd (pThis, sTestRequest, ref sTestRespond, ref sResponseHeader, ref sResponseBody, 7500U, 0))
    {
      return (false);

    }

    sTestRespond = sTestRespond.Replace ("netopt=", "");

    if (!int.TryParse (sTestRespond, out networkOptionsValue))
      return (false);

    if (0 != (networkOptionsValue & 64))
      t = true;
    else
      t = false;

    return (t);
  }

  /// <summary>
  /// Returns the reply with "streamip=" removed, without validating it, and "" when the request
  /// fails.
  /// </summary>
  internal unsafe static string GetStreamIp (CqhGarnelioHttpClient* pThis) {

    string sTestRequest;
    string sTestRespond = null;
    string sResponseHeader = null;
    string sResponseBody = null;
    sTestRequest = "get?streamip";
    if (0 != (int)bvd (pThis, sTestRequest, ref sTestRespond, ref sResponseHeader, ref sResponseBody, 7500U, 0)) {
      return ("");
    }

    sTestRespond = sTestRespond.Replace ("streamip=", "");
    return (sTestRespond);
  }

  /// <summary>
  /// Requests the path "stream.sdp" without the "get?" prefix and returns the whole reply text, or
  /// "" when the request fails.
  /// </summary>
  internal unsafe static string GetStreamSdp (CqhGarnelioHttpClient* pThis) {

    string strPath;

    string strRespose = null;

    string strResponseHeader = null;

    string strResponseBody = null;

    strPath = "stream.sdp";

    if (0 != (int)bvd (pThis, strPath, ref strRespose, ref strResponseHeader, ref strResponseBody, 7500U, 0)) {
      return ("");
    }

    return (strRespose);

  }

  /// <summary>
  /// Int32.TryParse sets PortNumber to 0 on bad text, so both a failed request and an unparsable
  /// reply return 0.
  /// </summary>
  internal unsafe static int GetRtpPort (CqhGarnelioHttpClient* pThis) {

    string sTestRequest;
    string sTestRespond = null;
    string sResponseHeader = null;
    string sResponseBody = null;

    int PortNumber = 0;

    sTestRequest = "get?rtpport";
    if (0 != (int)bvd (pThis, sTestRequest, ref sTestRespond, ref sResponseHeader, ref sResponseBody, 7500U, 0)) {
      return (0);
    }

    sTestRespond = sTestRespond.Replace ("rtpport=", "");
    Int32.TryParse (sTestRespond, out PortNumber);
    return PortNumber;

  }

  /// <summary>
  /// Builds, for example, "set?brightness=-5" and returns bvd's result directly; the reply text is
  /// discarded.
  /// </summary>
  internal unsafe static e_QSR_RESULT SetBrightness (CqhGarnelioHttpClient* pThis, int nValue) {

    string sTestRequest = null;
    string sResponse = null;
    string sResponseHeader;
    string sResponseBody;

    sTestRequest = "";
    sResponse = "";
    sResponseHeader = "";
    sResponseBody = "";

    e_QSR_RESULT ret;
    int nValueCopy = nValue;

    sTestRequest = sTestRequest + "set?" + "brightness" + "=" + nValueCopy;

    ret = bvd (pThis, sTestRequest, ref sResponse, ref sResponseHeader, ref sResponseBody, 7500U, 0);

    return (ret);

  }

  /// <summary>
  /// Per-sensor form: sensor 2 and value 10 give "set2?brightness=10".
  /// </summary>
  internal unsafe static e_QSR_RESULT SetBrightness (CqhGarnelioHttpClient* pThis, int nValue, int nSensorNumber) {

    string sTestRequest = null;
    string sResponse = null;
    string sResponseHeader;
    string sResponseBody;

    sTestRequest = "";
    sResponse = "";
    sResponseHeader = "";
    sResponseBody = "";

    sTestRequest = String.Format ("set{0}?brightness={1}", nSensorNumber, nValue);

    e_QSR_RESULT ret = bvd (pThis, sTestRequest, ref sResponse, ref sResponseHeader, ref sResponseBody, 7500U, 0);

    return (ret);

  }

  /// <summary>
  /// Same as SetBrightness with the key "saturation", returning bvd's result.
  /// </summary>
  internal unsafe static e_QSR_RESULT SetSaturation (CqhGarnelioHttpClient* pThis, int nValue) {

    string sTestRequest = null;
    string sResponse = null;
    string sResponseHeader;
    string sResponseBody;

    sTestRequest = "";
    sResponse = "";
    sResponseHeader = "";
    sResponseBody = "";

    e_QSR_RESULT ret;
    int nValueCopy = nValue;

    sTestRequest = sTestRequest + "set?" + "saturation" + "=" + nValueCopy;

    ret = bvd (pThis, sTestRequest, ref sResponse, ref sResponseHeader, ref sResponseBody, 7500U, 0);

    return (ret);

  }

  /// <summary>
  /// Per-sensor saturation: sensor 1 and value 40 give "set1?saturation=40".
  /// </summary>
  internal unsafe static e_QSR_RESULT SetSaturation (CqhGarnelioHttpClient* pThis, int nValue, int nSensorNumber) {

    string sTestRequest = null;
    string sResponse = null;
    string sResponseHeader;
    string sResponseBody;

    sTestRequest = "";
    sResponse = "";
    sResponseHeader = "";
    sResponseBody = "";

    e_QSR_RESULT ret;
    int nValueCopy = nValue;

    sTestRequest = String.Format ("set{0}?saturation={1}", nSensorNumber, nValueCopy.ToString ());

    ret = bvd (pThis, sTestRequest, ref sResponse, ref sResponseHeader, ref sResponseBody, 7500U, 0);

    return (ret);

  }

  /// <summary>
  /// Same pattern with the key "sharpness".
  /// </summary>
  internal unsafe static e_QSR_RESULT SetSharpness (CqhGarnelioHttpClient* pThis, int nValue) {

    string sTestRequest = null;
    string sResponse = null;
    string sResponseHeader;
    string sResponseBody;

    sTestRequest = "";
    sResponse = "";
    sResponseHeader = "";
    sResponseBody = "";

    e_QSR_RESULT ret;
    int nValueCopy = nValue;

    sTestRequest = sTestRequest + "set?" + "sharpness" + "=" + nValueCopy;

    ret = bvd (pThis, sTestRequest, ref sResponse, ref sResponseHeader, ref sResponseBody, 7500U, 0);

    return (ret);

  }

  /// <summary>
  /// Per-sensor sharpness: sensor 3 and value 7 give "set3?sharpness=7".
  /// </summary>
  internal unsafe static e_QSR_RESULT SetSharpness (CqhGarnelioHttpClient* pThis, int nValue, int nSensorNumber) {

    string sTestRequest = null;
    string sResponse = null;
    string sResponseHeader;
    string sResponseBody;

    sTestRequest = "";
    sResponse = "";
    sResponseHeader = "";
    sResponseBody = "";

    e_QSR_RESULT ret;
    int nValueCopy = nValue;

    sTestRequest = String.Format ("set{0}?sharpness={1}", nSensorNumber, nValueCopy.ToString ());

    ret = bvd (pThis, sTestRequest, ref sResponse, ref sResponseHeader, ref sResponseBody, 7500U, 0);

    return (ret);

  }

  /// <summary>
  /// Turns a rectangle into corner coordinates: x1 is left plus width and y1 is top plus height.
  /// For example, full resolution, quality 80 and 16, 32, 640, 480 give
  /// "image?res=full&amp;x0=16&amp;y0=32&amp;x1=656&amp;y1=512&amp;quality=80&amp;doublescan=0".
  /// Only eHalfResolution yields "half"; every other value yields "full".
  /// </summary>
  internal unsafe static string BuildImageRequest (CqhGarnelioHttpClient* pThis, IMAGE_RESOLUTION res, int nQuality, int nLeft, int nTop, int nWidth, int nHeight) {

    string sRequest;
    sRequest = "";
    sRequest = sRequest + "image?";
    sRequest = sRequest + "res=";
    if (res == IMAGE_RESOLUTION.eHalfResolution) {
      sRequest = sRequest + "half";
    } else {
      sRequest = sRequest + "full";
    }

    sRequest = sRequest + "&";
    sRequest = sRequest + "x0=" + nLeft;
    sRequest = sRequest + "&";
    sRequest = sRequest + "y0=" + nTop;
    sRequest = sRequest + "&";
    sRequest = sRequest + "x1=" + (nLeft + nWidth);
    sRequest = sRequest + "&";
    sRequest = sRequest + "y1=" + (nTop + nHeight);
    sRequest = sRequest + "&";
    sRequest = sRequest + "quality=" + nQuality;
    sRequest = sRequest + "&";
    sRequest = sRequest + "doublescan=0";

    return (sRequest);

  }

  /// <summary>
  /// Reads the zero-terminated username at offset 20 and password at offset 276 (the username slot
  /// spans 256 bytes). Returns true only when both are nonempty.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal unsafe static bool HasCredentials (CqhGarnelioHttpClient* pThis) {

    string strUser;
    string strPassword;

    strUser = new string (((sbyte*) ((((byte*) (pThis))) + 20 /* szUsername */)));
    strPassword = new string (((sbyte*) ((((byte*) (pThis))) + 276 /* szPassword */)));

    if ((strUser != "") && (strPassword != "")) {
      return (true);
    } else {
      return (false);
    }

  }

  /// <summary>
  /// Builds an HTTP Basic authorization header line by Base64-encoding "user:password" with
  /// Encoding.Default. User "a" and password "b" give "Authorization: Basic YTpi". The line carries
  /// no trailing line break and is only returned, not sent.
  /// </summary>
  internal unsafe static string GetAuthorizationHeader (CqhGarnelioHttpClient* pThis) {

    string sUserAndPassword;
    string sOutput;

    sUserAndPassword = new string (((sbyte*) ((((byte*) (pThis))) + 20 /* szUsername */))) + ":" + new string (((sbyte*) ((((byte*) (pThis))) + 276 /* szPassword */)));
    sOutput = "Authorization: Basic " + Convert.ToBase64String (System.Text.Encoding.Default.GetBytes (sUserAndPassword));

    return (sOutput);

  }

  /// <summary>
  /// Lets the caller choose the timeout instead of 7500. The header and body outputs are discarded,
  /// and only the response text and bvd's result reach the caller.
  /// </summary>
  internal unsafe static e_QSR_RESULT SendRequest (CqhGarnelioHttpClient* pThis, string strRequest, ref string strResponse, uint nTimeOut) {

    string strHeader = null;
    string strBody = null;

    strHeader = "";
    strBody = "";

    return bvd (pThis, strRequest, ref strResponse, ref strHeader, ref strBody, nTimeOut, 0);

  }
}
