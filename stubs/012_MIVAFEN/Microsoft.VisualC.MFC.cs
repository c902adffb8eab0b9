// Stand-in for MFC's managed interop (Windows Forms views and controls hosted in MFC): the interfaces that
// 012's WinForms views implement, the command delegate, CWinFormsEventsHelper, and the native host classes
// CWinFormsView and CWinFormsControlSite, opaque, reached by pointer.
using System.Runtime.InteropServices;

namespace Microsoft.VisualC.MFC
{
    public delegate void CommandHandler(uint cmdID);

    public interface ICommandSource
    {
    }

    public interface ICommandTarget
    {
        void Initialize(ICommandSource cmdSource);
    }

    public interface IView
    {
        void OnActivateView(bool activate);
        void OnInitialUpdate();
        void OnUpdate();
    }

    public class CWinFormsEventsHelper
    {
        public System.Windows.Forms.Control Control;
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct CWinFormsView
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct CWinFormsControlSite
    {
    }
}
