using System;
using System.Windows.Forms;

/// <summary>
/// The workstation's start (MFC's WinMain with theApp): the application object is made in native memory, its
/// InitInstance runs, and the message loop runs until the shutdown ends it. Arguments: /user:NAME /password:WORD,
/// the login that the workstation starts with.
/// </summary>
internal static unsafe class Program
{
    [STAThread]
    private static int Main(string[] args)
    {
        Application.EnableVisualStyles();
        string user = null, password = null;
        foreach (string arg in args)
        {
            if (arg.StartsWith("/user:", StringComparison.OrdinalIgnoreCase)) user = arg.Substring(6);
            else if (arg.StartsWith("/password:", StringComparison.OrdinalIgnoreCase)) password = arg.Substring(10);
        }
        CVirtualMatrixWorkstationApp* app = (CVirtualMatrixWorkstationApp*)NativeArena.Alloc(sizeof(CVirtualMatrixWorkstationApp));
        Module1.App_Construct(app);
        if (Module1.App_InitInstance(app, user, password) == 0)
            return 1;
        Application.Run();
        return Environment.ExitCode;
    }
}
