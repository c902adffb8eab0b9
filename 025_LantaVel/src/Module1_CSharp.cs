/*
 * Handles events for the virtual matrix workstation dialog and drives its operation state machine.
 * It works on the native dialog through the pointer b, reading and writing fields at fixed byte
 * offsets. Button, rectangle and window-activation handlers forward to helper routines. aveb
 * stores a status integer at offset 37804, and aveg later reads it to choose the table that turns
 * the current state and an event into the next state. The remaining methods keep managed objects
 * in GCHandles stored as 32-bit integers inside native structs: one allocates an empty handle,
 * setters and getters use it, and one frees it and zeroes the slot.
 */
using ApiWinFormsBase;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;

        internal unsafe partial class Module1 {
        
        
        /// <summary>
        /// Ignores the sender and the event arguments and passes the field at offset 9204, viewed
        /// as a CmxShadeButton, to atyn. avdj below does exactly the same, so either event gives
        /// one identical result. avdk reads the same offset as a CButton.
        /// </summary>
        internal unsafe static void avdi(CVirtualMatrixWorkstationDlg *b, Object A_0, EventArgs A_1) {
            atyn(((CmxShadeButton *)((((sbyte *)b) + 9204))));
        }
        
        internal unsafe static void avdj(CVirtualMatrixWorkstationDlg *b, Object A_0, EventArgs A_1) {
            atyn(((CmxShadeButton *)((((sbyte *)b) + 9204))));
        }
        
        /// <summary>
        /// Acts only when iRect equals SelectedRectangle of the control held at offset 31740; any
        /// other rectangle returns without doing anything. eResult is not read. The two button
        /// checks are independent, so both actions can run in one call, with auuq always before
        /// auym.
        /// </summary>
        internal unsafe static void avdk(CVirtualMatrixWorkstationDlg *b, int iRect, e_CQ_RESULT eResult) {
            if ((iRect == avhe(((afm *)((((sbyte *)b) + 31740)))).SelectedRectangle)) {
                if ((bknj(((CButton *)((((sbyte *)b) + 2836)))) != 0)) {
                    auuq(b);
                }
                if ((bknj(((CButton *)((((sbyte *)b) + 9204)))) != 0)) {
                    auym(b);
                }
            }
        }
        
        /// <summary>
        /// Puts the cursor of the same control at offset 31740 that avdk reads back to
        /// Cursors.Default. The sender and the event arguments play no part.
        /// </summary>
        internal unsafe static void avdn(CVirtualMatrixWorkstationDlg *b, Object sender, EventArgs e) {
            ((Control)(avhe(((afm *)((((sbyte *)b) + 31740)))))).Cursor = Cursors.Default;
        }
        
        internal unsafe static void avds(CVirtualMatrixWorkstationDlg *b, int bEnable) {
        }
        
        /// <summary>
        /// The integer at 28532 is passed to atyz only when it is nonzero, so zero means there is
        /// no target to update. nQuality is written to offset 36636 whether or not the call was
        /// made, so the stored value tracks the last request even with no target.
        /// </summary>
        internal unsafe static void avdt(CVirtualMatrixWorkstationDlg *b, uint nQuality, uint nMode) {
            if ((*(((int *)((((sbyte *)b) + 28532)))) != 0)) {
                atyz((*(((int *)((((sbyte *)b) + 28532))))), nQuality);
            }
            *(((int *)((((sbyte *)b) + 36636)))) = ((int)(nQuality));
        }
        
        /// <summary>
        /// Calls the base dialog routine bdfh first, then passes 0 to bkme for the window stored at
        /// 28788 if that slot is nonzero. avdx below mirrors this order and passes 1, so calling
        /// avdw and then avdx leaves that window with 0 and then 1.
        /// </summary>
        internal unsafe static void avdw(CVirtualMatrixWorkstationDlg *b, CmxDialogBox.e_WaitBoxKind eWaitBoxKind, int bDelay) {
            bdfh(((CqmDialogBox *)(b)), eWaitBoxKind, bDelay);
            if ((*(((int *)((((sbyte *)b) + 28788)))) != 0)) {
                bkme((*(((int *)((((sbyte *)b) + 28788))))), 0);
            }
        }
        
        /// <summary>
        /// Undoes avdw: bdfj runs on the base dialog first, then the window at 28788 gets 1 from
        /// bkme.
        /// </summary>
        internal unsafe static void avdx(CVirtualMatrixWorkstationDlg *b) {
            bdfj(((CqmDialogBox *)(b)));
            if ((*(((int *)((((sbyte *)b) + 28788)))) != 0)) {
                bkme((*(((int *)((((sbyte *)b) + 28788))))), 1);
            }
            // The dialog itself gets 0 from bkme only when the int at 31892 is nonzero and the
            // byte at 28502 is zero. For example, 31892 = 1 with 28502 = 0 applies it, while 31892
            // = 1 with 28502 = 1 skips it.
            if (((*(((int *)((((sbyte *)b) + 31892)))) != 0) 
                        && ((*(((byte *)((((sbyte *)b) + 28502)))) == 0)))) {
                bkme(((CWnd *)(b)), 0);
            }
        }
        
        /// <summary>
        /// The repaint branch runs only when both bMinimized and nState are nonzero. It calls bkkp
        /// with 9 on the dialog and then invalidates each of the three controls, including their
        /// children, whose handle target is not null. avga and avgb read the same handle, so the
        /// null check and the use see the same object. bkpe is then called with the original
        /// arguments in every case.
        /// </summary>
        internal unsafe static void avdy(CVirtualMatrixWorkstationDlg *b, uint nState, CWnd *pWndOther, int bMinimized) {
            if (((bMinimized != 0) 
                        && (nState != 0))) {
                bkkp(((CWnd *)(b)), 9);
                if ((avga(((afg *)((((sbyte *)b) + 31132)))) != null)) {
                    ((Control)(avgb(((afg *)((((sbyte *)b) + 31132)))))).Invalidate(true);
                }
                if ((avga(((afg *)((((sbyte *)b) + 31252)))) != null)) {
                    ((Control)(avgb(((afg *)((((sbyte *)b) + 31252)))))).Invalidate(true);
                }
                if ((avgf(((afh *)((((sbyte *)b) + 31372)))) != null)) {
                    ((Control)(avgg(((afh *)((((sbyte *)b) + 31372)))))).Invalidate(true);
                }
            }
            bkpe(((CWnd *)(b)), nState, pWndOther, bMinimized);
        }
        
        /// <summary>
        /// The status has to be stored before avec runs, because aveg reads offset 37804 to choose
        /// its transition table. Reversing the two lines would make the first transitions use the
        /// previous status.
        /// </summary>
        internal unsafe static void aveb(CVirtualMatrixWorkstationDlg *b, CVirtualMatrixWorkstationDlg.Status eStatus, CVirtualMatrixWorkstationDlg.eOperationState eInitialState) {
            *(((int *)((((sbyte *)b) + 37804)))) = ((int)(eStatus));
            avec(b, eInitialState);
        }
        
        /// <summary>
        /// Side effects for two events only. surl_Succeed runs avak if bknj reports the button at
        /// 13184 as nonzero. wwru_TimedOut runs autd only when the int at 31860 is exactly 1. Every
        /// other event falls through and does nothing here.
        /// </summary>
        internal unsafe static void avee(CVirtualMatrixWorkstationDlg *b, CVirtualMatrixWorkstationDlg.eOperationEvent eEvent, CVirtualMatrixWorkstationDlg.eOperationState eNextState) {
            switch (eEvent) {
                case CVirtualMatrixWorkstationDlg.eOperationEvent.surl_Succeed:
                    if ((bknj(((CButton *)((((sbyte *)b) + 13184)))) != 0)) {
                        avak(b);
                    }
                    break;
                case CVirtualMatrixWorkstationDlg.eOperationEvent.wwru_TimedOut:
                    if ((*(((int *)((((sbyte *)b) + 31860)))) == 1)) {
                        autd(b);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Routes on the status stored by aveb: 1 goes to aveh, 3, 4 and 5 go to avei, 6 goes to
        /// avej, and any other value (0, 2 or beyond) goes to avem, which gets only the event. For
        /// example, status 4 with state wsd_WaitingSavingDataCompleted goes to avei, which calls
        /// ausd and returns wscd_WaitingSavingChangesDone.
        /// </summary>
        internal unsafe static CVirtualMatrixWorkstationDlg.eOperationState aveg(CVirtualMatrixWorkstationDlg *b, CVirtualMatrixWorkstationDlg.eOperationState eCurrentState, CVirtualMatrixWorkstationDlg.eOperationEvent eEvent) {
            switch (*(((int *)((((sbyte *)b) + 37804))))) {
                case 1:
                    return aveh(b, eCurrentState, eEvent);
                case 3:
                case 4:
                case 5:
                    return avei(b, eCurrentState, eEvent);
                case 6:
                    return avej(b, eCurrentState, eEvent);
                default:
                    return avem(b, eEvent);
            }
        }
        
        /// <summary>
        /// Strict table: the state advances only when the event matches the one expected for the
        /// current state. Otherwise the result comes from avek, called with the received and the
        /// expected event. The chain is surl, wrtd, wwru, wuwd, then iDLE_. For example, surl with
        /// surl_Succeed gives wrtd, but surl with wwru_TimedOut returns whatever avek gives for
        /// that mismatch.
        /// </summary>
        internal unsafe static CVirtualMatrixWorkstationDlg.eOperationState aveh(CVirtualMatrixWorkstationDlg *b, CVirtualMatrixWorkstationDlg.eOperationState eCurrentState, CVirtualMatrixWorkstationDlg.eOperationEvent eEvent) {
            switch (eCurrentState) {
                case CVirtualMatrixWorkstationDlg.eOperationState.surl_StartUpdatingResetLayout:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.surl_Succeed == eEvent)) {
                        return CVirtualMatrixWorkstationDlg.eOperationState.wrtd_WaitingResettingDataOnSucceed;
                    }
                    return avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.surl_Succeed);
                case CVirtualMatrixWorkstationDlg.eOperationState.wrtd_WaitingResettingDataOnSucceed:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.wrtd_RefreshVirtualMatrixDataSucceeded == eEvent)) {
                        return CVirtualMatrixWorkstationDlg.eOperationState.wwru_WaitingWindowReconnectionUpon;
                    }
                    return avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.wrtd_RefreshVirtualMatrixDataSucceeded);
                case CVirtualMatrixWorkstationDlg.eOperationState.wwru_WaitingWindowReconnectionUpon:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.wwru_TimedOut == eEvent)) {
                        return CVirtualMatrixWorkstationDlg.eOperationState.wuwd_WaitingUntilWorkspaceDownload;
                    }
                    return avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.wwru_TimedOut);
                case CVirtualMatrixWorkstationDlg.eOperationState.wuwd_WaitingUntilWorkspaceDownload:
                    if ((eEvent == CVirtualMatrixWorkstationDlg.eOperationEvent.wuwd_RefreshDataSucceededInWaitingUntilWorkspaceDownload)) {
                        return CVirtualMatrixWorkstationDlg.eOperationState.iDLE_;
                    }
                    return avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.wuwd_RefreshDataSucceededInWaitingUntilWorkspaceDownload);
            }
            // Any state outside the four-step chain, including iDLE_, is handed to avel together
            // with the event.
            return avel(b, eEvent);
        }
        
        /// <summary>
        /// Lenient table: a mismatched event is still reported to avek, but avek's result is
        /// discarded and the state advances anyway. The expected event names do not follow the
        /// state names, so go by the pairs coded in each case. wrvd, sal1 and ssc1 all lead to
        /// shs2. From there the path is wrs, hvts, wsd, wscd, stsbdsl, ssc2, srs1, srs2, srs3, and
        /// then either iDLE_ or the reload tail.
        /// </summary>
        internal unsafe static CVirtualMatrixWorkstationDlg.eOperationState avei(CVirtualMatrixWorkstationDlg *b, CVirtualMatrixWorkstationDlg.eOperationState eCurrentState, CVirtualMatrixWorkstationDlg.eOperationEvent eEvent) {
            switch (eCurrentState) {
                case CVirtualMatrixWorkstationDlg.eOperationState.wrvd_WaitingRefreshVirtualMatrixData:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.RefreshVirtualMatrixDataFailure != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.RefreshVirtualMatrixDataFailure);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.shs2_DemandServerDataSourceHandleSettings;
                case CVirtualMatrixWorkstationDlg.eOperationState.sal1_LoadingTemporaryLayout1:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.sal1_LoadTemporaryLayout1Succeeded != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.sal1_LoadTemporaryLayout1Succeeded);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.shs2_DemandServerDataSourceHandleSettings;
                case CVirtualMatrixWorkstationDlg.eOperationState.ssc1_SkippingConfigureCurrentLayout:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.sal1_LoadTemporaryLayout1Failed != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.sal1_LoadTemporaryLayout1Failed);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.shs2_DemandServerDataSourceHandleSettings;
                case CVirtualMatrixWorkstationDlg.eOperationState.shs2_DemandServerDataSourceHandleSettings:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.ssc1_SkipConfigureCurrentLayoutCompleted != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.ssc1_SkipConfigureCurrentLayoutCompleted);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.wrs_WaitingResettingVirtualControllerConfigurationToServerSucceeded;
                case CVirtualMatrixWorkstationDlg.eOperationState.wrs_WaitingResettingVirtualControllerConfigurationToServerSucceeded:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.ssc1_SkipConfigureCurrentLayoutCancelled != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.ssc1_SkipConfigureCurrentLayoutCancelled);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.hvts_HandlingVirtualMatrixTableEditSettings;
                case CVirtualMatrixWorkstationDlg.eOperationState.hvts_HandlingVirtualMatrixTableEditSettings:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.sal2_LoadTemporaryLayout2Succeeded != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.sal2_LoadTemporaryLayout2Succeeded);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.wsd_WaitingSavingDataCompleted;
                case CVirtualMatrixWorkstationDlg.eOperationState.wsd_WaitingSavingDataCompleted:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_VirtualMatrixResetSucceeded != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_VirtualMatrixResetSucceeded);
                    }
                    // ausd runs on every exit from wsd, whether or not the event matched, and
                    // always before wscd is returned.
                    ausd(b);
                    return CVirtualMatrixWorkstationDlg.eOperationState.wscd_WaitingSavingChangesDone;
                case CVirtualMatrixWorkstationDlg.eOperationState.wscd_WaitingSavingChangesDone:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_VirtualMatrixResetFailed != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_VirtualMatrixResetFailed);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.stsbdsl_StopTryToSaveBreakDownSuspendedLayout;
                case CVirtualMatrixWorkstationDlg.eOperationState.stsbdsl_StopTryToSaveBreakDownSuspendedLayout:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineSucceeded != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineSucceeded);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.ssc2_StopSkippingConfigureCurrentLayout;
                case CVirtualMatrixWorkstationDlg.eOperationState.ssc2_StopSkippingConfigureCurrentLayout:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineFailed != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineFailed);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.srs1_SettleRefreshedState1;
                case CVirtualMatrixWorkstationDlg.eOperationState.srs1_SettleRefreshedState1:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineLocked != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineLocked);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.srs2_SettleRefreshedState2;
                case CVirtualMatrixWorkstationDlg.eOperationState.srs2_SettleRefreshedState2:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineCancelled != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineCancelled);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.srs3_SettleRefreshedState3;
                case CVirtualMatrixWorkstationDlg.eOperationState.srs3_SettleRefreshedState3:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.WaitingSavingDataSucceeded != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.WaitingSavingDataSucceeded);
                    }
                    // Only status 3 goes on to the reload tail wlrsfests, sal4, sal5, sal6 and
                    // then iDLE_. Any other status, which is 4 or 5 when called from aveg, ends at
                    // iDLE_ here.
                    if ((3 != *(((int *)((((sbyte *)b) + 37804)))))) {
                        return CVirtualMatrixWorkstationDlg.eOperationState.iDLE_;
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.wlrsfests_WaitingLayoutRefreshSignalFromExecutedScheduleTriggerSuccess;
                case CVirtualMatrixWorkstationDlg.eOperationState.wlrsfests_WaitingLayoutRefreshSignalFromExecutedScheduleTriggerSuccess:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.WaitingSavingDataCompleted != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.WaitingSavingDataCompleted);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.sal4_WaitingReloadProductionLayout;
                case CVirtualMatrixWorkstationDlg.eOperationState.sal4_WaitingReloadProductionLayout:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.sf_SaveOnFailure != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.sf_SaveOnFailure);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.sal5_WaitingReloadProductionLayoutFailure;
                // This case comes before sal5 in the source, but the order of switch cases has no
                // effect. The runtime sequence is sal4, sal5, sal6, then iDLE_.
                case CVirtualMatrixWorkstationDlg.eOperationState.sal6_WaitingReloadProductionLayout:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.wwf45_SaveOnFailure != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.wwf45_SaveOnFailure);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.iDLE_;
                case CVirtualMatrixWorkstationDlg.eOperationState.sal5_WaitingReloadProductionLayoutFailure:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.sal3_LoadTemporaryLayout3Succeeded != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.sal3_LoadTemporaryLayout3Succeeded);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.sal6_WaitingReloadProductionLayout;
            }
            // States not listed in this table are handed to avel, as in aveh.
            return avel(b, eEvent);
        }
        
        /// <summary>
        /// Lenient table for status 6, following the same scheme as avei, where a mismatch is
        /// reported to avek but the state still advances. ssc2 loops back to surl, so a run
        /// entering at wsd passes through wscd, stsbdsl, ssc2, surl, wrtd, wwru and wuwd before
        /// reaching iDLE_: eight transitions in all.
        /// </summary>
        internal unsafe static CVirtualMatrixWorkstationDlg.eOperationState avej(CVirtualMatrixWorkstationDlg *b, CVirtualMatrixWorkstationDlg.eOperationState eCurrentState, CVirtualMatrixWorkstationDlg.eOperationEvent eEvent) {
            switch (eCurrentState) {
                case CVirtualMatrixWorkstationDlg.eOperationState.surl_StartUpdatingResetLayout:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.surl_Succeed != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.surl_Succeed);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.wrtd_WaitingResettingDataOnSucceed;
                case CVirtualMatrixWorkstationDlg.eOperationState.wrtd_WaitingResettingDataOnSucceed:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.wrtd_RefreshVirtualMatrixDataSucceeded != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.wrtd_RefreshVirtualMatrixDataSucceeded);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.wwru_WaitingWindowReconnectionUpon;
                case CVirtualMatrixWorkstationDlg.eOperationState.wwru_WaitingWindowReconnectionUpon:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.wwru_TimedOut != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.wwru_TimedOut);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.wuwd_WaitingUntilWorkspaceDownload;
                case CVirtualMatrixWorkstationDlg.eOperationState.wuwd_WaitingUntilWorkspaceDownload:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.wuwd_RefreshDataSucceededInWaitingUntilWorkspaceDownload != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.wuwd_RefreshDataSucceededInWaitingUntilWorkspaceDownload);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.iDLE_;
                case CVirtualMatrixWorkstationDlg.eOperationState.wsd_WaitingSavingDataCompleted:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_VirtualMatrixResetSucceeded != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_VirtualMatrixResetSucceeded);
                    }
                    // As in avei, ausd runs on every exit from wsd before wscd is returned.
                    ausd(b);
                    return CVirtualMatrixWorkstationDlg.eOperationState.wscd_WaitingSavingChangesDone;
                case CVirtualMatrixWorkstationDlg.eOperationState.wscd_WaitingSavingChangesDone:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_VirtualMatrixResetFailed != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_VirtualMatrixResetFailed);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.stsbdsl_StopTryToSaveBreakDownSuspendedLayout;
                case CVirtualMatrixWorkstationDlg.eOperationState.stsbdsl_StopTryToSaveBreakDownSuspendedLayout:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineSucceeded != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineSucceeded);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.ssc2_StopSkippingConfigureCurrentLayout;
                case CVirtualMatrixWorkstationDlg.eOperationState.ssc2_StopSkippingConfigureCurrentLayout:
                    if ((CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineFailed != eEvent)) {
                        avek(b, eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent.VirtualMatrixApiWrapper_ExecuteEditingRoutineFailed);
                    }
                    return CVirtualMatrixWorkstationDlg.eOperationState.surl_StartUpdatingResetLayout;
            }
            return avel(b, eEvent);
        }
        
        /// <summary>
        /// Builds a VMDCRestoreLive in place. The counter at offset 0 starts at 0, and the dialog
        /// pointer is kept as a 32-bit int at offset 4, which avey later uses to reach the dialog.
        /// At offset 8 it stores a SortedDictionary ordered by MQS_DeviceAddressBufferComparer, so
        /// keys are matched by that comparer rather than by reference. It returns b so the call can
        /// be used in an expression.
        /// </summary>
        internal unsafe static CVirtualMatrixWorkstationDlg.VMDCRestoreLive *avet(CVirtualMatrixWorkstationDlg.VMDCRestoreLive *b, CVirtualMatrixWorkstationDlg *pDlg) {
            *(((int *)(b))) = 0;
            *(((int *)((((sbyte *)(b)) + 4)))) = ((int)(pDlg));
            avhf(((afn *)((((sbyte *)(b)) + 8))), new SortedDictionary<MQS_DeviceAddressBuffer, VirtualMatrixLayout.MonitorRestoreInfo>(new MQS_DeviceAddressBufferComparer()));
            return b;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool avev(CVirtualMatrixWorkstationDlg.VMDCRestoreLive *b, VirtualMatrixMonitor pMonitor, [MarshalAs(UnmanagedType.U1)] bool bOnline) {
            VirtualMatrixLayout.MonitorRestoreInfo info = null;
            SortedDictionary<MQS_DeviceAddressBuffer, VirtualMatrixLayout.MonitorRestoreInfo> lst = null;
            if ((pMonitor == null)) {
                return false;
            }
            else {
                info = null;
                lst = avhh(((afn *)((((sbyte *)(b)) + 8))));
                if (lst.ContainsKey(pMonitor.Data.devAddr)) {
                    info = lst[pMonitor.Data.devAddr];
                }
                else {
                    info = new VirtualMatrixLayout.MonitorRestoreInfo();
                    info.DeviceAddress = pMonitor.Data.devAddr;
                    lst[pMonitor.Data.devAddr] = info;
                }
                // Only online calls copy the counter at offset 0 into nLastRestoreCountWhenOnline.
                // An offline call still creates the entry but leaves that value as it was. Right
                // after avet the counter is 0, so the first online call records 0.
                if (bOnline) {
                    info.nLastRestoreCountWhenOnline = ((uint)(*(((int *)(b))))) ;
                }
                return true;
            }
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool avey(CVirtualMatrixWorkstationDlg.VMDCRestoreLive *b, VirtualMatrixMonitor pMonitor) {
            VirtualMatrixLayout.MonitorRestoreInfo info = null;
            SortedDictionary<MQS_DeviceAddressBuffer, VirtualMatrixLayout.MonitorRestoreInfo> lst = null;
            if ((pMonitor == null)) {
                return false;
            }
            else {
                info = null;
                lst = avhh(((afn *)((((sbyte *)(b)) + 8))));
                if (lst.ContainsKey(pMonitor.Data.devAddr)) {
                    info = lst[pMonitor.Data.devAddr];
                    return avfr(((afe *)((((sbyte *)(*((((int *)((((sbyte *)(b)) + 4))))))) + 31008)))).RestoreMonitorState(info);
                }
                else {
                    // A monitor with no entry, meaning avev was never called for its address,
                    // returns false without attempting a restore.
                    return false;
                }
            }
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool avez(ATL.fd *str1, sbyte *psz2) {
            return ((bkpc(str1, psz2)) == 0);
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool avfa(ATL.fd *str1, ATL.fd *str2) {
            return ((bkpc(str1, bklj(((ATL.fe *)(str2))))) != 0);
        }
        
        internal unsafe static sbyte *avfc(std.ft *b) {
            return atmj(((std.kp *)(b)));
        }
        
        /// <summary>
        /// Reads the int at byte offset 8 and reinterprets it as unsigned, so a stored -1 comes out
        /// as 4294967295.
        /// </summary>
        internal unsafe static uint avff(std.js *b) {
            return ((uint)(*(((int *)((((sbyte *)(b)) + 8)))))) ;
        }
        
        /// <summary>
        /// Creates the proxy lazily in the slot at offset 4 and returns the stored proxy on every
        /// call. Once the slot is filled, later calls ignore pNativeTarget and return the proxy
        /// built for the first target.
        /// </summary>
        internal unsafe static CVirtualMatrixWorkstationDlg.delegate_proxy_type avfk(msclr.delegate_map.@internal.kg *b, CVirtualMatrixWorkstationDlg *pNativeTarget) {
            if ((avim(((le *)((((sbyte *)(b)) + 4)))) == null)) {
                avil(((le *)((((sbyte *)(b)) + 4))), new CVirtualMatrixWorkstationDlg.delegate_proxy_type(pNativeTarget));
            }
            return avim(((le *)((((sbyte *)(b)) + 4))));
        }
        
        [DebuggerStepThrough()]
        [SecuritySafeCritical()]
        internal unsafe static afd* avfl(afd* b) {
            *(((int *)(b))) = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
            return b;
        }
        
        [SecurityCritical()]
        [DebuggerStepThrough()]
        internal unsafe static void avfm(afd* b) {
            // Frees the handle and zeroes the slot so it no longer refers to the freed handle.
            // Calling this again on the zeroed slot makes the conversion from IntPtr.Zero throw
            // InvalidOperationException, so each allocation must be freed exactly once.
            GCHandle handle = (GCHandle)new IntPtr(*(((int *)(b))));
            handle.Free();
            *(((int *)(b))) = 0;
        }
        
        [DebuggerStepThrough()]
        [SecuritySafeCritical()]
        internal unsafe static afe* avfn(afe* b) {
            *(((int *)(b))) = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
            return b;
        }
        
        [DebuggerStepThrough()]
        [SecurityCritical()]
        internal unsafe static void avfo(afe* b) {
            // Frees the layout handle and zeroes the slot. The same single-free rule as avfm
            // applies.
            GCHandle handle = (GCHandle)new IntPtr(*(((int *)(b))));
            handle.Free();
            *(((int *)(b))) = 0;
        }
        
        [SecurityCritical()]
        [DebuggerStepThrough()]
        internal unsafe static afe* avfp(afe* b, VirtualMatrixLayout t) {
            GCHandle handle = (GCHandle)new IntPtr(*(((int *)(b))));
            handle.Target = t;
            return b;
        }
        
        [SecuritySafeCritical()]
        internal unsafe static VirtualMatrixLayout avfq(afe* b) {
            return (VirtualMatrixLayout)((GCHandle)new IntPtr(*(((int *)(b))))).Target;
        }
        
        [SecuritySafeCritical()]
        internal unsafe static VirtualMatrixLayout avfr(afe* b) {
            return (VirtualMatrixLayout)((GCHandle)new IntPtr(*(((int *)(b))))).Target;
        }
        
        [SecuritySafeCritical()]
        [DebuggerStepThrough()]
        internal unsafe static aff* avfs(aff* b) {
            *(((int *)(b))) = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
            return b;
        }
        
        [SecurityCritical()]
        [DebuggerStepThrough()]
        internal unsafe static void avft(aff* b) {
            // Frees the CqwRequestsManager handle and zeroes its slot, following the same rules as
            // avfm.
            GCHandle handle = (GCHandle)new IntPtr(*(((int *)(b))));
            handle.Free();
            *(((int *)(b))) = 0;
        }
        
        [SecurityCritical()]
        [DebuggerStepThrough()]
        internal unsafe static aff* avfu(aff* b, CqwRequestsManager t) {
            GCHandle handle = (GCHandle)new IntPtr(*(((int *)(b))));
            handle.Target = t;
            return b;
        }
        
        [SecuritySafeCritical()]
        internal unsafe static CqwRequestsManager avfv(aff* b) {
            return (CqwRequestsManager)((GCHandle)new IntPtr(*(((int *)(b))))).Target;
        }
        
        [SecuritySafeCritical()]
        internal unsafe static CqwRequestsManager avfw(aff* b) {
            return (CqwRequestsManager)((GCHandle)new IntPtr(*(((int *)(b))))).Target;
        }
        
        [SecuritySafeCritical()]
        [DebuggerStepThrough()]
        internal unsafe static afg* avfx(afg* b) {
            *(((int *)(b))) = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
            return b;
        }
        
        [DebuggerStepThrough()]
        [SecurityCritical()]
        internal unsafe static void avfy(afg* b) {
            // Frees the CqwSiteTree handle and zeroes its slot, so the slot must not be read again
            // afterwards.
            GCHandle handle = (GCHandle)new IntPtr(*(((int *)(b))));
            handle.Free();
            *(((int *)(b))) = 0;
        }
        
        [DebuggerStepThrough()]
        [SecurityCritical()]
        internal unsafe static afg* avfz(afg* b, CqwSiteTree t) {
            GCHandle handle = (GCHandle)new IntPtr(*(((int *)(b))));
            handle.Target = t;
            return b;
        }
        
        [SecuritySafeCritical()]
        internal unsafe static CqwSiteTree avga(afg* b) {
            return (CqwSiteTree)((GCHandle)new IntPtr(*(((int *)(b))))).Target;
        }
        
        [SecuritySafeCritical()]
        internal unsafe static CqwSiteTree avgb(afg* b) {
            return (CqwSiteTree)((GCHandle)new IntPtr(*(((int *)(b))))).Target;
        }
        
        [DebuggerStepThrough()]
        [SecuritySafeCritical()]
        internal unsafe static afh* avgc(afh* b) {
            *(((int *)(b))) = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
            return b;
        }
        
        [DebuggerStepThrough()]
        [SecurityCritical()]
        internal unsafe static void avgd(afh* b) {
            // Frees the SiteGroup handle and zeroes its slot, following the same rules as avfm.
            GCHandle handle = (GCHandle)new IntPtr(*(((int *)(b))));
            handle.Free();
            *(((int *)(b))) = 0;
        }
        
        [SecurityCritical()]
        [DebuggerStepThrough()]
        internal unsafe static afh* avge(afh* b, SiteGroup t) {
            GCHandle handle = (GCHandle)new IntPtr(*(((int *)(b))));
            handle.Target = t;
            return b;
        }
        
        [SecuritySafeCritical()]
        internal unsafe static SiteGroup avgf(afh* b) {
            return (SiteGroup)((GCHandle)new IntPtr(*(((int *)(b))))).Target;
        }
    }
