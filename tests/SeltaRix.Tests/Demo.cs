/*
 * Runs the application's dialog inside a test and drives it from a second thread. Run writes the
 * run parameters to a temporary file and points Module1.s_commandLine at it. It then starts the
 * script thread and calls InitInstance on the calling thread, which blocks while the dialog runs.
 * The script waits for the dialog form and resolves the native dialog pointer from its handle. It
 * then acts through Invoke, so each control access runs on the dialog's own thread. The pointer
 * properties read the dialog's native state at fixed byte offsets.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The demo as it runs: InitInstance runs the dialog modally on the test's thread with the run parameters given,
/// while the test's script drives it from another thread, through its controls and messages, as a user would.
/// </summary>
internal unsafe sealed class Demo
{
    /// <summary>
    /// Three camera lines. Tests count on three cameras, so layouts with more zones than that leave
    /// the extra zones without live video.
    /// </summary>
    public const string Cameras = "camera = 1014, 100, 1, 1, NorthDB, North gate\ncamera = 1014, 100, 1, 2, NorthDB, North parking\ncamera = 1014, 200, 1, 1, SouthDB, South entrance\n";
    /// <summary>
    /// Deadline in milliseconds for each Until wait, so a condition that never holds fails after 10
    /// s instead of hanging.
    /// </summary>
    const int WaitMs = 10000;

    public Form Form;
    public CSeltaRixDlg* Dialog;

    /// <summary>
    /// Builds the run-parameter file text as "name = value" lines. A password other than "admin"
    /// makes the login fail, which the wrong-password test relies on.
    /// </summary>
    public static string Params(string mode = "talkback", string password = "admin")
    {
        return "nucleus = 127.0.0.1\nuser = admin\npassword = " + password + "\nmode = " + mode + "\n" + Cameras + "playback = 2026-01-10 09:30:00\n";
    }

    /// <summary>Runs the demo with the parameters; the script starts once the dialog shows (or, without one, at once).</summary>
    public static void Run(string runParams, Action<Demo> script, bool dialog = true)
    {
        // InitInstance reads its parameters from the file named by s_commandLine, so the file must
        // exist before InitInstance is called.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, runParams);
        Module1.s_commandLine = file;
        var demo = new Demo();
        Exception failure = null;
        var thread = new Thread(() =>
        {
            try
            {
                // With dialog false, as when the login fails, no dialog appears, so the script
                // starts at once and can catch the message box.
                if (dialog) demo.WaitForDialog();
                script(demo);
            }
            catch (Exception e) { failure = e; }
            finally
            {
                // Posts Close to every visible form, whether the script passed or threw, so the
                // modal loop ends and InitInstance returns; without it, Join would wait forever.
                foreach (Form f in OpenForms()) f.BeginInvoke((Action)f.Close);
            }
        }) { IsBackground = true };
        thread.Start();
        // Runs the dialog modally on the test's thread; this call returns only when the dialog has
        // closed.
        Module1.CSeltaRixApp_InitInstance((CSeltaRixApp*)NativeArena.Alloc(sizeof(CSeltaRixApp)));
        thread.Join();
        File.Delete(file);
        // Rethrows the script's exception with its original stack, so an assertion inside the
        // script fails the test.
        if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
    }

    static Form[] OpenForms() { return Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray(); }

    void WaitForDialog()
    {
        // Waits for a visible form titled "SeltaRix" with more than 20 controls, so the match
        // happens only once the dialog has its controls.
        Until(() => (Form = OpenForms().FirstOrDefault(f => f.Text == "SeltaRix" && f.Controls.Count > 20)) != null, "the dialog did not show");
        // FromHandle runs on the dialog's thread through Invoke and gives the native dialog object
        // that the offsets below are applied to.
        Dialog = (CSeltaRixDlg*)(IntPtr)Form.Invoke((Func<IntPtr>)(() => (IntPtr)CWnd.FromHandle((HWND__*)(int)Form.Handle)));
    }

    /// <summary>The text of the message box that shows, which then closes.</summary>
    public static string MessageBoxText()
    {
        Form box = null;
        Until(() => (box = OpenForms().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null, "no message box");
        // Reads the box's private text field by reflection, then closes the box so the flow that
        // showed it can go on.
        string text = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
        box.Invoke((Action)box.Close);
        return text;
    }

    public static void Until(Func<bool> condition, string failure)
    {
        // Polls every 20 ms. Once the deadline has passed and the condition is still false, the
        // assertion fails with the given message.
        DateTime end = DateTime.Now.AddMilliseconds(WaitMs);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, failure);
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Invoke blocks until the action has run on the dialog's thread, so each call below has taken
    /// effect when it returns.
    /// </summary>
    void OnDialog(Action act) { Form.Invoke(act); }

    CWnd* Item(int id) { return CWnd.GetDlgItem((CWnd*)Dialog, id); }

    public void Click(int id) { OnDialog(() => ((Button)CWnd.GetControl(Item(id))).PerformClick()); }
    /// <summary>
    /// Press and Release send only the mouse down or the mouse up, so a test can hold a button, as
    /// PTZ moves need.
    /// </summary>
    public void Press(int id) { OnDialog(() => CWnd.SendMessage(Item(id), CWnd.WM_LBUTTONDOWN, 0, 0)); }
    public void Release(int id) { OnDialog(() => CWnd.SendMessage(Item(id), CWnd.WM_LBUTTONUP, 0, 0)); }
    /// <summary>
    /// Packs the point into lParam with y in the high word, e.g. (480, 100) gives 100 &lt;&lt; 16 |
    /// 480 = 6554080. Only the button-up message is sent.
    /// </summary>
    public void ClickZone(int x, int y) { OnDialog(() => CWnd.SendMessage((CWnd*)Zone, CWnd.WM_LBUTTONUP, 0, y << 16 | x)); }
    public string Text(int id) { string text = null; OnDialog(() => text = CWnd.GetControl(Item(id)).Text); return text; }

    /// <summary>
    /// Zone lies inside the dialog at this offset, so its address is computed. RunParams and
    /// Recorder below are 32-bit pointers stored in the dialog and are read out.
    /// </summary>
    public SolvetorVideoZone* Zone { get { return (SolvetorVideoZone*)((byte*)Dialog + 432); } }
    public SolvetorVideoModel* Model { get { return Zone->_pVideoModel; } }
    public RunParams* RunParams { get { return (RunParams*)*(int*)((byte*)Dialog + 20024); } }
    public SolvetorRecorder* Recorder { get { return (SolvetorRecorder*)*(int*)((byte*)Dialog + 20008); } }

    /// <summary>
    /// Reads the i-th 4-byte pointer of the model's zone vector; i must be below the zone count.
    /// </summary>
    public SolvetorLiveVideo* Live(int i) { return (SolvetorLiveVideo*)*(int*)(Model->_liveZone._Myfirst + (uint)i * 4); }
    public SolvetorPlayback* Playback(int i) { return (SolvetorPlayback*)*(int*)(Model->_playbackZone._Myfirst + (uint)i * 4); }
    /// <summary>
    /// The SDK playback object is the pointer held in the first field of the playback.
    /// </summary>
    public static CqxAVPlayback* Sdk(SolvetorPlayback* p) { return (CqxAVPlayback*)*(int*)p; }

    /// <summary>How many zones' live videos the SDK has active.</summary>
    public int LiveOn()
    {
        // A zone counts when its status field is 2 and its SDK live object's first int equals
        // StatusOn.
        int n = 0;
        for (int i = 0; i < Model->_nLiveZones; i++)
            if (Live(i)->_status == 2 && *(int*)Live(i)->_pLiveVideo == QsApi.StatusOn) n++;
        return n;
    }

    /// <summary>
    /// Null when the SDK has no state for the pointer or the state has no device.
    /// </summary>
    public static string DeviceOf(int p) { QsApi.DeviceState s = QsApi.Device_GetState((void*)p); return s == null || s.Device == null ? null : s.Device.Name; }

    /// <summary>
    /// Copies the name characters of camera i from the run parameters into a managed string.
    /// </summary>
    public string CameraName(int i) { return new string(global::RunParams.Camera(RunParams, i)->_szName); }
}
