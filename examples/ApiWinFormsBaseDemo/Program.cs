/*
 * Builds one form that starts a recorder, logs in, and only then creates the site tree, a
 * four-rectangle video area and the playback bar, wiring them together. Control moves through
 * callbacks: recorder initialized, then login, then OnLoggedIn on the form's thread, then tree
 * events that queue video-area requests, and finally OnRequestCompleted. Selecting a camera asks
 * for live video in the selected rectangle, and double-clicking one asks for playback in the next
 * rectangle, wrapping from 3 to 0. With --selftest the chain runs unattended, and the exit code
 * records whether live frames arrived and playback was playing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using WinFormEx;

namespace ApiWinFormsBaseDemo
{
    /// <summary>
    /// One form with the site tree, a 2 x 2 video area and the playback bar, on the SDK stand-in.
    /// Clicking a camera shows it live in the selected rectangle; double-clicking it plays its
    /// recording from --playback-time (default 2026-01-10 08:00:00) in the next rectangle.
    /// With --selftest the form does both with the first camera, plays, prints what it saw and closes.
    /// </summary>
    static unsafe class Program
    {
        static Form s_form;
        static CqwSiteTree s_tree;
        static CqwVideoArea s_area;
        static PlaybackManager s_bar;
        static Label s_status;
        static DateTime s_playbackTime = new DateTime(2026, 1, 10, 8, 0, 0);
        static bool s_selfTest;
        /// <summary>
        /// Starts as failure, so a timeout or any early close exits with 1; only the final check in
        /// OnRequestCompleted can set it to 0.
        /// </summary>
        static int s_exitCode = 1;

        [STAThread]
        static int Main(string[] args)
        {
            // Unknown arguments are ignored, and so is a trailing --playback-time with no value,
            // because of the i + 1 bound; ++i skips the consumed value, and an unparsable one
            // throws before the form exists.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--selftest")
                    s_selfTest = true;
                else if (args[i] == "--playback-time" && i + 1 < args.Length)
                    s_playbackTime = DateTime.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
            }

            VelverioAttributes attributes = new VelverioAttributes();
            attributes.m_backGroundColor = Color.FromArgb(212, 208, 200);
            attributes.m_textColor = Color.Black;

            s_form = new Form();
            s_form.Text = "ApiWinFormsBase";
            s_form.ClientSize = new Size(900, 600);

            CqwRecorder recorder = new CqwRecorder();
            s_form.Controls.Add(recorder);
            // Login is attempted once the recorder reports initialization, whatever result it
            // reports.
            recorder.OnRecorderInitialized += delegate (e_QS_RESULT eResult)
            {
                Status("recorder: " + eResult);
                QsApi.CqLogin_Login(CqwRecorder.GetCqRecorder(), "admin", "admin", delegate (e_CQ_RESULT eLogin, s_QS_MoreInfoLogin* pMoreInfo)
                {
                    // BeginInvoke runs OnLoggedIn on the form's thread, where the controls it
                    // creates must be made.
                    s_form.BeginInvoke(new MethodInvoker(delegate { OnLoggedIn(eLogin, attributes); }));
                });
            };
            // Initialization waits for Shown, so the form's handle exists by the time BeginInvoke
            // posts to it.
            s_form.Shown += delegate { recorder.Initialize("ApiWinFormsBaseDemo"); };

            s_status = new Label();
            s_status.Dock = DockStyle.Top;
            s_form.Controls.Add(s_status);

            // If the chain never reaches the check in OnRequestCompleted, this 20 s timer closes
            // the form and s_exitCode stays 1.
            if (s_selfTest)
            {
                Timer timeout = new Timer();
                timeout.Interval = 20000;
                timeout.Tick += delegate { Status("self test timed out"); s_form.Close(); };
                timeout.Start();
            }
            Application.Run(s_form);
            return s_exitCode;
        }

        static void Status(string text)
        {
            s_status.Text = text;
            Console.WriteLine(text);
        }

        static void OnLoggedIn(e_CQ_RESULT eLogin, VelverioAttributes attributes)
        {
            Status("login: " + eLogin);
            CqRecorder* pRecorder = CqwRecorder.GetCqRecorder();
            CqwLoader.GetInstance(pRecorder, null);

            s_tree = new CqwSiteTree();
            s_tree.SetBounds(0, 30, 220, 570);
            s_area = new CqwVideoArea(pRecorder);
            s_area.SetBounds(225, 30, 675, 520);
            s_bar = new PlaybackManager(pRecorder, attributes, s_area);
            s_bar.SetBounds(225, 555, 675, 40);
            s_form.Controls.Add(s_tree);
            s_form.Controls.Add(s_area);
            s_form.Controls.Add(s_bar);

            // Four rectangles, which the modulo 4 on double-click and the self-test's fixed
            // windows 0 and 1 rely on.
            CqwChangeRectanglesModeRequest mode = new CqwChangeRectanglesModeRequest();
            mode.NumberOfRectangles = 4;
            s_area.AddRequest(mode);
            s_area.OnSelectedRectangleChanged += delegate (CqwVideoArea area, int iRect) { s_bar.SetPlaybackHandle((uint)iRect); };
            s_area.OnPlaybackEof += delegate (CqwVideoArea area, int iRect) { s_bar.OnEndOfFile((uint)iRect); Status("end of file in rectangle " + iRect); };
            s_area.OnRequestCompleted += OnRequestCompleted;

            s_tree.OnSiteTreeInitialized += OnTreeInitialized;
            s_tree.OnSiteTreeItemSelected += OnItemSelected;
            // Example: with rectangle 3 selected, playback goes to (3 + 1) % 4 = 0.
            s_tree.OnItemDoubleClick += delegate (CqwSiteTree tree, CxTreeItem* pItem) { ShowPlayback(pItem, (s_area.SelectedRectangle + 1) % 4); };
            s_tree.Initialize(pRecorder, false, "Sites");
        }

        static void OnTreeInitialized(CqwSiteTree tree, MQS_RESULT eResult)
        {
            Status("site tree: " + eResult);
            if (!s_selfTest)
                return;
            // In self-test the first camera found is selected; if the tree has none, nothing more
            // happens and the timeout ends the run.
            CxTreeItem* pCamera = FindCamera(tree.GetTreeRootItem());
            if (pCamera != null)
                tree.Select(pCamera);
        }

        /// <summary>
        /// Depth-first pre-order search that returns the first device item with device type 1, the
        /// same test OnItemSelected applies. A node is checked before its children, and children in
        /// index order; the result is null for a null root or when nothing matches.
        /// </summary>
        static CxTreeItem* FindCamera(CxTreeItem* pItem)
        {
            if (pItem == null)
                return null;
            if (pItem->m_eType == CxTreeItem.ItemType.eDEVICE && pItem->m_deviceAddress.eDeviceType == 1)
                return pItem;
            for (int i = 0; i < pItem->m_numChildren; i++)
            {
                CxTreeItem* pFound = FindCamera(pItem->m_pChildren[i]);
                if (pFound != null)
                    return pFound;
            }
            return null;
        }

        static void OnItemSelected(CqwSiteTree tree, TreeItemSelectedParams* pParams)
        {
            CxTreeItem* pItem = pParams->pItem;
            // Failed selections and any item that isn't a type-1 device start no video.
            if (pParams->eResult != e_CQ_RESULT.eCQ_SUCCEED || pItem->m_eType != CxTreeItem.ItemType.eDEVICE || pItem->m_deviceAddress.eDeviceType != 1)
                return;
            CqwActivateLiveVideoRequest live = new CqwActivateLiveVideoRequest();
            live.RectIndex = s_area.SelectedRectangle;
            live.SetDeviceAddress(&pItem->m_deviceAddress);
            live.SetDeviceName(pItem->m_name);
            live.SiteType = pItem->m_deviceAddress.site.eSiteType;
            s_area.AddRequest(live);
            // The self-test puts live video in the selected rectangle and playback in rectangle 1,
            // while the final check reads windows 0 and 1, so it needs rectangle 0 to be the
            // selected one.
            if (s_selfTest)
                ShowPlayback(pItem, 1);
        }

        static void ShowPlayback(CxTreeItem* pItem, int iRect)
        {
            CqwActivatePlaybackVideoRequest playback = new CqwActivatePlaybackVideoRequest();
            playback.RectIndex = iRect;
            playback.SetDeviceAddress(&pItem->m_deviceAddress);
            playback.SetDeviceName(pItem->m_name);
            s_QS_Time time;
            // Subtracts a fixed tick offset from the DateTime ticks and splits the 64-bit result
            // into 32-bit halves; for example, nTime 0x100000005 gives u_lo 5 and u_hi 1.
            long nTime = s_playbackTime.Ticks - 504911232000000000L;
            time.u_lo = (uint)nTime;
            time.u_hi = (uint)(nTime >> 32);
            playback.SetInitTime(&time);
            s_area.AddRequest(playback);
        }

        static void OnRequestCompleted(CqwVideoArea area, CqwVideoAreaRequest request, int iRect, e_CQ_RESULT eResult)
        {
            Status(request.Type + " in rectangle " + iRect + ": " + eResult);
            if (!s_selfTest)
                return;
            // The self-test works in two steps: a successful playback activation selects its
            // rectangle and starts play, and the completion of that StartPlay request, whatever
            // its result, schedules the check.
            if (request.Type == CqwVideoAreaRequest.RequestType.ActivatePlayback && eResult == e_CQ_RESULT.eCQ_SUCCEED)
            {
                area.SelectedRectangle = iRect;
                s_bar.StartPlayImmediately();
            }
            else if (request.Type == CqwVideoAreaRequest.RequestType.StartPlay)
            {
                // A 1.5 s delay before counting; the timer stops itself first, so Tick runs once.
                // Exit code 0 needs at least one frame shown in window 0 and window 1 playing.
                Timer done = new Timer();
                done.Interval = 1500;
                done.Tick += delegate
                {
                    done.Stop();
                    CqwLiveVideo live = area.GetVideoWindow(0) as CqwLiveVideo;
                    CqwPlaybackVideo playback = area.GetVideoWindow(1) as CqwPlaybackVideo;
                    int nFrames = (live != null) ? live.FramesShown : 0;
                    bool bPlaying = playback != null && playback.IsPlaying();
                    Status("live frames shown: " + nFrames + ", playback playing: " + bPlaying + ", speed: " + s_bar.CurrentPlaybackSpeedValues);
                    s_exitCode = (nFrames > 0 && bPlaying) ? 0 : 1;
                    s_form.Close();
                };
                done.Start();
            }
        }
    }
}
