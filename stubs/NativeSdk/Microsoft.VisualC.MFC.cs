using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's managed interop (mfcmifc80 and MFC's Windows Forms host): the interfaces that a hosted
// control implements (IView, ICommandTarget, ICommandSource), the command delegate, CWinFormsEventsHelper, and
// the native host classes CWinFormsView and CWinFormsControlSite over the MFC stand-in (CWnd). A view block is
// laid out as the 32-bit classes lay it out: CView's m_pDocument at +84, the gcroot of the view's control type
// at +88, the CWinFormsControl at +92 whose site pointer is at its +80 (the view's +172); a derived view's own
// fields start at +180. The site block keeps the gcroot of its CWinFormsEventsHelper (the control) at +240.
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
        public Control Control;
    }

    [StructLayout(LayoutKind.Sequential, Size = 244)]
    public struct CWinFormsControlSite
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 180)]
    public unsafe struct CWinFormsView
    {
        const uint WM_CREATE = 0x0001;

        /// <summary>MFC's CWinFormsView(System::Type^): the type of the control that the view hosts.</summary>
        public static void Construct(CWinFormsView* v, Type pManagedViewType)
        {
            *(int*)((byte*)v + 88) = GCHandle.ToIntPtr(GCHandle.Alloc(pManagedViewType)).ToInt32();
        }

        /// <summary>
        /// Creates the view's window as the child nID of pParentWnd (a splitter's pane, see CSplitterWnd) for
        /// the document, and sends it WM_CREATE through its class's message map; where the class's handler did
        /// not call the base OnCreate, the base runs then and creates the hosted control.
        /// </summary>
        public static int Create(CWinFormsView* v, CWnd* pParentWnd, uint nID, CDocument* pDocument)
        {
            Panel window = new Panel { Dock = DockStyle.Fill };
            CSplitterWnd.PaneHost(pParentWnd, nID).Controls.Add(window);
            CWnd.Attach((CWnd*)v, window);
            CWnd.SetDlgCtrlID(window, (int)nID);
            *(int*)((byte*)v + 84) = (int)pDocument;
            CWnd.SendMessage((CWnd*)v, WM_CREATE, 0, 0);
            if (*(int*)((byte*)v + 172) == 0) OnCreate(v);
            return 1;
        }

        /// <summary>MFC's CWinFormsView::OnCreate: the control of the view's type, filling the view, and its site.</summary>
        public static int OnCreate(CWinFormsView* v)
        {
            Type type = (Type)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)v + 88))).Target;
            Control control = (Control)Activator.CreateInstance(type);
            control.Dock = DockStyle.Fill;
            CWnd.GetControl((CWnd*)v).Controls.Add(control);
            byte* site = (byte*)NativeArena.Alloc(sizeof(CWinFormsControlSite));
            *(int*)(site + 240) = GCHandle.ToIntPtr(GCHandle.Alloc(new CWinFormsEventsHelper { Control = control })).ToInt32();
            *(int*)((byte*)v + 172) = (int)site;
            ICommandTarget target = control as ICommandTarget;
            if (target != null) target.Initialize(null);
            return 0;
        }

        /// <summary>MFC's CWinFormsView::OnInitialUpdate: the hosted control's IView.OnInitialUpdate.</summary>
        public static void OnInitialUpdate(CWinFormsView* v)
        {
            byte* site = (byte*)*(int*)((byte*)v + 172);
            IView view = site == null ? null : ((CWinFormsEventsHelper)GCHandle.FromIntPtr(new IntPtr(*(int*)(site + 240))).Target).Control as IView;
            if (view != null) view.OnInitialUpdate();
        }
    }
}
