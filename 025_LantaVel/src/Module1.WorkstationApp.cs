/*
 * Static helpers that take a raw pointer to a native application or dialog object and work on its
 * fields at fixed byte offsets, joining native code to WinForms timers and event handlers through
 * GCHandle slots. Shutdown starts in aumq or aumr. Each arms a two-minute timer kept in the handle
 * slot at offset 52308 and then calls aumu. A zero result there leads to aunr(pThis, 5) and a
 * failure result for the main window, whose pointer is read from offset 32. aumx and aumy end that
 * path: they stop the timer and call aunw when the int at 52300 holds a restart kind, which auna,
 * aunb and aunc set to 1, 2 and 3. The other methods forward notifications to the main window,
 * read fields, bind dialog controls and wire drag-and-drop on monitor controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using VirtualMatrixWinFormsLibrary;
using LorraVel;
using LorraVel.ManagedUtil;
using msclr.delegate_map.@internal;

internal partial class Module1
{
    /// <summary>
    /// Hands off and clears the value at 224, arms a fresh termination timer, then runs aumu. The
    /// timer is started before aumu, so it is already counting if aumu returns zero and the failure
    /// result goes to the main window.
    /// </summary>
    internal static unsafe void aumq(CVirtualMatrixWorkstationApp* pThis)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        if (*(int*)((nint)pThis + unchecked((nint)224)) != 0)
        {
            // aykg gets the value at 224 along with ojd and 7200u; the field is cleared just
            // after, so a second call hands nothing on.
            aykg(ojd, 7200u, *(int*)((nint)pThis + unchecked((nint)224)));
        }

        *(int*)((nint)pThis + unchecked((nint)224)) = 0;
        // auoc only replaces the target of the GCHandle kept at 52308, so auoa must have allocated
        // that handle first; FromIntPtr needs a valid handle value.
        auoc((adn*)((nint)pThis + unchecked((nint)52308)), new System.Windows.Forms.Timer());
        // 2 * 60 * 1000 = 120000 ms, so the first tick comes two minutes after Start if the timer
        // is not stopped.
        auod((adn*)((nint)pThis + unchecked((nint)52308))).Interval = 2 * 60 * 1000;
        // aunz returns the one proxy kept at offset 204, creating it bound to pThis on first use.
        auod((adn*)((nint)pThis + unchecked((nint)52308))).Tick += new global::System.EventHandler(aunz((ie*)((nint)pThis + unchecked((nint)204)), pThis).OnTerminationTimerTick);
        auod((adn*)((nint)pThis + unchecked((nint)52308))).Start();
        // A zero from aumu counts as failure: aunr(pThis, 5) runs, then the main window gets
        // QS_RESULT_FAILURE.
        if (aumu(pThis) == 0)
        {
            aunr(pThis, 5);

            // Error detected, we must shut down
            atkp(pMainWnd, e_QS_RESULT.QS_RESULT_FAILURE);
        }
    }

    /// <summary>
    /// Starts like aumq (value at 224 handed off and cleared, two-minute timer armed) but can skip
    /// aumu. If the byte at 236 is nonzero and aums reports success, nothing more happens here. A
    /// zero byte or a false from aums falls through to aumu, and a zero from aumu sends failure to
    /// the main window.
    /// </summary>
    internal static unsafe void aumr(CVirtualMatrixWorkstationApp* pThis)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        if (*(int*)((nint)pThis + unchecked((nint)224)) != 0)
        {
            aykg(ojd, 7200u, *(int*)((nint)pThis + unchecked((nint)224)));
        }

        *(int*)((nint)pThis + unchecked((nint)224)) = 0;
        auoc((adn*)((nint)pThis + unchecked((nint)52308)), new System.Windows.Forms.Timer());
        auod((adn*)((nint)pThis + unchecked((nint)52308))).Interval = 2 * 60 * 1000;
        auod((adn*)((nint)pThis + unchecked((nint)52308))).Tick += new global::System.EventHandler(aunz((ie*)((nint)pThis + unchecked((nint)204)), pThis).OnTerminationTimerTick);
        auod((adn*)((nint)pThis + unchecked((nint)52308))).Start();
        // && short-circuits, so aums, which destroys the monitors, runs only when the byte at 236
        // is nonzero.
        if (*(byte*)((nint)pThis + unchecked((nint)236)) != 0 && aums(pThis))
        {
        }
        else
            if (aumu(pThis) == 0)
        {

            // Error detected, we must shut down
            aunr(pThis, 5);
            atkp(pMainWnd, e_QS_RESULT.QS_RESULT_FAILURE);
        }
    }

    /// <summary>
    /// Destroys the monitors of the shared PcrxOperations instance, then asks it to terminate the
    /// recorder; true only for MQS_OK. The monitors are destroyed whatever the termination result,
    /// so a false return still leaves them gone. U1 marshaling hands the bool to native callers as
    /// one byte.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aums(CVirtualMatrixWorkstationApp* pThis)
    {
        PcrxOperations ops = null;
        ops = PcrxOperations.Instance();
        ops.DestroyMonitors();
        if (ops.TerminateRecorder() == MQS_RESULT.MQS_OK)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// eResult and ptrNotUsed are ignored; only aumu's return decides what happens, and zero means
    /// aunr(pThis, 5) and a failure result to the main window.
    /// </summary>
    internal static unsafe void aumt(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, nint ptrNotUsed)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        if (aumu(pThis) == 0)
        {
            aunr(pThis, 5);

            // Error, we must shut down
            atkp(pMainWnd, e_QS_RESULT.QS_RESULT_FAILURE);
        }
    }

    /// <summary>
    /// Starts termination through aumw. If the request is refused, aumx is called at once with
    /// MQS_ERROR so shutdown still completes. On success nothing more happens here, and the
    /// TerminateCompleted subscription made in aumw is what remains. eResult is not read.
    /// </summary>
    internal static unsafe void aumv(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult)
    {
        if (!aumw(pThis))
        {
            aumx(pThis, MQS_RESULT.MQS_ERROR, global::System.IntPtr.Zero);
        }
    }

    /// <summary>
    /// Creates a new VmcOperations, subscribes the proxy's OnVmcTerminated to TerminateCompleted
    /// and requests termination; true only for MQS_OK.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aumw(CVirtualMatrixWorkstationApp* pThis)
    {
        VmcOperations ops = null;
        ops = new VmcOperations();
        // Subscribing before RequestTerminate means a completion raised during the request still
        // reaches the handler.
        ops.TerminateCompleted += new VmcOperations.VmcOperationEventHandler(aunz((ie*)((nint)pThis + unchecked((nint)204)), pThis).OnVmcTerminated);
        if (ops.RequestTerminate() == MQS_RESULT.MQS_OK)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs aunr(pThis, 5), stops the termination timer so it cannot tick afterwards, runs aunw if
    /// a restart kind is recorded, then passes eResult to the main window through atkp. Stop is
    /// called on whatever auod returns, so the slot at 52308 must hold a Timer set by aumq or aumr
    /// before this runs. ptrNotUsed is ignored.
    /// </summary>
    internal static unsafe void aumx(CVirtualMatrixWorkstationApp* pThis, MQS_RESULT eResult, nint ptrNotUsed)
    {
        aunr(pThis, 5);
        auod((adn*)((nint)pThis + unchecked((nint)52308))).Stop();
        // A restart that was asked for (52300, as aumy reads it) runs before the program ends.
        if (*(int*)((nint)pThis + unchecked((nint)52300)) != 0)
        {
            aunw(pThis);
        }
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atkp(pMainWnd, eResult);
    }

    /// <summary>
    /// Has the (object, EventArgs) shape of an event handler and ends the process without going
    /// back to the main window. The value at 52312 is released through aunp, the timer is stopped,
    /// a recorded restart runs through aunw, and ExitProcess ends the process with code 666.
    /// </summary>
    internal static unsafe void aumy(CVirtualMatrixWorkstationApp* pThis, object o, global::System.EventArgs e)
    {
        // aunp zeroes the field after releasing it, so a later aunp or aunm sees zero.
        aunp(pThis);
        auod((adn*)((nint)pThis + unchecked((nint)52308))).Stop();
        if (*(int*)((nint)pThis + unchecked((nint)52300)) != 0)
        {
            aunw(pThis);
        }

        // ExitProcess does not return, so any work has to happen before this line.
        ExitProcess(666u);
    }

    /// <summary>
    /// Records restart kind 1 at 52300 before deciding, so that aumx or aumy run aunw if they are
    /// reached later. Shutdown starts here only when the int at 52304 is 1 and the byte at 237 is
    /// zero: aumr when aumn returns true, aumq otherwise. In every other case the result and
    /// pMoreInfo go to the main window through atku.
    /// </summary>
    internal static unsafe void auna(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, s_QS_MoreInfoRestartApplication* pMoreInfo)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        *(int*)((nint)pThis + unchecked((nint)52300)) = 1;
        if (*(int*)((nint)pThis + unchecked((nint)52304)) == 1 && *(byte*)((nint)pThis + unchecked((nint)237)) == 0)
        {
            if (aumn(pThis))
            {
                aumr(pThis);
            }
            else
            {
                aumq(pThis);
            }
        }
        else
        {
            atku(pMainWnd, eResult, pMoreInfo);
        }
    }

    /// <summary>
    /// Makes the same decision as auna but records restart kind 2; the fallback passes the
    /// computer-restart info to atkv.
    /// </summary>
    internal static unsafe void aunb(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, s_QS_MoreInfoRestartComputer* pMoreInfo)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        *(int*)((nint)pThis + unchecked((nint)52300)) = 2;
        if (*(int*)((nint)pThis + unchecked((nint)52304)) == 1 && *(byte*)((nint)pThis + unchecked((nint)237)) == 0)
        {
            if (aumn(pThis))
            {
                aumr(pThis);
            }
            else
            {
                aumq(pThis);
            }
        }
        else
        {
            atkv(pMainWnd, eResult, pMoreInfo);
        }
    }

    /// <summary>
    /// Records restart kind 3 and always hands over to the main window through atkq. eResult and
    /// eReason are not passed on, and 52304 and 237 are not checked.
    /// </summary>
    internal static unsafe void aunc(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, e_QS_RestartReason eReason)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        *(int*)((nint)pThis + unchecked((nint)52300)) = 3;
        atkq(pMainWnd);
    }

    /// <summary>
    /// Forwards the control command and its result to the main window read from offset 32;
    /// pMoreInfo is passed on unchanged.
    /// </summary>
    internal static unsafe void aund(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, s_QS_MoreInfoCommandFromControl* pMoreInfo)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atkr(pMainWnd, eResult, pMoreInfo);
    }

    /// <summary>
    /// Passes the message-box info to atks on the main window; no result code is involved.
    /// </summary>
    internal static unsafe void aune(CVirtualMatrixWorkstationApp* pThis, s_QS_MoreInfoDisplayMessageBox* pMoreInfo)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atks(pMainWnd, pMoreInfo);
    }

    /// <summary>
    /// A notification without arguments, forwarded to atkt on the main window.
    /// </summary>
    internal static unsafe void aunf(CVirtualMatrixWorkstationApp* pThis)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atkt(pMainWnd);
    }

    internal static unsafe void aung(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, s_QS_MoreInfoAutoStartControl* pMoreInfo)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atkw(pMainWnd, eResult, pMoreInfo);
    }

    /// <summary>
    /// Like the forwarders around it, this passes eResult and the info pointer to the main window
    /// unchanged and returns nothing.
    /// </summary>
    internal static unsafe void aunh(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, s_QS_MoreInfoActionListChanged* pMoreInfo)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atkx(pMainWnd, eResult, pMoreInfo);
    }

    internal static unsafe void auni(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, s_QS_MoreInfoNucleusStateChanged* pMoreInfo)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atky(pMainWnd, eResult, pMoreInfo);
    }

    internal static unsafe void aunj(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, s_QS_MoreInfoAlarm* pMoreInfo)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atkz(pMainWnd, eResult, pMoreInfo);
    }

    internal static unsafe void aunk(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, s_QS_MoreInfoUserInterfaceSettingsChanged* pMoreInfo)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atla(pMainWnd, eResult, pMoreInfo);
    }

    /// <summary>
    /// Passes eResult and the frame-rate data to atlb on the main window unchanged.
    /// </summary>
    internal static unsafe void aunl(CVirtualMatrixWorkstationApp* pThis, e_QS_RESULT eResult, s_QS_MsgFPS* pFpsData)
    {
        CDummyDialog* pMainWnd = *(CDummyDialog**)((nint)pThis + unchecked((nint)32));
        atlb(pMainWnd, eResult, pFpsData);
    }

    /// <summary>
    /// Zero at 52312 gives false without calling aulr; any other value is passed to aulr and its
    /// result is returned.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aunm(CVirtualMatrixWorkstationApp* pThis)
    {
        if (*(int*)((nint)pThis + unchecked((nint)52312)) == 0)
        {
            return false;
        }

        return aulr(*(int*)((nint)pThis + unchecked((nint)52312)));
    }

    /// <summary>
    /// The value at 52312 goes through ault and then, with exp, to bhqs; a zero is passed on like
    /// any other value.
    /// </summary>
    internal static unsafe void aunn(CVirtualMatrixWorkstationApp* pThis, _EXCEPTION_POINTERS* exp)
    {
        bhqs(ault(*(int*)((nint)pThis + unchecked((nint)52312))), exp);
    }

    /// <summary>
    /// Releases the value at 52312 through auon and zeroes it, so repeat calls do nothing. Returns
    /// true in every case, including when there was nothing to release.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aunp(CVirtualMatrixWorkstationApp* pThis)
    {
        if (*(int*)((nint)pThis + unchecked((nint)52312)) != 0)
        {
            auon(*(int*)((nint)pThis + unchecked((nint)52312)));
            *(int*)((nint)pThis + unchecked((nint)52312)) = 0;
        }

        return true;
    }

    /// <summary>
    /// Has an empty body; calling it changes no state.
    /// </summary>
    internal static unsafe void auns(CVirtualMatrixWorkstationApp* pThis)
    {
    }

    /// <summary>
    /// Closes the Win32 handle stored at 220 and clears the field, so a second call skips
    /// CloseHandle instead of closing a stale value.
    /// </summary>
    internal static unsafe void aunu(CVirtualMatrixWorkstationApp* pThis)
    {
        if (*(int*)((nint)pThis + unchecked((nint)220)) != 0)
        {
            CloseHandle(*(int*)((nint)pThis + unchecked((nint)220)));
            *(int*)((nint)pThis + unchecked((nint)220)) = 0;
        }
    }

    /// <summary>
    /// Lazily creates one delegate_proxy_type bound to pNativeTarget and keeps it in the GCHandle
    /// slot at pThis + 4. Later calls return that same proxy and ignore pNativeTarget, so each
    /// handler wired through it reaches the first target. auof must have allocated the slot before
    /// the first call.
    /// </summary>
    internal static unsafe CVirtualMatrixWorkstationApp.delegate_proxy_type aunz(ie* pThis, CVirtualMatrixWorkstationApp* pNativeTarget)
    {
        if (auoi((ki*)((nint)pThis + unchecked((nint)4))) == null)
        {
            auoh((ki*)((nint)pThis + unchecked((nint)4)), new CVirtualMatrixWorkstationApp.delegate_proxy_type(pNativeTarget));
        }

        return auoi((ki*)((nint)pThis + unchecked((nint)4)));
    }

    /// <summary>
    /// Allocates a GCHandle with a null target and stores its IntPtr at offset 0; auoc sets the
    /// target later and auob frees it. The handle keeps the Timer reachable while only native
    /// memory, which the garbage collector does not scan, holds the IntPtr.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe adn* auoa(adn* pThis)
    {
        *(nint*)((nint)pThis + unchecked((nint)0)) = (nint)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        return pThis;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. FromIntPtr throws on zero, so auoc and auod fail until
    /// auoa runs again.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical]
    internal static unsafe void auob(adn* pThis)
    {
        global::System.Runtime.InteropServices.GCHandle h = global::System.Runtime.InteropServices.GCHandle.FromIntPtr(*(nint*)((nint)pThis + unchecked((nint)0)));
        h.Free();
        *(nint*)((nint)pThis + unchecked((nint)0)) = (nint)0;
    }

    /// <summary>
    /// Changes the target of the existing handle instead of allocating a new one, so the IntPtr
    /// stored at offset 0 stays the same.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical]
    internal static unsafe adn* auoc(adn* pThis, System.Windows.Forms.Timer t)
    {
        global::System.Runtime.InteropServices.GCHandle h = global::System.Runtime.InteropServices.GCHandle.FromIntPtr(*(nint*)((nint)pThis + unchecked((nint)0)));
        h.Target = t;
        return pThis;
    }

    /// <summary>
    /// Returns the current target cast to Timer, or null if auoc has not set one since auoa.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Forms.Timer auod(adn* pThis)
    {
        global::System.Runtime.InteropServices.GCHandle h = global::System.Runtime.InteropServices.GCHandle.FromIntPtr(*(nint*)((nint)pThis + unchecked((nint)0)));
        return (global::System.Windows.Forms.Timer)h.Target;
    }

    /// <summary>
    /// Follows the same pattern as auoa, for the proxy slot that aunz uses.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ki* auof(ki* pThis)
    {
        *(nint*)((nint)pThis + unchecked((nint)0)) = (nint)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        return pThis;
    }

    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void auog(ki* pThis)
    {
        global::System.Runtime.InteropServices.GCHandle h = global::System.Runtime.InteropServices.GCHandle.FromIntPtr(*(nint*)((nint)pThis + unchecked((nint)0)));
        h.Free();
        *(nint*)((nint)pThis + unchecked((nint)0)) = (nint)0;
    }

    /// <summary>
    /// Sets the proxy as the handle's target; aunz calls this only when auoi returned null.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ki* auoh(ki* pThis, CVirtualMatrixWorkstationApp.delegate_proxy_type t)
    {
        global::System.Runtime.InteropServices.GCHandle h = global::System.Runtime.InteropServices.GCHandle.FromIntPtr(*(nint*)((nint)pThis + unchecked((nint)0)));
        h.Target = t;
        return pThis;
    }

    /// <summary>
    /// Returns null until auoh has set a proxy, and aunz tests for exactly that.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe CVirtualMatrixWorkstationApp.delegate_proxy_type auoi(ki* pThis)
    {
        global::System.Runtime.InteropServices.GCHandle h = global::System.Runtime.InteropServices.GCHandle.FromIntPtr(*(nint*)((nint)pThis + unchecked((nint)0)));
        return (CVirtualMatrixWorkstationApp.delegate_proxy_type)h.Target;
    }

    /// <summary>
    /// Reads the same slot as auoi and returns the same value.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe CVirtualMatrixWorkstationApp.delegate_proxy_type auoj(ki* pThis)
    {
        global::System.Runtime.InteropServices.GCHandle h = global::System.Runtime.InteropServices.GCHandle.FromIntPtr(*(nint*)((nint)pThis + unchecked((nint)0)));
        return (CVirtualMatrixWorkstationApp.delegate_proxy_type)h.Target;
    }

    /// <summary>
    /// Runs bhtz on the object, then frees its memory only when bit 0 of nFlags is set: nFlags 1
    /// runs bhtz and frees, nFlags 0 only runs bhtz. The pointer passed in is returned in both
    /// cases.
    /// </summary>
    internal static unsafe void* auor(VnCrashReportWrapper* pThis, uint nFlags)
    {
        bhtz(pThis);
        if ((nFlags & 1U) != 0U)
        {
            delete(pThis);
        }

        return pThis;
    }

    /// <summary>
    /// Returns the constant 5000, whatever the object.
    /// </summary>
    internal static unsafe uint auou(CWinApp* pThis)
    {
        uint result = 5000U;
        return result;
    }

    /// <summary>
    /// Returns null, whatever the object.
    /// </summary>
    internal static unsafe void* auov(CWinApp* pThis)
    {
        void* result = null;
        return result;
    }

    /// <summary>
    /// Returns 0, whatever the object.
    /// </summary>
    internal static unsafe uint auow(CWinApp* pThis)
    {
        uint result = 0U;
        return result;
    }

    /// <summary>
    /// auox through aupc each test one bit of the int at offset 172 and return the masked value,
    /// not 0 or 1. With 0x24 stored, auox gives 32, aupa gives 4 and the other four give 0.
    /// </summary>
    internal static unsafe int auox(CWinApp* pThis)
    {
        int result = *(int*)((nint)pThis + unchecked((nint)172)) & 32;
        return result;
    }

    internal static unsafe int auoy(CWinApp* pThis)
    {
        int result = *(int*)((nint)pThis + unchecked((nint)172)) & 16;
        return result;
    }

    internal static unsafe int auoz(CWinApp* pThis)
    {
        int result = *(int*)((nint)pThis + unchecked((nint)172)) & 8;
        return result;
    }

    internal static unsafe int aupa(CWinApp* pThis)
    {
        int result = *(int*)((nint)pThis + unchecked((nint)172)) & 4;
        return result;
    }

    internal static unsafe int aupb(CWinApp* pThis)
    {
        int result = *(int*)((nint)pThis + unchecked((nint)172)) & 2;
        return result;
    }

    internal static unsafe int aupc(CWinApp* pThis)
    {
        int result = *(int*)((nint)pThis + unchecked((nint)172)) & 1;
        return result;
    }

    /// <summary>
    /// Wraps the ANSI GetPrivateProfileIntA, so all three strings are single-byte; Win32 returns
    /// nDefault when the key is not found.
    /// </summary>
    internal static unsafe uint GetPrivateProfileInt(sbyte* lpAppName, sbyte* lpKeyName, int nDefault, sbyte* lpFileName)
    {
        uint result = GetPrivateProfileIntA(lpAppName, lpKeyName, nDefault, lpFileName);
        return result;
    }

    /// <summary>
    /// Returns the pointer stored at 51312, not the address of that field; aupe does the same at
    /// 51596.
    /// </summary>
    internal static unsafe s_QS_MoreInfoInitialize* aupd(CqRecorder* pThis)
    {
        s_QS_MoreInfoInitialize* result = *(s_QS_MoreInfoInitialize**)((nint)pThis + unchecked((nint)51312));
        return result;
    }

    internal static unsafe s_QS_MoreInfoLogin* aupe(CqRecorder* pThis)
    {
        s_QS_MoreInfoLogin* result = *(s_QS_MoreInfoLogin**)((nint)pThis + unchecked((nint)51596));
        return result;
    }

    /// <summary>
    /// Returns the address of the character data embedded at offset 8, so callers read the
    /// recorder's own buffer, not a copy.
    /// </summary>
    internal static unsafe sbyte* aupf(CmxRecorder* pThis)
    {
        sbyte* result = (sbyte*)((nint)pThis + unchecked((nint)8));
        return result;
    }

    /// <summary>
    /// True only when the int at 52032 equals 0x30; every other value gives false.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aupg(CqmRecorder* pThis)
    {
        bool result = *(int*)((nint)pThis + unchecked((nint)52032)) == 0x30;
        return result;
    }

    internal static unsafe s_QS_MoreInfoGetUserInterfaceSettings* auph(CqmRecorder* pThis)
    {
        s_QS_MoreInfoGetUserInterfaceSettings* result = *(s_QS_MoreInfoGetUserInterfaceSettings**)((nint)pThis + unchecked((nint)52048));
        return result;
    }

    /// <summary>
    /// Reads the brush handle stored at offset 4; the brush itself is not copied.
    /// </summary>
    internal static unsafe HBRUSH__* aupi(CmxAttributes* pThis)
    {
        HBRUSH__* result = *(HBRUSH__**)((nint)pThis + unchecked((nint)4));
        return result;
    }

    internal static unsafe int aupj(CmxShadeButton* pThis)
    {
        int result = *(int*)((nint)pThis + unchecked((nint)140));
        return result;
    }

    /// <summary>
    /// Has an empty body, so bShow has no effect.
    /// </summary>
    internal static unsafe void aupk(IMovableParentWindow* pThis, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool bShow)
    {
    }

    /// <summary>
    /// Writes zero over the first four bytes of the iterator base.
    /// </summary>
    internal static unsafe void aupn(std._Iterator_base12* pThis)
    {
        *(int*)pThis = 0;
    }

    /// <summary>
    /// Returns the address of the pointer field at offset 4, so callers can overwrite that field
    /// through the result.
    /// </summary>
    internal static unsafe std._Iterator_base12** aupo(std._Iterator_base12* pThis)
    {
        std._Iterator_base12** result = (std._Iterator_base12**)((nint)pThis + unchecked((nint)4));
        return result;
    }

    internal static unsafe CxTreeItem* aupq(CxTreeItem* pThis)
    {
        CxTreeItem* result = *(CxTreeItem**)((nint)pThis + unchecked((nint)20));
        return result;
    }

    internal static unsafe int aupr(CxTreeItem* pThis)
    {
        int result = *(int*)((nint)pThis + unchecked((nint)24));
        return result;
    }

    internal static unsafe s_QS_SiteID* aups(CqSite* pThis)
    {
        s_QS_SiteID* result = (s_QS_SiteID*)((nint)pThis + unchecked((nint)460));
        return result;
    }

    /// <summary>
    /// True only when the int at 1124 is exactly 2; any other value, 0 included, gives false.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aupt(CqxLiveAudio* pThis)
    {
        if (*(int*)((nint)pThis + unchecked((nint)1124)) == 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the address of the address data embedded at offset 108, not a copy.
    /// </summary>
    internal static unsafe s_QS_DeviceAddress* aupu(CqxDeviceItem* pThis)
    {
        s_QS_DeviceAddress* result = (s_QS_DeviceAddress*)((nint)pThis + unchecked((nint)108));
        return result;
    }

    internal static unsafe e_QS_DeviceType aupv(CqxDeviceItem* pThis)
    {
        e_QS_DeviceType result = (e_QS_DeviceType)(*(int*)((nint)pThis + unchecked((nint)120)));
        return result;
    }

    internal static unsafe void aupy(CVirtualMatrixWorkstationDlg* pThis)
    {
    }

    internal static unsafe void aupz(CVirtualMatrixWorkstationDlg* pThis)
    {
    }

    /// <summary>
    /// auqc, auqf, auqg and auqi return addresses inside the item, so writes through them change
    /// the item itself; auqh instead reads a pointer stored at 1772.
    /// </summary>
    internal static unsafe s_QS_Site* auqc(CqxSiteItem* pThis)
    {
        s_QS_Site* result = (s_QS_Site*)((nint)pThis + unchecked((nint)1164));
        return result;
    }

    internal static unsafe e_QS_SiteType auqd(CqxSiteItem* pThis)
    {
        e_QS_SiteType result = (e_QS_SiteType)(*(int*)((nint)pThis + unchecked((nint)1168)));
        return result;
    }

    internal static unsafe e_QS_SiteSubType auqe(CqxSiteItem* pThis)
    {
        e_QS_SiteSubType result = (e_QS_SiteSubType)(*(int*)((nint)pThis + unchecked((nint)1468)));
        return result;
    }

    internal static unsafe s_QS_SiteID* auqf(CqxSiteItem* pThis)
    {
        s_QS_SiteID* result = (s_QS_SiteID*)((nint)pThis + unchecked((nint)1172));
        return result;
    }

    internal static unsafe byte* auqg(CqxSiteItem* pThis)
    {
        byte* result = (byte*)((nint)pThis + unchecked((nint)1180));
        return result;
    }

    internal static unsafe s_QS_DeviceMap* auqh(CqxSiteItem* pThis)
    {
        s_QS_DeviceMap* result = *(s_QS_DeviceMap**)((nint)pThis + unchecked((nint)1772));
        return result;
    }

    internal static unsafe s_QS_SiteAddress* auqi(CqxSiteItem* pThis)
    {
        s_QS_SiteAddress* result = (s_QS_SiteAddress*)((nint)pThis + unchecked((nint)1524));
        return result;
    }

    /// <summary>
    /// Any nonzero int at 1456 counts as true.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool auqj(CqxSiteItem* pThis)
    {
        bool result = *(int*)((nint)pThis + unchecked((nint)1456)) != 0;
        return result;
    }

    /// <summary>
    /// Returns the pointer stored at 132, which may point outside the item.
    /// </summary>
    internal static unsafe s_QS_DBInformation* auqk(CqxDbItem* pThis)
    {
        s_QS_DBInformation* result = *(s_QS_DBInformation**)((nint)pThis + unchecked((nint)132));
        return result;
    }

    /// <summary>
    /// bklj gets the address of the member at 3100; auqo does the same for 3096.
    /// </summary>
    internal static unsafe sbyte* auqn(CqmLogin* pThis)
    {
        sbyte* result = bklj((ATL.fe*)((nint)pThis + unchecked((nint)3100)));
        return result;
    }

    internal static unsafe sbyte* auqo(CqmLogin* pThis)
    {
        sbyte* result = bklj((ATL.fe*)((nint)pThis + unchecked((nint)3096)));
        return result;
    }

    /// <summary>
    /// Stores the flags as an int at 8512. The cast keeps the bit pattern, so a value above
    /// int.MaxValue reads back negative as an int.
    /// </summary>
    internal static unsafe void auqp(CRectsDialog* pThis, uint dwDisplayModeActions)
    {
        *(int*)((nint)pThis + unchecked((nint)8512)) = (int)dwDisplayModeActions;
    }

    /// <summary>
    /// auqv through aurd each view their object as a CWnd without any offset and pass it to bkni.
    /// </summary>
    internal static unsafe void auqv(Microsoft.VisualC.MFC.aer* pThis)
    {
        bkni((CWnd*)pThis);
    }

    internal static unsafe void auqw(Microsoft.VisualC.MFC.aes* pThis)
    {
        bkni((CWnd*)pThis);
    }

    internal static unsafe void auqx(Microsoft.VisualC.MFC.aet* pThis)
    {
        bkni((CWnd*)pThis);
    }

    internal static unsafe void auqy(Microsoft.VisualC.MFC.aeu* pThis)
    {
        bkni((CWnd*)pThis);
    }

    internal static unsafe void auqz(Microsoft.VisualC.MFC.aev* pThis)
    {
        bkni((CWnd*)pThis);
    }

    internal static unsafe void aura(Microsoft.VisualC.MFC.aew* pThis)
    {
        bkni((CWnd*)pThis);
    }

    internal static unsafe void aurb(Microsoft.VisualC.MFC.aex* pThis)
    {
        bkni((CWnd*)pThis);
    }

    internal static unsafe void aurc(Microsoft.VisualC.MFC.aey* pThis)
    {
        bkni((CWnd*)pThis);
    }

    internal static unsafe void aurd(CQSFrame* pThis)
    {
        bkni((CWnd*)pThis);
    }

    /// <summary>
    /// Runs the base exchange through bdeu first, then binds 36 dialog control IDs to member
    /// objects at fixed offsets with MFC DDX_Control, which subclasses each control's window to its
    /// object. DDX_Control subclasses only a member that has no window yet, so later exchanges do
    /// not bind again. Each added control needs both its ID and its member offset in this list.
    /// </summary>
    internal static unsafe void aurf(CVirtualMatrixWorkstationDlg* pThis, CDataExchange* pDX)
    {
        bdeu((CqmDialogBox*)pThis, pDX);
        DDX_Control(pDX, 48206, (CWnd*)((nint)pThis + unchecked((nint)448)));
        DDX_Control(pDX, 48205, (CWnd*)((nint)pThis + unchecked((nint)1244)));
        DDX_Control(pDX, 48001, (CWnd*)((nint)pThis + unchecked((nint)2040)));
        DDX_Control(pDX, 48003, (CWnd*)((nint)pThis + unchecked((nint)10796)));
        DDX_Control(pDX, 48002, (CWnd*)((nint)pThis + unchecked((nint)10000)));
        DDX_Control(pDX, 49501, (CWnd*)((nint)pThis + unchecked((nint)2836)));
        DDX_Control(pDX, 48009, (CWnd*)((nint)pThis + unchecked((nint)3632)));
        DDX_Control(pDX, 49504, (CWnd*)((nint)pThis + unchecked((nint)4428)));
        DDX_Control(pDX, 48008, (CWnd*)((nint)pThis + unchecked((nint)5224)));
        DDX_Control(pDX, 48007, (CWnd*)((nint)pThis + unchecked((nint)6020)));
        DDX_Control(pDX, 49503, (CWnd*)((nint)pThis + unchecked((nint)6816)));
        DDX_Control(pDX, 49502, (CWnd*)((nint)pThis + unchecked((nint)7612)));
        DDX_Control(pDX, 49505, (CWnd*)((nint)pThis + unchecked((nint)8408)));
        DDX_Control(pDX, 49506, (CWnd*)((nint)pThis + unchecked((nint)9204)));
        DDX_Control(pDX, 49003, (CWnd*)((nint)pThis + unchecked((nint)11592)));
        DDX_Control(pDX, 49004, (CWnd*)((nint)pThis + unchecked((nint)12388)));
        DDX_Control(pDX, 49005, (CWnd*)((nint)pThis + unchecked((nint)13184)));
        DDX_Control(pDX, 49016, (CWnd*)((nint)pThis + unchecked((nint)13980)));
        DDX_Control(pDX, 48204, (CWnd*)((nint)pThis + unchecked((nint)14776)));
        DDX_Control(pDX, 48010, (CWnd*)((nint)pThis + unchecked((nint)15572)));
        DDX_Control(pDX, 48011, (CWnd*)((nint)pThis + unchecked((nint)16368)));
        DDX_Control(pDX, 48012, (CWnd*)((nint)pThis + unchecked((nint)17164)));
        DDX_Control(pDX, 48013, (CWnd*)((nint)pThis + unchecked((nint)17960)));
        DDX_Control(pDX, 48016, (CWnd*)((nint)pThis + unchecked((nint)18756)));
        DDX_Control(pDX, 48017, (CWnd*)((nint)pThis + unchecked((nint)19552)));
        DDX_Control(pDX, 48014, (CWnd*)((nint)pThis + unchecked((nint)20348)));
        DDX_Control(pDX, 48015, (CWnd*)((nint)pThis + unchecked((nint)21144)));
        DDX_Control(pDX, 48018, (CWnd*)((nint)pThis + unchecked((nint)21940)));
        DDX_Control(pDX, 49510, (CWnd*)((nint)pThis + unchecked((nint)22736)));
        DDX_Control(pDX, 49511, (CWnd*)((nint)pThis + unchecked((nint)22852)));
        DDX_Control(pDX, 49509, (CWnd*)((nint)pThis + unchecked((nint)23648)));
        DDX_Control(pDX, 49508, (CWnd*)((nint)pThis + unchecked((nint)24444)));
        DDX_Control(pDX, 49507, (CWnd*)((nint)pThis + unchecked((nint)25240)));
        DDX_Control(pDX, 48210, (CWnd*)((nint)pThis + unchecked((nint)26832)));
        DDX_Control(pDX, 48211, (CWnd*)((nint)pThis + unchecked((nint)26036)));
        DDX_Control(pDX, 43001, (CWnd*)((nint)pThis + unchecked((nint)27628)));
    }

    /// <summary>
    /// Ignores pThis and returns the message map from aurh, which is the same for every dialog
    /// instance.
    /// </summary>
    internal static unsafe AFX_MSGMAP* aurg(CVirtualMatrixWorkstationDlg* pThis)
    {
        AFX_MSGMAP* result = aurh();
        return result;
    }

    /// <summary>
    /// Turns on AllowDrop for each monitor of the shared PcrxOperations instance and attaches three
    /// drag handlers taken from avfk. Each call adds the handlers again, so running it twice on the
    /// same monitors would deliver each drag event to its handler twice.
    /// </summary>
    internal static unsafe void aurm(CVirtualMatrixWorkstationDlg* pThis)
    {

        // Add SDK Drag And Drop handlers to the monitor controls
        PcrxMonitor monitor = null;
        IEnumerator<PcrxMonitor> mEnum = null;
        PcrxOperations ops = null;
        ops = PcrxOperations.Instance();
        mEnum = ops.PcrxMonitors.GetEnumerator();
        try
        {
            while (mEnum.MoveNext())
            {
                monitor = mEnum.Current;
                monitor.AllowDrop = true;
                monitor.DragEnter += new System.Windows.Forms.DragEventHandler(avfk((kg*)((nint)pThis + unchecked((nint)436)), pThis).OnPcrxMonitorDragEnter);
                monitor.DragDrop += new System.Windows.Forms.DragEventHandler(avfk((kg*)((nint)pThis + unchecked((nint)436)), pThis).OnPcrxMonitorDragDrop);
                monitor.DragLeave += new System.EventHandler(avfk((kg*)((nint)pThis + unchecked((nint)436)), pThis).OnPcrxMonitorDragLeave);
            }
        }
        finally
        {
            // The finally block disposes the enumerator even if a subscription throws partway
            // through the monitors.
            var disposable = mEnum as System.IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }
    }

    /// <summary>
    /// The cast throws InvalidCastException if the sender is not a PcrxMonitor.
    /// </summary>
    internal static unsafe void Dlg_OnPcrxMonitorDragLeave(CVirtualMatrixWorkstationDlg* pThis, object sender, global::System.EventArgs e)
    {

        // Mouse left our window set to default cursor
        PcrxMonitor monitor = null;
        monitor = (PcrxMonitor)sender;
        monitor.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Only two auto-login results map to message IDs: password change required gives 43013 and
    /// missing username or password gives 43014. Any other result, success included, leaves nMsgId
    /// at 0, and no box is shown.
    /// </summary>
    internal static unsafe void aurs(CVirtualMatrixWorkstationDlg* pThis, e_QS_RESULT eAutoLoginResult)
    {
        uint nMsgId = 0U;

        // Set a message to be displayed if auto-login is not successful 
        switch (eAutoLoginResult)
        {
            case e_QS_RESULT.QS_RESULT_PASSWORD_CHANGE_REQUIRED:
                {
                    nMsgId = 43013U;
                    break;
                }

            case e_QS_RESULT.QS_RESULT_NO_USERNAME_PASSWORD:
                {
                    nMsgId = 43014U;
                    break;
                }
        }

        if (nMsgId != 0U)
        {
            QSR_MessageBox((CWnd*)pThis, nMsgId, 42001U, 0x10000, 48, 0U, (uint)(*(int*)((nint)pThis + unchecked((nint)32))));
        }
    }

    /// <summary>
    /// A null position from avml skips avmk; avmi then runs with eType either way.
    /// </summary>
    internal static unsafe void ausf(CVirtualMatrixWorkstationDlg* pThis, CVirtualMatrixWorkstationDlg.DlgControlType eType)
    {
        __POSITION* pos = avml((mx*)((nint)pThis + unchecked((nint)36584)), eType, 0);
        if (pos != null)
        {
            avmk((mx*)((nint)pThis + unchecked((nint)36584)), pos);
        }

        avmi((mx*)((nint)pThis + unchecked((nint)36584)), eType);
    }

    internal static unsafe void ausj(CVirtualMatrixWorkstationDlg* pThis)
    {
        // Uncheck the bypass status checkbox, and reset the bypass and active site, since we don't know the state.
        bknk((CButton*)((nint)pThis + unchecked((nint)2836)), 0);
        auut(pThis);

        // Update the lock control buttons
        bknk((CButton*)((nint)pThis + unchecked((nint)6816)), 0);
        bknk((CButton*)((nint)pThis + unchecked((nint)7612)), 0);
        bknk((CButton*)((nint)pThis + unchecked((nint)9204)), 0);

        // Delete the current preset
        aujm(*(int*)((nint)pThis + unchecked((nint)28528)));
        // Unlike the preset value handed to aujm, the fields at 28812 and 28788 are tested for
        // zero before use, and bkkp(..., 0) runs after each one is handled.
        if (*(int*)((nint)pThis + unchecked((nint)28812)) != 0)
        {
            bejj(*(int*)((nint)pThis + unchecked((nint)28812)));
            bkkp(*(int*)((nint)pThis + unchecked((nint)28812)), 0);
        }

        // Delete the current matrix monitor
        bknk((CButton*)((nint)pThis + unchecked((nint)8408)), 0);
        if (*(int*)((nint)pThis + unchecked((nint)28788)) != 0)
        {
            atul(*(int*)((nint)pThis + unchecked((nint)28788)));
            bkkp(*(int*)((nint)pThis + unchecked((nint)28788)), 0);
        }

        // Remove all the monitor controls sub-classing 
        avmj((mx*)((nint)pThis + unchecked((nint)36584)));
    }

    /// <summary>
    /// Casting both sides to object makes this a reference comparison, so only the exact monitor
    /// instance selected in the control at 31008 passes, regardless of any == overload. avdr runs
    /// only when eRect is also that monitor's selected rectangle.
    /// </summary>
    internal static unsafe void ausz(CVirtualMatrixWorkstationDlg* pThis, VirtualMatrixWinFormsLibrary.VirtualMatrixMonitor monitor, MQS_MonitorRect eRect)
    {
        if ((object)monitor == (object)avfr((afe*)((nint)pThis + unchecked((nint)31008))).SelectedMonitor)
        {
            if (eRect == monitor.SelectedRectangle)
            {
                avdr(pThis);
            }
        }
    }
}
