/*
 * Static handlers take a raw pointer b to a native object and read or write its fields at fixed
 * byte offsets, storing pointers as 32-bit ints. Engine callbacks for the recorder and login
 * objects update status words (recorder offset 52064, login offset 20) and report a code to ord.
 * The CSeltaRixDlg handlers work through the video zone embedded at offset 432 and the RunParams
 * pointer at offset 20024. Most dialog actions bracket their work with oup(b, 0) and oup(b, 1),
 * which pass that value to a fixed set of controls and record it in a flag. The remaining
 * functions serve a linked binary tree whose nodes keep left, parent and right links at offsets 0,
 * 4 and 8, a nil flag byte at 13 and the value at 16, anchored by a head node.
 */
using System;
using System.Windows.Forms;

    partial class Module1 {
        /// <summary>
        /// Does nothing, so the user-details result and its data are ignored.
        /// </summary>
        internal unsafe static void oqv(CqLogin *b, e_CQ_RESULT Result, s_QS_MoreInfoGetCurrentUserDetails *pUserDetails) {
        }

        internal unsafe static void oqw(SolvetorRecorder *b) {
            // Clears the 8-byte time record at offset 52076, the same block that ork passes to
            // HandleNewPlaybackTime as the stored time, so the next call starts from all-zero
            // bytes.
            memset((byte *)((nint)b + 52076), 0, 8);
        }

        /// <summary>
        /// this function is called when we have a new FPS value from the engine
        /// </summary>
        /// <param name="b"></param>
        /// <param name="Result"></param>
        /// <param name="pFpsData"></param>
        internal unsafe static void oqx(SolvetorRecorder *b, e_QS_RESULT Result, s_QS_MsgFPS *pFpsData) {
        }

        /// <summary>
        /// this function is called with new information during init. the UI needs to be changed accordingly.
        /// </summary>
        /// <param name="b"></param>
        /// <param name="pMoreInfo"></param>
        internal unsafe static void oqy(SolvetorRecorder *b, s_QS_MoreInfoDuringInitialization *pMoreInfo) {
        }

        /// <summary>
        /// this function is called when we get a response from the engine with the result of the Open Session operation.
        /// </summary>
        /// <param name="b"></param>
        /// <param name="result"></param>
        internal unsafe static void orf(SolvetorRecorder *b, e_QS_RESULT result) {
            // Here b points 116 bytes into the owning recorder, so b - 116 recovers the recorder.
            // A zero result sets the recorder's status word at 52064 (read back by osn) to 1, and
            // any other result leaves it unchanged. ord is told code 1 whether or not the open
            // succeeded.
            if ((int)result == 0) {
                *(int *)((nint)b - 116 + 52064) = 1;
            }
            ord((SolvetorRecorder *)((nint)b - 116), 1);
        }

        /// <summary>
        /// this function is called when the video transmission has halted because of a
        /// transmission problem.
        /// </summary>
        /// <param name="b"></param>
        /// <param name="result"></param>
        internal unsafe static void orh(SolvetorRecorder *b, e_QS_RESULT result) {
            // Uses the same 116-byte adjustment as orf and reports code 2 to ord. The result is
            // not examined and the status word is not touched.
            ord((SolvetorRecorder *)((nint)b - 116), 2);
        }

        /// <summary>
        /// this function is called when we get a Ping response from the engine.
        /// </summary>
        /// <param name="b"></param>
        /// <param name="hSessionID"></param>
        /// <param name="nPingValue"></param>
        internal unsafe static void orj(SolvetorRecorder *b, s_QS_Session *hSessionID, uint nPingValue) {
            // Here b is the recorder itself and b + 116 is passed on as the CqRecorder part, the
            // reverse of the adjustment in orf and orh. The session handle and ping value reach
            // sdm unchanged.
            sdm((CqRecorder *)((nint)b + 116), hSessionID, nPingValue);
        }

        /// <summary>
        /// this function is called when we get a new time from the engine in response to a WM_QS_PLAYBACK_SET_TIME or WM_QS_PLAYBACK_STEP_FORWARD or WM_QS_PLAYBACK_STEP_REVERSE
        /// function call that we have done.
        /// </summary>
        /// <param name="pTime"></param>
        internal unsafe static void ork(SolvetorRecorder *b, s_QS_Time *pTime) {
            // Passes -1, the time record at 52076 (zeroed by oqw) and the window pointer stored at
            // 52072 by oso. After ovx has run, that pointer is null.
            HandleNewPlaybackTime(-1, pTime, (s_QS_Time *)((nint)b + 52076), (CWnd *)(*(int *)((nint)b + 52072)));
        }

        /// <summary>
        /// this function is called when we have a login response.
        /// </summary>
        /// <param name="b"></param>
        /// <param name="result"></param>
        internal unsafe static void orq(SolvetorLogin *b, e_CQ_RESULT result, s_QS_MoreInfoLogin *pMoreInfo) {
            // On a zero result the login status word at offset 20 (read by osp) becomes 0; any
            // other result leaves it unchanged. The recorder to notify is the 32-bit pointer held
            // at offset 16, and it is sent code 3 either way.
            if ((int)result == 0) {
                *(int *)((nint)b + 20) = 0;
            }
            ord((SolvetorRecorder *)(*(int *)((nint)b + 16)), 3);
        }

        internal unsafe static AFX_MSGMAP *orv(CSeltaRixApp *b) {
            return orw();
        }

        internal unsafe static int osd(CSeltaRixApp *b) {
            return uhe((CWinApp *)b);
        }

        /// <summary>
        /// ose, osf and osg return fixed values (5000, null, 0) and never read the app object.
        /// </summary>
        internal unsafe static uint ose(CWinApp *b) {
            return (uint)5000;
        }

        internal unsafe static void *osf(CWinApp *b) {
            return null;
        }

        internal unsafe static uint osg(CWinApp *b) {
            return (uint)0;
        }

        internal unsafe static int osh(CWinApp *b) {
            // osh through osm each test one bit of the flag word at offset 172, from 32 down to 1.
            // The result is the masked value rather than 1, so with the word 0x2C this returns 32,
            // osi returns 0 and osj returns 8.
            return (int)(uint)(*(int *)((nint)b + 172)) & 32;
        }

        internal unsafe static int osi(CWinApp *b) {
            return (int)(uint)(*(int *)((nint)b + 172)) & 16;
        }

        internal unsafe static int osj(CWinApp *b) {
            return (int)(uint)(*(int *)((nint)b + 172)) & 8;
        }

        internal unsafe static int osk(CWinApp *b) {
            return (int)(uint)(*(int *)((nint)b + 172)) & 4;
        }

        internal unsafe static int osl(CWinApp *b) {
            return (int)(uint)(*(int *)((nint)b + 172)) & 2;
        }

        internal unsafe static int osm(CWinApp *b) {
            return (int)(uint)(*(int *)((nint)b + 172)) & 1;
        }

        internal unsafe static int MessageBox(HWND__ *hWnd, sbyte *lpText, sbyte *lpCaption, uint uType) {
            // Forwards to the ANSI MessageBoxA, so the text and caption must be narrow
            // null-terminated strings.
            return MessageBoxA(hWnd, lpText, lpCaption, uType);
        }

        internal unsafe static SolvetorRecorder.Status osn(SolvetorRecorder *b) {
            // Reads the status word that orf sets to 1 after a successful open.
            return (SolvetorRecorder.Status)(*(int *)((nint)b + 52064));
        }

        internal unsafe static void oso(SolvetorRecorder *b, CWnd *pDlg) {
            *(int *)((nint)b + 52072) = (int)pDlg;
        }

        internal unsafe static SolvetorLogin.Status osp(SolvetorLogin *b) {
            // Reads the word that orq sets to 0 on a successful login. otw calls orp only while
            // this reads 0.
            return (SolvetorLogin.Status)(*(int *)((nint)b + 20));
        }

        internal unsafe static std._Iterator_base12 *ofn(std._Iterator_base12 *b) {
            *(int *)b = 0;
            *(int *)((nint)b + 4) = 0;
            return b;
        }

        internal unsafe static void osr(std._Iterator_base12 *b) {
            *(int *)b = 0;
        }

        internal unsafe static std._Iterator_base12 **ost(std._Iterator_base12 *b) {
            return (std._Iterator_base12 **)((nint)b + 4);
        }

        internal unsafe static SolvetorParams *osv(SolvetorParams *b) {
            // Zeroes all 404 bytes of the parameters block and returns the same pointer, so a call
            // can be chained at construction.
            memset(b, 0, 404);
            return b;
        }

        internal unsafe static void osw(RunParams *b, SolvetorVideoModel.Mode eMode) {
            *(int *)b = (int)eMode;
        }

        internal unsafe static bool osx(RunParams *b) {
            return *(int *)b == 2;
        }

        internal unsafe static void osy(SolvetorVideoZone *b, RunParams *pParams) {
            *(int *)((nint)b + 120) = (int)pParams;
        }

        internal unsafe static CBrush *osz(SolvetorVideoZone *b) {
            // Returns the brush embedded at offset 124 of the zone, not a copy. ovw hands it out
            // as the zone's background.
            return (CBrush *)((nint)b + 124);
        }

        /// <summary>
        /// Does nothing with either dialog pointer.
        /// </summary>
        internal unsafe static void otb(CqmDialogBox *b, CqmDialogBox *pWhoHasBeenClosed) {
        }

        internal unsafe static void otd(PtzButton *b, e_QS_PtzCommand ePtzAction, SolvetorVideoZone *pVideoZone) {
            *(int *)((nint)b + 796) = (int)ePtzAction;
            *(int *)((nint)b + 800) = (int)pVideoZone;
        }

        internal unsafe static void otf(PtzButton *b) {
            pna((CmxShadeButton *)b);
        }

        internal unsafe static void oti(CAboutDlg *b) {
            uir((CDialog *)b);
        }

        internal unsafe static void otj(CAboutDlg *b, CDataExchange *pDX) {
            uiq((CWnd *)b, pDX);
        }

        internal unsafe static AFX_MSGMAP *otk(CAboutDlg *b) {
            return otl();
        }

        internal unsafe static AFX_MSGMAP *otm(PtzButton *b) {
            return otn();
        }

        internal unsafe static void oto(PtzButton *b, uint nFlags, CPoint point) {
            // The base handler runs first. The stored command is then sent to the zone with two
            // zero arguments, and a button with no zone (800 == 0) runs only the base handler.
            poc((CmxShadeButton *)b, nFlags, point);
            if (*(int *)((nint)b + 800) != 0) {
                phq((SolvetorVideoZone *)(*(int *)((nint)b + 800)), (e_QS_PtzCommand)(*(int *)((nint)b + 796)), 0, 0);
            }
        }

        internal unsafe static void otp(PtzButton *b, uint nFlags, CPoint point) {
            // Mirrors oto but always sends e_QS_PtzStop instead of the stored command, so the zone
            // is told to stop whichever command was assigned.
            pod((CmxShadeButton *)b, nFlags, point);
            if (*(int *)((nint)b + 800) != 0) {
                phq((SolvetorVideoZone *)(*(int *)((nint)b + 800)), e_QS_PtzCommand.e_QS_PtzStop, 0, 0);
            }
        }

        internal unsafe static void ott(std.op *b) {
            owa((std.ov *)b);
        }

        internal unsafe static void otu(CmxDialogBox *b) {
            uir((CDialog *)b);
        }

        /// <summary>
        /// kill zone list.
        /// kill remote login.
        /// </summary>
        /// <param name="b"></param>
        internal unsafe static void otw(CSeltaRixDlg *b) {
            // Tears down in order: the zone, the object at 20016, the login at 20012, then the
            // RunParams at 20024. Each pointer is zeroed after release, so a second call finds
            // zeros and skips those steps, though phm still runs.
            phm((SolvetorVideoZone *)((nint)b + 432));
            if (*(int *)((nint)b + 20016) != 0) {
                oyr(*(int *)((nint)b + 20016));
                *(int *)((nint)b + 20016) = 0;
            }
            // orp runs only while the login status is 0, which orq sets after a zero result. It
            // has to come before oys because the pointer is cleared right after that release.
            if (*(int *)((nint)b + 20012) != 0 && (int)osp((SolvetorLogin *)(*(int *)((nint)b + 20012))) == 0) {
                orp((SolvetorLogin *)(*(int *)((nint)b + 20012)));
            }
            if (*(int *)((nint)b + 20012) != 0) {
                oys((SolvetorLogin *)(*(int *)((nint)b + 20012)));
                *(int *)((nint)b + 20012) = 0;
            }
            if (*(int *)((nint)b + 20024) != 0) {
                oyt((RunParams *)(*(int *)((nint)b + 20024)));
                *(int *)((nint)b + 20024) = 0;
            }
        }

        internal unsafe static void otx(CSeltaRixDlg *b, CDataExchange *pDX) {
            // The base exchange runs first, then each control ID is bound to the member window
            // object at the given offset. ID 1023 binds the video zone at 432, which most handlers
            // below use.
            tpv((CqmDialogBox *)b, pDX);
            DDX_Control(pDX, 1023, (CWnd *)((nint)b + 432));
            DDX_Control(pDX, 1024, (CWnd *)((nint)b + 8604));
            DDX_Control(pDX, 1, (CWnd *)((nint)b + 9400));
            DDX_Control(pDX, 1032, (CWnd *)((nint)b + 19748));
            DDX_Control(pDX, 1025, (CWnd *)((nint)b + 19876));
            DDX_Control(pDX, 1017, (CWnd *)((nint)b + 12584));
            DDX_Control(pDX, 1013, (CWnd *)((nint)b + 10196));
            DDX_Control(pDX, 1012, (CWnd *)((nint)b + 10992));
            DDX_Control(pDX, 1018, (CWnd *)((nint)b + 13380));
            DDX_Control(pDX, 1016, (CWnd *)((nint)b + 11788));
            DDX_Control(pDX, 1010, (CWnd *)((nint)b + 14176));
            DDX_Control(pDX, 1011, (CWnd *)((nint)b + 14972));
            DDX_Control(pDX, 1014, (CWnd *)((nint)b + 15768));
            DDX_Control(pDX, 1015, (CWnd *)((nint)b + 16564));
            DDX_Control(pDX, 1029, (CWnd *)((nint)b + 17360));
            DDX_Control(pDX, 1030, (CWnd *)((nint)b + 18156));
            DDX_Control(pDX, 1031, (CWnd *)((nint)b + 18952));
            DDX_Control(pDX, 1008, (CWnd *)((nint)b + 564));
            DDX_Control(pDX, 1009, (CWnd *)((nint)b + 1368));
            DDX_Control(pDX, 1000, (CWnd *)((nint)b + 2172));
            DDX_Control(pDX, 1002, (CWnd *)((nint)b + 2976));
            DDX_Control(pDX, 1001, (CWnd *)((nint)b + 3780));
            DDX_Control(pDX, 1003, (CWnd *)((nint)b + 4584));
            DDX_Control(pDX, 1004, (CWnd *)((nint)b + 5388));
            DDX_Control(pDX, 1006, (CWnd *)((nint)b + 6192));
            DDX_Control(pDX, 1005, (CWnd *)((nint)b + 6996));
            DDX_Control(pDX, 1007, (CWnd *)((nint)b + 7800));
        }

        internal unsafe static AFX_MSGMAP *oty(CSeltaRixDlg *b) {
            return otz();
        }

        internal unsafe static void GetAppDir(sbyte *aszDirBuf, uint aszDirBufLen) {
            // A null module handle makes GetModuleFileNameA fill the buffer with the running
            // executable's path.
            GetModuleFileNameA(0, aszDirBuf, aszDirBufLen);
            // 92 is the backslash character. Writing 0 at the last one cuts off the file name, so
            // "dir\app.exe" becomes "dir" with no trailing separator.
            sbyte *sz = strrchr(aszDirBuf, 92);
            *sz = 0;
        }

        internal unsafe static HICON__ *oug(CSeltaRixDlg *b) {
            // Returns the icon handle stored as a 32-bit int at offset 20004.
            return (HICON__ *)(*(int *)((nint)b + 20004));
        }

        internal unsafe static void ouj(CSeltaRixDlg *b) {
            oui(b);
        }

        internal unsafe static bool oum(CSeltaRixDlg *b, RunParams *@params, uint nRects) {
            // The word at 20028 carries a value from a one-rect call to the next call with another
            // count. For example, with phs returning 3, a call with 1 applies one(params, 0, 3)
            // and stores 3; a later call with 4 applies 3 again and resets the word to -1.
            if (nRects == 1) {
                int i = phs((SolvetorVideoZone *)((nint)b + 432));
                // A phs result of 0 or less is not applied and is stored as -1, so the next
                // multi-rect call applies nothing.
                if (i > 0) {
                    one(@params, 0, i);
                    *(int *)((nint)b + 20028) = i;
                }
                else {
                    *(int *)((nint)b + 20028) = -1;
                }
            }
            else {
                // Only a positive remembered value is applied, and the word returns to -1 either
                // way, so a value is reapplied at most once.
                if (*(int *)((nint)b + 20028) > 0) {
                    one(@params, 0, *(int *)((nint)b + 20028));
                }
                *(int *)((nint)b + 20028) = -1;
            }
            // When the mode word is 2 and phx accepts the zone, the zone is updated in place
            // through phy and true is returned. That call uses the RunParams stored at 20024
            // rather than @params, and the phr/php rebuild below is skipped.
            if (osx(@params) && phx((SolvetorVideoZone *)((nint)b + 432))) {
                bool flag = phw((SolvetorVideoZone *)((nint)b + 432));
                phy((SolvetorVideoZone *)((nint)b + 432), (RunParams *)(*(int *)((nint)b + 20024)), flag, nRects);
                return true;
            }
            // Otherwise the zone is reset by phr, given the new params, and ouq gets 1 or 0 from
            // the same mode test. php's result becomes the return value.
            phr((SolvetorVideoZone *)((nint)b + 432));
            osy((SolvetorVideoZone *)((nint)b + 432), @params);
            ouq(b, osx(@params) ? 1 : 0);
            return php((SolvetorVideoZone *)((nint)b + 432), @params, nRects);
        }

        internal unsafe static void oun(CSeltaRixDlg *b) {
            // Nothing happens until a RunParams object exists at 20024; ouo, our and ovf through
            // ovi use the same guard.
            if (*(int *)((nint)b + 20024) == 0) {
                return;
            }
            // The mode is written before oum, so oum's mode test sees the new value. nRects 0
            // takes the branch that reapplies any remembered value.
            oup(b, 0);
            osw((RunParams *)(*(int *)((nint)b + 20024)), SolvetorVideoModel.Mode.talkback);
            oum(b, (RunParams *)(*(int *)((nint)b + 20024)), 0);
            // Controls are re-enabled whatever oum returns, since its result is discarded.
            oup(b, 1);
        }

        internal unsafe static void ouo(CSeltaRixDlg *b) {
            if (*(int *)((nint)b + 20024) == 0) {
                return;
            }
            oup(b, 0);
            osw((RunParams *)(*(int *)((nint)b + 20024)), SolvetorVideoModel.Mode.playback);
            oum(b, (RunParams *)(*(int *)((nint)b + 20024)), 0);
            oup(b, 1);
        }

        internal unsafe static void oup(CSeltaRixDlg *b, int bEnable) {
            *(bool *)((nint)b + 20064) = bEnable != 0;
            uho(uij((CWnd *)b, 1024), bEnable);
            uho(uij((CWnd *)b, 1021), bEnable);
            uho(uij((CWnd *)b, 1022), bEnable);
            uho(uij((CWnd *)b, 1010), bEnable);
            uho(uij((CWnd *)b, 1011), bEnable);
            uho(uij((CWnd *)b, 1014), bEnable);
            uho(uij((CWnd *)b, 1015), bEnable);
            uho(uij((CWnd *)b, 1018), bEnable);
            uho(uij((CWnd *)b, 1017), bEnable);
            uho(uij((CWnd *)b, 1013), bEnable);
            uho(uij((CWnd *)b, 1012), bEnable);
            uho(uij((CWnd *)b, 1016), bEnable);
        }

        internal unsafe static void our(CSeltaRixDlg *b) {
            if (*(int *)((nint)b + 20024) == 0) {
                return;
            }
            oup(b, 0);
            // Same sequence as oun and ouo with a different mode.
            osw((RunParams *)(*(int *)((nint)b + 20024)), SolvetorVideoModel.Mode.record);
            oum(b, (RunParams *)(*(int *)((nint)b + 20024)), 0);
            oup(b, 1);
        }

        internal unsafe static void ous(CSeltaRixDlg *b) {
            oup(b, 0);
            // Runs without the RunParams guard of the other handlers. phy gets false and 0 rects
            // and is called only when phw reports true after phz.
            phz((SolvetorVideoZone *)((nint)b + 432));
            if (phw((SolvetorVideoZone *)((nint)b + 432))) {
                phy((SolvetorVideoZone *)((nint)b + 432), (RunParams *)(*(int *)((nint)b + 20024)), false, 0);
            }
            oup(b, 1);
        }

        internal unsafe static void ouu(CSeltaRixDlg *b) {
            oup(b, 0);
            // ouu, ouv, ouw and oux differ only in the step passed to pia, +1, +10, -1 and -10,
            // each with 100 as the second argument.
            pia((SolvetorVideoZone *)((nint)b + 432), 1, 100);
            oup(b, 1);
        }

        internal unsafe static void ouv(CSeltaRixDlg *b) {
            oup(b, 0);
            pia((SolvetorVideoZone *)((nint)b + 432), 10, 100);
            oup(b, 1);
        }

        internal unsafe static void ouw(CSeltaRixDlg *b) {
            oup(b, 0);
            pia((SolvetorVideoZone *)((nint)b + 432), -1, 100);
            oup(b, 1);
        }

        internal unsafe static void oux(CSeltaRixDlg *b) {
            oup(b, 0);
            pia((SolvetorVideoZone *)((nint)b + 432), -10, 100);
            oup(b, 1);
        }

        internal unsafe static int ouz(CSeltaRixDlg *b, uint wParam, int lParam) {
            // wParam carries the session pointer and lParam the ping value. They go to orj with
            // the recorder pointer stored at 20008, and the handler returns 0.
            orj((SolvetorRecorder *)(*(int *)((nint)b + 20008)), (s_QS_Session *)wParam, (uint)lParam);
            return 0;
        }

        internal unsafe static int ova(CSeltaRixDlg *b, uint wParam, int lParam) {
            // wParam is passed on unchanged as a plain value, and the handler returns 0.
            pib((SolvetorVideoZone *)((nint)b + 432), wParam);
            return 0;
        }

        internal unsafe static int ovb(CSeltaRixDlg *b, uint wParam, int lParam) {
            pic((SolvetorVideoZone *)((nint)b + 432));
            return 0;
        }

        internal unsafe static int ovc(CSeltaRixDlg *b, uint wParam, int lParam) {
            // wParam carries an object pointer that is cast back and handed to oph; ovd does the
            // same for omm.
            oph((SolvetorPlayback *)wParam);
            return 0;
        }

        internal unsafe static int ovd(CSeltaRixDlg *b, uint wParam, int lParam) {
            omm((SolvetorLiveVideo *)wParam);
            return 0;
        }

        internal unsafe static void ovf(CSeltaRixDlg *b) {
            if (*(int *)((nint)b + 20024) == 0) {
                return;
            }
            oup(b, 0);
            // ovf, ovg, ovh and ovi differ only in the rect count (16, 9, 4, 1). Only 1 takes the
            // phs branch of oum; the others reapply any remembered value.
            oum(b, (RunParams *)(*(int *)((nint)b + 20024)), 16);
            oup(b, 1);
        }

        internal unsafe static void ovg(CSeltaRixDlg *b) {
            if (*(int *)((nint)b + 20024) == 0) {
                return;
            }
            oup(b, 0);
            oum(b, (RunParams *)(*(int *)((nint)b + 20024)), 9);
            oup(b, 1);
        }

        internal unsafe static void ovh(CSeltaRixDlg *b) {
            if (*(int *)((nint)b + 20024) == 0) {
                return;
            }
            oup(b, 0);
            oum(b, (RunParams *)(*(int *)((nint)b + 20024)), 4);
            oup(b, 1);
        }

        internal unsafe static void ovi(CSeltaRixDlg *b) {
            if (*(int *)((nint)b + 20024) == 0) {
                return;
            }
            oup(b, 0);
            oum(b, (RunParams *)(*(int *)((nint)b + 20024)), 1);
            oup(b, 1);
        }

        internal unsafe static void ovl(std.oq *b) {
            // These forwarders step between the layered iterator types, which share one layout,
            // until ovr reaches ofp on the base.
            ovn((std.os *)b);
        }

        internal unsafe static std.os *ovm(std.os *b, std.os *other) {
            // This overload copies from another iterator; the one at 675 builds from a node and a
            // list instead.
            ovo((std.ot *)b, (std.ot *)other);
            return b;
        }

        internal unsafe static void ovn(std.os *b) {
            ovp((std.ot *)b);
        }

        internal unsafe static void ovp(std.ot *b) {
            ovr((std.ou *)b);
        }

        internal unsafe static std.ou *ovq(std.ou *b, std.ou *other) {
            // Both pointers go to the two-argument overload of ofn; the one-argument form at 143
            // only zeroes.
            ofn((std._Iterator_base12 *)b, (std._Iterator_base12 *)other);
            return b;
        }

        internal unsafe static void ovr(std.ou *b) {
            ofp((std._Iterator_base12 *)b);
        }

        /// <summary>
        /// Lower master volume.
        /// </summary>
        /// <param name="b"></param>
        internal unsafe static void ovt(CSeltaRixDlg *b) {
            // ovt, ovu and ovv differ only in the e_SolvetorDlgVolume value handed to ovs.
            ovs(b, e_SolvetorDlgVolume.lower);
        }

        /// <summary>
        /// Raise master volume.
        /// </summary>
        /// <param name="b"></param>
        internal unsafe static void ovu(CSeltaRixDlg *b) {
            ovs(b, e_SolvetorDlgVolume.raise);
        }

        /// <summary>
        /// Restore master volume.
        /// </summary>
        /// <param name="b"></param>
        internal unsafe static void ovv(CSeltaRixDlg *b) {
            ovs(b, e_SolvetorDlgVolume.restore);
        }

        internal unsafe static HBRUSH__ *ovw(CSeltaRixDlg *b, CDC *pDC, CWnd *pWnd, uint nCtlColor) {
            // Starts from the brush the base dialog chooses.
            HBRUSH__ *hBrush = pqs((CmxDialogBox *)b, pDC, pWnd, nCtlColor);
            // Compares the 32-bit word at offset 32 of the zone with the same word of pWnd. The
            // zone's own brush from osz replaces the base result only when they match.
            if (*(int *)((nint)b + 432 + 32) == *(int *)((nint)pWnd + 32)) {
                hBrush = uit(osz((SolvetorVideoZone *)((nint)b + 432)));
            }
            return hBrush;
        }

        internal unsafe static void ovx(CSeltaRixDlg *b) {
            // Any nonzero value at 20020 is passed to uhl and then cleared, so repeated calls skip
            // this step.
            if ((uint)(*(int *)((nint)b + 20020)) > 0) {
                uhl((CWnd *)b, (uint)(*(int *)((nint)b + 20020)));
                *(int *)((nint)b + 20020) = 0;
            }
            // Clears the recorder's window pointer before the dialog ends, so later ork calls pass
            // a null window instead of this dialog.
            oso((SolvetorRecorder *)(*(int *)((nint)b + 20008)), null);
            uhk((CDialog *)b);
        }

        internal unsafe static std.ow *owd(std.os *b) {
            // oww gives the value pointer, and oxc passes it through unchanged.
            return oxc(oww(b));
        }

        internal unsafe static bool owf(std.os *b, std.os *_Right) {
            // Returns the negation of owx for the two iterators.
            return !owx(b, _Right);
        }

        internal unsafe static std.oq *owg(std.oq *b, std.oq *other) {
            owi((std.os *)b, (std.os *)other);
            return b;
        }

        internal unsafe static void owh(std.ox *b) {
            owj((std.oy *)b);
        }

        internal unsafe static std.os *owi(std.os *b, std.os *other) {
            owk((std.ot *)b, (std.ot *)other);
            return b;
        }

        internal unsafe static void owj(std.oy *b) {
            owu((std.pb *)b);
        }

        internal unsafe static std.ot *owk(std.ot *b, std.ot *other) {
            // Copies the base words through ofo, then the current node pointer at offset 8, which
            // owz returns and owy advances.
            owl((std.ou *)b, (std.ou *)other);
            *(int *)((nint)b + 8) = *(int *)((nint)other + 8);
            return b;
        }

        internal unsafe static std.ou *owl(std.ou *b, std.ou *other) {
            ofo((std._Iterator_base12 *)b, (std._Iterator_base12 *)other);
            return b;
        }

        internal unsafe static std.ov *owm(std.ov *b, std.ol *_Parg, std.oz *_Al) {
            // The comparator argument is not stored; oxh ignores it and only builds the allocator
            // part.
            oxh((std.ox *)b, _Parg, _Al);
            return b;
        }

        internal unsafe static std.pa **owo(std.ov *b) {
            // The tree's head node is the pointer at offset 4, and this returns the address of its
            // left link. oxs and oxz give its parent and right links.
            return oxk((std.pa *)(*(int *)((nint)b + 4)));
        }

        internal unsafe static uint *owq(std.ov *b, std.pa *_Pnode) {
            // Treats the value at node offset 16 as a uint key and returns its address.
            return oxg(b, oxn(_Pnode));
        }

        internal unsafe static bool owr(std.ol *b, uint *_Left, uint *_Right) {
            // Strict less-than on the keys: 3 and 5 give true, 5 and 5 give false.
            return *_Left < *_Right;
        }

        internal unsafe static std.ol *ows(std.ox *b, std.ol *c) {
            return c;
        }

        internal unsafe static std.oz *owt(std.oz *b) {
            return (std.oz *)b;
        }

        internal unsafe static sbyte *owv(std.pa *_Pnode) {
            // Node layout: left link at 0 (oxk), parent at 4 (oxl), right at 8 (oxm), a byte at 12
            // (oyf), the nil flag byte at 13 (this one) and the value at 16 (oxn). A nonzero flag
            // marks the head node, which stands in for every empty link.
            return (sbyte *)((nint)_Pnode + 13);
        }

        internal unsafe static std.ot *owy(std.ot *b) {
            std.pa *_Pnode;
            // Advances to the next node in key order. On the head node (end) the iterator does not
            // move.
            if (*owv((std.pa *)(*(int *)((nint)b + 8))) != 0) {
            }
            else if (*owv(*oxm((std.pa *)(*(int *)((nint)b + 8)))) == 0) {
                *(int *)((nint)b + 8) = (int)oxo(*oxm((std.pa *)(*(int *)((nint)b + 8))));
            }
            else {
                // Without a right child, climb while the current node is its parent's right child
                // and stop at the first parent reached from the left. From the largest key the
                // climb reaches the head, so the iterator becomes end.
                for (; ; ) {
                    _Pnode = *oxl((std.pa *)(*(int *)((nint)b + 8)));
                    if (*owv(_Pnode) != 0 || (std.pa *)(*(int *)((nint)b + 8)) != *oxm(_Pnode)) {
                        break;
                    }
                    *(int *)((nint)b + 8) = (int)_Pnode;
                }
                *(int *)((nint)b + 8) = (int)_Pnode;
            }
            return b;
        }

        internal unsafe static std.pa *owz(std.ot *b) {
            // Returns the current node pointer held at offset 8.
            return (std.pa *)(*(int *)((nint)b + 8));
        }

        internal unsafe static std.oq *oxa(std.oq *b, std.pa *_Pnode, std.pc *_Plist) {
            // Builds the iterator from a node and its owning list through the three-argument ovm.
            ovm((std.os *)b, _Pnode, _Plist);
            return b;
        }

        internal unsafe static std.ow *oxb(std.oq *b) {
            // Both helpers pass the value pointer through unchanged.
            return oxq(oxp(b));
        }

        internal unsafe static std.ow *oxc(std.ow *_Val) {
            return (std.ow *)oyw(_Val);
        }

        internal unsafe static void oxd(std.pc *b) {
            // Forwards to the shared container-base routine ugp.
            ugp((std._Container_base12 *)b);
        }

        internal unsafe static uint *oxg(std.ov *b, std.ow *_Val) {
            // The comparator object b is not used; the value address is reused as the key address.
            return oyy(_Val);
        }

        internal unsafe static std.ox *oxh(std.ox *b, std.ol *unusedPred, std.oz *_Al) {
            // The comparator is not kept, as the parameter name says; only the allocator part is
            // set up.
            oxt((std.oy *)b, _Al);
            return b;
        }

        internal unsafe static std.pa **oxk(std.pa *_Pnode) {
            return (std.pa **)_Pnode;
        }

        internal unsafe static std.pa **oxl(std.pa *_Pnode) {
            return (std.pa **)((nint)_Pnode + 4);
        }

        internal unsafe static std.pa **oxm(std.pa *_Pnode) {
            return (std.pa **)((nint)_Pnode + 8);
        }

        internal unsafe static std.ow *oxn(std.pa *_Pnode) {
            return (std.ow *)((nint)_Pnode + 16);
        }

        internal unsafe static std.pa *oxo(std.pa *_Pnode) {
            // Returns the leftmost node of the subtree, which holds the smallest key. A node whose
            // left link is already the head is returned as it is.
            while (*owv(*oxk(_Pnode)) == 0) {
                _Pnode = *oxk(_Pnode);
            }
            return _Pnode;
        }

        internal unsafe static std.os *ovm(std.os *b, std.pa *_Pnode, std.pc *_Plist) {
            // This overload ties the iterator to a node and the list that owns it.
            ovo((std.ot *)b, _Pnode, _Plist);
            return b;
        }

        internal unsafe static std.ow *oxp(std.oq *b) {
            return oww((std.os *)b);
        }

        internal unsafe static std.ow *oxq(std.ow *_Val) {
            return ozd(_Val);
        }

        internal unsafe static void oxr(std.ov *b) {
            // Clears the tree: oyb first, then oxx on the root.
            oyb(b, b, 0);
            oxx(b, *oxs(b));
            *oxs(b) = (std.pa *)(*(int *)((nint)b + 4));
            *owo(b) = (std.pa *)(*(int *)((nint)b + 4));
            *oxz(b) = (std.pa *)(*(int *)((nint)b + 4));
            *(int *)((nint)b + 8) = 0;
        }

        internal unsafe static std.pa **oxs(std.ov *b) {
            // The head's parent link holds the root; oxy and oya replace it when they rotate the
            // root.
            return oxl((std.pa *)(*(int *)((nint)b + 4)));
        }

        internal unsafe static std.oy *oxt(std.oy *b, std.oz *_Al) {
            oyc((std.pb *)b, _Al);
            return b;
        }

        internal unsafe static std.pf *oxu(std.pb *b, std.pf *c) {
            // Calls oyd on c and returns c; b is not used.
            oyd(c);
            return c;
        }

        internal unsafe static void oxv(std.pf *b, std.pa *_Ptr, uint _Count) {
            // The count is ignored; oye frees the single node with delete.
            oye((std.pi *)b, _Ptr, _Count);
        }

        internal unsafe static void oxw(std.ph *b, std._Container_proxy *_Ptr, uint _Count) {
            // Forwards the proxy and count to oiy.
            oiy((std.jq *)b, _Ptr, _Count);
        }

        internal unsafe static std.ou *ovq(std.ou *b) {
            ofn((std._Iterator_base12 *)b);
            return b;
        }

        internal unsafe static void oxy(std.ov *b, std.pa *_Wherenode) {
            // Left rotation around _Wherenode: its right child _Pnode takes its place, and
            // _Pnode's old left subtree becomes _Wherenode's right subtree. For example, with A as
            // parent of B on the right and B's left child C, afterwards B is parent of A and A's
            // right child is C.
            std.pa *_Pnode = *oxm(_Wherenode);
            *oxm(_Wherenode) = *oxk(_Pnode);
            // The moved subtree's parent link is set only when it is a real node, since the head's
            // links must not change here.
            if (*owv(*oxk(_Pnode)) == 0) {
                *oxl(*oxk(_Pnode)) = _Wherenode;
            }
            *oxl(_Pnode) = *oxl(_Wherenode);
            // _Pnode is linked into whichever slot held _Wherenode: the root link in the head, or
            // the parent's left or right link.
            if (!(_Wherenode != *oxs(b))) {
                *oxs(b) = _Pnode;
            }
            else if (!(_Wherenode != *oxk(*oxl(_Wherenode)))) {
                *oxk(*oxl(_Wherenode)) = _Pnode;
            }
            else {
                *oxm(*oxl(_Wherenode)) = _Pnode;
            }
            *oxk(_Pnode) = _Wherenode;
            *oxl(_Wherenode) = _Pnode;
        }

        internal unsafe static std.pa **oxz(std.ov *b) {
            // The head's right link, one of the three that oxr resets to the head.
            return oxm((std.pa *)(*(int *)((nint)b + 4)));
        }

        internal unsafe static void oya(std.ov *b, std.pa *_Wherenode) {
            // Right rotation, the mirror of oxy: the left child rises, and its right subtree
            // becomes _Wherenode's left subtree, with the same root and parent-slot handling.
            std.pa *_Pnode = *oxk(_Wherenode);
            *oxk(_Wherenode) = *oxm(_Pnode);
            if (*owv(*oxm(_Pnode)) == 0) {
                *oxl(*oxm(_Pnode)) = _Wherenode;
            }
            *oxl(_Pnode) = *oxl(_Wherenode);
            if (!(_Wherenode != *oxs(b))) {
                *oxs(b) = _Pnode;
            }
            else if (!(_Wherenode != *oxm(*oxl(_Wherenode)))) {
                *oxm(*oxl(_Wherenode)) = _Pnode;
            }
            else {
                *oxk(*oxl(_Wherenode)) = _Pnode;
            }
            *oxm(_Pnode) = _Wherenode;
            *oxl(_Wherenode) = _Pnode;
        }

        internal unsafe static std.pf *oyd(std.pf *b) {
            oyj((std.pi *)b);
            return b;
        }

        internal unsafe static void oye(std.pi *b, std.pa *_Ptr, uint unusedCount) {
            // Frees the node with delete whatever count is passed.
            delete(_Ptr);
        }

        internal unsafe static sbyte *oyf(std.pa *_Pnode) {
            return (sbyte *)((nint)_Pnode + 12);
        }

        internal unsafe static std.pa *oyg(std.pa *_Pnode) {
            // Mirror of oxo: follows right links to the node with the largest key in the subtree.
            while (*owv(*oxm(_Pnode)) == 0) {
                _Pnode = *oxm(_Pnode);
            }
            return _Pnode;
        }

        internal unsafe static std.pi *oyj(std.pi *b) {
            return (std.pi *)b;
        }

        internal unsafe static std.pa *oyl(std.pf *b, uint _Count) {
            // oyl and oyn reach ozi with a null hint.
            return oyn((std.pi *)b, _Count);
        }

        internal unsafe static std._Container_proxy *oym(std.ph *b, uint _Count) {
            // Forwards the count to oiz for proxy allocation.
            return oiz((std.jq *)b, _Count);
        }

        internal unsafe static std.pa *oyn(std.pi *b, uint _Count) {
            return ozi(_Count, null);
        }

        internal unsafe static std.ow *oyw(std.ow *_Val) {
            // oyw, oyy, ozb and ozd return their argument unchanged, only retyping the pointer.
            return (std.ow *)_Val;
        }

        internal unsafe static uint *oyy(std.ow *_Val) {
            return (uint *)_Val;
        }

        internal unsafe static std.ph *oyz(std.ph *b, std.pf *_Right) {
            // The remaining short helpers forward their arguments to routines such as ozu, ozv,
            // ozw, ozy, ozz and pab with the pointer types adjusted.
            ozu((std.jq *)b, (std.pi *)_Right);
            return b;
        }

        internal unsafe static void oza(std.ph *b, std._Container_proxy *_Ptr) {
            ozv((std.jq *)b, _Ptr);
        }

        internal unsafe static std.pa **ozb(std.pa **_Val) {
            return _Val;
        }

        internal unsafe static void ozc(std.pf *b, std.pa **_Ptr) {
            ozw((std.pi *)b, _Ptr);
        }

        internal unsafe static std.ow *ozd(std.ow *_Val) {
            return (std.ow *)_Val;
        }

        internal unsafe static void ozf(std.pf *b, std.ow *_Ptr) {
            ozy((std.pi *)b, _Ptr);
        }

        internal unsafe static void ozg(std.ph *b, std._Container_proxy *_Ptr, std._Container_proxy *_V0) {
            ozz((std.jq *)b, _Ptr, okl(_V0));
        }

        internal unsafe static void ozh(std.pf *b, std.pa **_Ptr, std.pa **_V0) {
            pab((std.pi *)b, _Ptr, paa(_V0));
        }

        internal unsafe static std.pa *ozi(uint _Count, std.pa *unusedHint) {
            void *vptr;
            std.pa *_Pnode;
            vptr = null;
            // A count of 0 allocates nothing and returns null without reaching ugs.
            if (_Count == 0) {
            }
            else {
                // Each node takes 36 bytes. The bound keeps _Count * 36 within a 32-bit uint:
                // 119304647 * 36 = 4294967292, while one more would pass 4294967295.
                if (119304647 >= _Count) {
                    vptr = @new(_Count * 36);
                }
                // Larger counts skip the allocation, so they reach ugs just as a failed new does.
                if (vptr == null) {
                    ugs();
                }
            }

            _Pnode = (std.pa *)vptr;
            return (std.pa *)_Pnode;
        }

        internal unsafe static void *ozm(RunParams *b, uint flags) {
            // Runs ond on the object, frees it only when bit 0 of flags is set, and returns the
            // same pointer in both cases. With flag 1 the returned pointer no longer refers to
            // live memory.
            ond(b);
            if ((flags & 1) != 0) {
                delete(b);
            }
            return (void *)b;
        }

        internal unsafe static uint *ozp(uint *_Arg) {
            // Returns the argument unchanged.
            return _Arg;
        }
    }
