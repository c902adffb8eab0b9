using System;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class MacroDisplayOnMonitor : VelverioUserControl
    {
        public delegate void CallbackTerminate();
        public delegate void CallbackCheckRelatedMonitorChanged();
        public delegate void PtzInfoRequester();

        public MacroDisplayOnMonitor(VelverioAttributes hAttributes) : base(hAttributes)
        {
        }
    }
}
