using System;
using System.Reflection;
using PcRXWinForms;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    // What the PC-RX (024's PcrxOperations over 014) shows on a rectangle of one of its monitors; the workstation's
    // tests link this file too.
    internal static unsafe class PcRxState
    {
        public static ICqdDisplayOutputForRect.Output Rect(uint nMonitor, uint nRect)
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            object recorder = typeof(PcrxOperations).GetField("m_pRecorder", flags).GetValue(PcrxOperations.Instance());
            CqxPcRxMonitorManager manager = (CqxPcRxMonitorManager)typeof(CqxPcRxRecorder).GetField("m_pMonitorManager", flags).GetValue(recorder);
            CqxPcRxMonitor monitor = manager.FindMonitor(nMonitor);
            CqxPcRxRectangle rect = monitor == null ? null : monitor.FindRectangle(nRect);
            if (rect == null)
                return null;
            // Mono boxes a pointer field as 0: the field is read by a small method instead.
            System.Reflection.Emit.DynamicMethod read = new System.Reflection.Emit.DynamicMethod("read", typeof(IntPtr), new[] { typeof(CqxPcRxRectangle) }, typeof(CqxPcRxRectangle), true);
            System.Reflection.Emit.ILGenerator il = read.GetILGenerator();
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
            il.Emit(System.Reflection.Emit.OpCodes.Ldfld, typeof(CqxPcRxRectangle).GetField("m_pDisplayOutputForRect", flags));
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
            return ((ICqdDisplayOutputForRect*)(IntPtr)read.Invoke(null, new object[] { rect }))->State();
        }
    }
}
