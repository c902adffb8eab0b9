/*
 * A Windows Forms window drives the recorder through chains of asynchronous requests, each reply
 * starting the next step: the constructor asks to initialize, that reply enables login, and a
 * successful login builds the device tree and asks for the sites. Listing transmitters fills
 * m_txDevices either from the tree (live) or from each database of a site reached through a fresh
 * site requester. Activate matches each selected device to a listed database transmitter and adds
 * it to the current single or group playable, and play, stop and deactivate then act on that same
 * playable. Closing the form disposes the objects it created, then asks the recorder to terminate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DalvaTo;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DalvaToDemo.Tests")]

namespace DalvaToDemo
{
    /// <summary>
    /// The SDK demo window: log in, browse the sites and the device tree, select cameras, list
    /// their transmitters live or through a database, and play the database's recordings of the
    /// selected cameras, one alone or all of them as a synced group, into the video panel.
    /// </summary>
    public partial class PrivenexDemoForm : Form
    {
        /// <summary>
        /// Created once in the constructor and handed to the site requester, each database and each
        /// playable; terminate is requested only when the form closes.
        /// </summary>
        private CvnRecorder m_recorder;
        private CvnTreeController m_treeController;
        /// <summary>
        /// Wraps lstSelected; its DevInfos are the devices that btnActivate_Click tries to play.
        /// </summary>
        private SelectContainer m_selected;
        /// <summary>
        /// Kept index-aligned with the cmbSites items, so the combo's SelectedIndex picks the site
        /// in btnListTx_Click.
        /// </summary>
        private List<MqsSite> m_sites = new List<MqsSite>();
        /// <summary>
        /// Kept in step with lstTx: AddTxDevice appends to both, and btnListTx_Click clears both.
        /// </summary>
        private List<ITxDevice> m_txDevices = new List<ITxDevice>();
        private CvnSiteRequester m_siteRequester;
        /// <summary>
        /// The databases made by the latest database listing; disposed and cleared before the next
        /// listing and on close.
        /// </summary>
        private List<CvnDatabase> m_databases = new List<CvnDatabase>();
        /// <summary>
        /// Null until the first Activate; replaced only when the Group check box no longer matches
        /// its kind and it holds no playbacks.
        /// </summary>
        private IPlayable m_playable;

        public PrivenexDemoForm()
        {
            InitializeComponent();
            m_selected = new SelectContainer(lstSelected);
            m_recorder = new CvnRecorder(true);
            // Initialization answers asynchronously; the login button, disabled in the designer,
            // stays off until OnInitializeReply runs.
            Util.MyAssert(m_recorder.RequestInitialize(MyUtil.GetValnebexMainDirectory(), null, null, OnInitializeReply), "Failed to request initializing the recorder");
        }

        internal void ShowStatus(string text)
        {
            lblStatus.Text = text;
        }

        private void OnInitializeReply(MqsResult result)
        {
            Util.MyAssert(result == MqsResult.OK, "Failed to initialize the recorder: " + result);
            ShowStatus("Initialize: " + result);
            btnLogin.Enabled = true;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (!m_recorder.RequestLogin(txtUser.Text, txtPassword.Text, OnLoginReply))
                ShowStatus("Login could not be requested");
        }

        private void OnLoginReply(MqsResult result, MqsAuthorizationInfo info)
        {
            if (result != MqsResult.OK)
            {
                ShowStatus("Login failed: " + result);
                return;
            }
            ShowStatus("Logged in as " + txtUser.Text);
            // The tree is built before the site list is requested, and a live listing in
            // btnListTx_Click walks this tree.
            LoadTree();
            m_recorder.RequestGetListOfSites(MqsDeviceTypeFlag.AllTypes, OnGetListOfSitesReply);
        }

        private void LoadTree()
        {
            // Logging in again rebuilds the tree; the old controller is disposed before its
            // replacement is made.
            if (m_treeController != null)
                m_treeController.Dispose();
            m_treeController = new CvnTreeController(true);
            treeDevices.Nodes.Clear();
            treeDevices.Nodes.Add(BuildNode(m_treeController.RootItem));
            treeDevices.ExpandAll();
            MyTreeUtil.TestTreeContents(m_treeController);
        }

        /// <summary>
        /// Recursively mirrors an item and all its descendants as TreeNodes; each node's Tag keeps
        /// its item so btnAdd_Click can get back to the device. Items with null Children become
        /// leaves.
        /// </summary>
        private static TreeNode BuildNode(CvnTreeItem item)
        {
            TreeNode node = new TreeNode(item.Name);
            node.Tag = item;
            if (null != item.Children)
            {
                foreach (CvnTreeItem child in item.Children)
                {
                    node.Nodes.Add(BuildNode(child));
                }
            }
            return node;
        }

        private void OnGetListOfSitesReply(MqsResult result, MqsSite[] sites)
        {
            // On a failed reply the array is ignored and the combo ends up empty, which makes
            // btnListTx_Click ask for a site.
            m_sites = result == MqsResult.OK ? sites.ToList() : new List<MqsSite>();
            cmbSites.Items.Clear();
            foreach (MqsSite s in m_sites)
            {
                cmbSites.Items.Add(s.info.siteName);
            }
            // The first site is preselected when there is one; with none, SelectedIndex stays -1.
            if (0 < cmbSites.Items.Count)
                cmbSites.SelectedIndex = 0;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            TreeNode node = treeDevices.SelectedNode;
            // Only device items can be added; no selection, or a node whose Tag is another item
            // kind, gives null.
            CvnDeviceTreeItem item = node == null ? null : node.Tag as CvnDeviceTreeItem;
            if (item == null)
            {
                ShowStatus("Select a device in the tree");
                return;
            }
            MqsDeviceAddress address = item.DeviceAddress;
            // The site name comes from the parent node's text, and is empty for a device at the
            // top of the tree.
            MqsSiteInfo site = new MqsSiteInfo(address.siteType, address.siteID, node.Parent == null ? "" : node.Parent.Text);
            // A false return is reported as the device already being selected.
            if (!m_selected.AddDevice(new DeviceIdentity(address, item.Name), site))
                ShowStatus(item.Name + " is already selected");
            else
                ShowStatus(item.Name + " added");
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            m_selected.RemoveCurrentDevice();
        }

        private void btnListTx_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the combo is empty, as after a failed site list.
            if (cmbSites.SelectedIndex < 0)
            {
                ShowStatus("Select a site");
                return;
            }
            MqsSite site = m_sites[cmbSites.SelectedIndex];
            m_txDevices.Clear();
            lstTx.Items.Clear();
            // The nucleus IP goes into every device listed below, live or database.
            IPAddress ip = m_recorder.GetNucleusInfo().nucleusIP;
            if (rbLive.Checked)
            {
                // Live mode needs no request: each device item in the tree whose site ID equals
                // the chosen site's becomes a live transmitter. This relies on m_treeController,
                // which is set only after a successful login.
                foreach (CvnDeviceTreeItem item in MyTreeUtil.GetDescendants(m_treeController.RootItem).OfType<CvnDeviceTreeItem>())
                {
                    if (item.DeviceAddress.siteID.Equals(site.info.siteID))
                        AddTxDevice(new LiveTxDevice(new DeviceIdentity(item.DeviceAddress, item.Name), new SiteIdentity(site.info), ip));
                }
                return;
            }
            ListDatabaseTxDevices(site, ip);
        }

        /// <summary>
        /// Connects to the site, activates each of its databases and lists the devices that each
        /// of the database's transmitters recorded; the site is the assistant that playback is
        /// routed through.
        /// </summary>
        private void ListDatabaseTxDevices(MqsSite site, IPAddress ip)
        {
            // The previous listing's databases and site requester are disposed first, so repeated
            // clicks don't leave them behind.
            foreach (CvnDatabase db in m_databases)
            {
                db.Dispose();
            }
            m_databases.Clear();
            if (m_siteRequester != null)
                m_siteRequester.Dispose();
            m_siteRequester = new CvnSiteRequester(m_recorder);
            // Captured in a local so the callbacks keep using this requester even if a later click
            // replaces m_siteRequester.
            CvnSiteRequester siteRequester = m_siteRequester;
            MqsSiteAddress siteAddress = new MqsSiteAddress(site.info.siteType, site.info.siteID);
            SiteIdentity assistant = new SiteIdentity(site.info);
            // Each reply is passed to the UI thread with BeginInvoke before it touches controls or
            // starts the next request.
            siteRequester.RequestConnect(siteAddress.siteType, siteAddress.siteID, ip, connected => BeginInvoke((Action)(() =>
            {
                if (connected != MqsResult.OK)
                {
                    ShowStatus("Connect to " + site.info.siteName + ": " + connected);
                    return;
                }
                siteRequester.RequestGetListOfDbs(dbs => BeginInvoke((Action)(() =>
                {
                    if (dbs.Result != MqsResult.OK)
                    {
                        ShowStatus("List of databases: " + dbs.Result);
                        return;
                    }
                    // Each database on the site is activated and listed on its own, so devices
                    // reach lstTx in whatever order the replies arrive.
                    foreach (MqsDBInformation dbInfo in dbs.Data)
                    {
                        ListDatabase(new DatabaseDescriptor(siteAddress, dbInfo), assistant, ip);
                    }
                })));
            })));
        }

        private void ListDatabase(DatabaseDescriptor descriptor, SiteIdentity assistant, IPAddress ip)
        {
            // Added to m_databases before activation, so it is disposed on the next listing or on
            // close even when activation fails.
            CvnDatabase db = new CvnDatabase(m_recorder, true);
            m_databases.Add(db);
            db.RequestActivate(descriptor, activated =>
            {
                if (activated != MqsResult.OK)
                {
                    ShowStatus("Activate " + descriptor.DBInfo.name + ": " + activated);
                    return;
                }
                db.RequestGetListOfDbTxs((result, txs) =>
                {
                    if (result != MqsResult.OK)
                        return;
                    // The index i goes in as the request's context; tx is declared inside the loop
                    // body, so each callback captures its own transmitter.
                    for (uint i = 0; i < txs.Length; i++)
                    {
                        SiteIdentity tx = txs[i];
                        db.RequestGetListOfDbDevices(new MqsSiteAddress(tx.siteType, tx.siteID), i, (r, context, devices) =>
                        {
                            // A failed device list drops only that transmitter's devices; the
                            // others still arrive.
                            if (r != MqsResult.OK)
                                return;
                            foreach (DeviceIdentity dev in devices)
                            {
                                AddTxDevice(new DatabaseTxDevice(dev, tx, descriptor.DBInfo, assistant, ip));
                            }
                        });
                    }
                });
            });
        }

        /// <summary>
        /// The list text shows the transmitter's IP for a live device, and the database and
        /// assistant names for a database device.
        /// </summary>
        private void AddTxDevice(ITxDevice tx)
        {
            m_txDevices.Add(tx);
            LiveTxDevice live = tx as LiveTxDevice;
            DatabaseTxDevice db = tx as DatabaseTxDevice;
            if (live != null)
                lstTx.Items.Add(tx.Dev.name + "; " + live.Tx.name + " (live, " + live.TxIP + ")");
            else
                lstTx.Items.Add(tx.Dev.name + "; " + db.Tx.name + " (database " + db.Database.name + " via " + db.Assistant.name + ")");
        }

        /// <summary>
        /// Adds each selected device to a single or group playback, playing the database
        /// transmitter listed for it, each in its own part of the video panel, and activates.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            // A new playable is needed when there is none or when the Group check box no longer
            // matches the current one's kind; the swap is refused while it still has playbacks.
            if (m_playable == null || m_playable.IsMultiPlaybackSupported() != chkGroup.Checked)
            {
                if (m_playable != null && 0 < m_playable.GetPlaybackIds().Count)
                {
                    ShowStatus("Deactivate first");
                    return;
                }
                if (m_playable != null)
                    m_playable.Dispose();
                // The end-of-recording handler is attached only to a newly made playable, so each
                // instance gets it once.
                m_playable = chkGroup.Checked ? (IPlayable)new PlayableGroup(m_recorder) : new PlayableSingle(m_recorder);
                m_playable.PlayEofStoppedEvent += OnPlayEofStopped;
            }
            // Playbacks left inactive by an earlier activation are dropped before new ones are
            // added.
            m_playable.RemoveInactivePlaybacks();
            List<DevInfo> devInfos = m_selected.DevInfos.ToList();
            if (devInfos.Count == 0)
            {
                ShowStatus("Select devices first");
                return;
            }
            pnlVideo.BackgroundImage = null;
            // Group playback splits the panel width evenly by integer division, e.g. 640 pixels
            // for 3 devices gives 213 each; single playback uses the full width.
            int width = m_playable.IsMultiPlaybackSupported() ? pnlVideo.ClientSize.Width / devInfos.Count : pnlVideo.ClientSize.Width;
            for (int i = 0; i < devInfos.Count; i++)
            {
                // Only database transmitters count, and the first listed one whose device address
                // equals the selected device's is used; if any device has none, activation isn't
                // requested at all.
                DatabaseTxDevice tx = m_txDevices.OfType<DatabaseTxDevice>().FirstOrDefault(t => t.Dev.deviceAddress.Equals(devInfos[i].Device.deviceAddress));
                if (tx == null)
                {
                    ShowStatus(devInfos[i].Device.name + " has no database transmitter listed");
                    return;
                }
                Rectangle rect = new Rectangle(i * width, 0, width, pnlVideo.ClientSize.Height);
                // Playback IDs are the 1-based positions in the selection, so the first device
                // gets 1.
                if (!m_playable.AddVideoPlayback((uint)(i + 1), tx.AssistantIP, tx.Assistant.siteType, tx.Assistant.siteID, tx.Database, tx.Dev.deviceAddress, default(DateTime), pnlVideo, rect))
                {
                    // A false return is taken as the single playable refusing another device; the
                    // loop stops, but activation still goes ahead with the devices already added.
                    ShowStatus("Single playback plays one device: " + devInfos[0].Device.name);
                    break;
                }
            }
            if (!m_playable.RequestActivate(OnActivateReply))
                ShowStatus("Activate could not be requested");
        }

        private void OnActivateReply(MqsResult result)
        {
            ShowStatus("Activate: " + result);
            if (result != MqsResult.OK)
                return;
            // Outputs are refreshed and the time limits asked for only after a successful
            // activation.
            m_playable.AskRefreshVideoOutputs();
            m_playable.RequestGetLimits(OnGetLimitsReply);
        }

        /// <summary>
        /// On success both times of the pair are shown, formatted to the second.
        /// </summary>
        private void OnGetLimitsReply(MqsResult result, uint requestID, TimePair limits)
        {
            if (result != MqsResult.OK)
                lblLimits.Text = "Time limits: " + result;
            else
                lblLimits.Text = "Time limits: " + limits.time1.ToString("yyyy-MM-dd HH:mm:ss") + " - " + limits.time2.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private void btnDeactivate_Click(object sender, EventArgs e)
        {
            // No playable and a refused request show the same message.
            if (m_playable == null || !m_playable.RequestDeactivate(OnDeactivateReply))
                ShowStatus("Nothing to deactivate");
        }

        private void OnDeactivateReply(MqsResult result)
        {
            ShowStatus("Deactivate: " + result);
            // Playbacks are cleared from the playable once deactivation is answered, whatever its
            // result.
            m_playable.RemoveInactivePlaybacks();
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            // Step comes from an up-down ranging from -16 to 16, and speed is a percentage from 1
            // to 100000, so both casts fit their types.
            if (m_playable == null || !m_playable.RequestStartPlay((int)numStep.Value, (uint)numSpeed.Value, chkFrameData.Checked, chkEpisodesOnly.Checked, result => ShowPlayResult("Play", result)))
                ShowStatus("Nothing to play");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (m_playable == null || !m_playable.RequestStopPlay(result => ShowPlayResult("Stop", result)))
                ShowStatus("Nothing to stop");
        }

        private void ShowPlayResult(string request, MqsResult result)
        {
            // Play params may be null, and then only the request and its result are shown.
            PlaybackPlayParams playParams = m_playable.GetPlaybackPlayParams();
            ShowStatus(request + ": " + result + (playParams == null ? "" : " (" + playParams.state + ", " + playParams.speedPercent + "%)"));
        }

        private void OnPlayEofStopped()
        {
            ShowStatus("End of recording: play stopped");
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The playable is disposed first, then the databases, the site requester and the tree
            // controller, and only then is terminate requested, with a reply handler that does
            // nothing.
            if (m_playable != null)
                m_playable.Dispose();
            foreach (CvnDatabase db in m_databases)
            {
                db.Dispose();
            }
            if (m_siteRequester != null)
                m_siteRequester.Dispose();
            if (m_treeController != null)
                m_treeController.Dispose();
            m_recorder.RequestTerminate(result => { });
            base.OnFormClosed(e);
        }
    }
}
