/*
 * Exercises the site tree and the recorder control, each hosted in a test form. The tree tests
 * initialize a CqwSiteTree against a recorder and wait for its initialized event. They then read
 * node texts from its inner TreeView and select native tree items found by name, recording each
 * selection event's item pointer and result. A recorder that has not logged in is refused and
 * leaves the tree empty. The recorder test checks that a second Initialize is refused and that a
 * ping delivered on a worker thread reaches its handler on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using Xunit;

namespace ApiWinFormsBase.Tests
{
    public unsafe class SiteTreeAndRecorderTests
    {
        /// <summary>
        /// Depth-first, pre-order walk: appends each node's text, then its children's texts, into
        /// the same list and returns that list.
        /// </summary>
        private static List<string> NodeTexts(TreeNodeCollection nodes, List<string> texts)
        {
            foreach (TreeNode node in nodes)
            {
                texts.Add(node.Text);
                NodeTexts(node.Nodes, texts);
            }
            return texts;
        }

        /// <summary>
        /// Depth-first search of the native item tree by exact, ordinal name match. It returns the
        /// first hit in pre-order, checking the item itself before its children, or null when
        /// nothing in the subtree has that name.
        /// </summary>
        private static CxTreeItem* Find(CxTreeItem* pItem, string name)
        {
            if (new string(pItem->m_name) == name)
                return pItem;
            for (int i = 0; i < pItem->m_numChildren; i++)
            {
                CxTreeItem* pFound = Find(pItem->m_pChildren[i], name);
                if (pFound != null)
                    return pFound;
            }
            return null;
        }

        [Fact]
        public void SiteTree_lists_the_system_and_selecting_an_item_raises_its_event()
        {
            using (Form form = Host.NewForm())
            {
                CqwSiteTree tree = new CqwSiteTree();
                form.Controls.Add(tree);
                MQS_RESULT? eInit = null;
                tree.OnSiteTreeInitialized += (t, r) => eInit = r;
                var selected = new List<KeyValuePair<IntPtr, e_CQ_RESULT>>();
                // The handler copies the item pointer and the result out of the event arguments at
                // the moment the event fires.
                tree.OnSiteTreeItemSelected += (t, p) => selected.Add(new KeyValuePair<IntPtr, e_CQ_RESULT>((IntPtr)p->pItem, p->eResult));

                Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, tree.Initialize(Host.Recorder, false, "Sites"));
                Assert.True(Host.Pump(() => eInit != null));
                // The initialized result is an MQS_RESULT, so it is compared by its numeric value,
                // and the test expects 0.
                Assert.Equal(0, (int)eInit.Value);

                // The test relies on the tree's first child control being its TreeView.
                List<string> texts = NodeTexts(((TreeView)tree.Controls[0]).Nodes, new List<string>());
                foreach (string name in new[] { "Site North", "North gate", "North lobby microphone", "NorthDB", "North floor plan", "Site South", "South entrance", "SouthDB", "South yard" })
                    Assert.Contains(name, texts);

                CxTreeItem* pGate = Find(tree.GetTreeRootItem(), "North gate");
                tree.Select(pGate);
                Assert.True(Host.Pump(() => selected.Count == 1));
                Assert.Equal((IntPtr)pGate, selected[0].Key);
                Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, selected[0].Value);
                Assert.Equal((IntPtr)pGate, (IntPtr)tree.GetSelectedItem());

                // A device that the system no longer has is refused and stays unselected.
                CxTreeItem* pParking = Find(tree.GetTreeRootItem(), "North parking");
                // The ID is changed in place on the tree item, so the selection below carries a
                // device address that the recorder is expected not to know.
                pParking->m_deviceAddress.nDeviceID = 99;
                tree.Select(pParking);
                Assert.True(Host.Pump(() => selected.Count == 2));
                Assert.Equal(e_CQ_RESULT.eCQ_NOT_FOUND, selected[1].Value);
                // The refused selection leaves the earlier gate selection in place.
                Assert.Equal((IntPtr)pGate, (IntPtr)tree.GetSelectedItem());
            }
        }

        [Fact]
        public void SiteTree_without_a_logged_in_user_is_refused()
        {
            // This recorder is created here and never logged in, so initialization is expected to
            // fail as not authorized.
            CqRecorder* pRecorder = QsApi.CqRecorder_Create();
            using (Form form = Host.NewForm())
            {
                CqwSiteTree tree = new CqwSiteTree();
                form.Controls.Add(tree);
                MQS_RESULT? eInit = null;
                tree.OnSiteTreeInitialized += (t, r) => eInit = r;
                tree.Initialize(pRecorder, false, "Sites");
                Assert.True(Host.Pump(() => eInit != null));
                // The two result types are different enums, so both sides are cast to int and
                // compared by value.
                Assert.Equal((int)e_CQ_RESULT.eCQ_NOTAUTHORIZED, (int)eInit.Value);
                Assert.Empty(((TreeView)tree.Controls[0]).Nodes);
            }
        }

        [Fact]
        public void Recorder_reposts_its_messages_as_events_on_the_UI_thread()
        {
            using (Form form = Host.NewForm())
            {
                CqwRecorder recorder = new CqwRecorder();
                form.Controls.Add(recorder);
                e_QS_RESULT? eInit = null;
                recorder.OnRecorderInitialized += r => eInit = r;
                Assert.True(recorder.Initialize("RecorderTest"));
                // A second Initialize on a recorder that is already initialized returns false.
                Assert.False(recorder.Initialize("RecorderTest"));
                Assert.True(Host.Pump(() => eInit != null));
                Assert.Equal(e_QS_RESULT.QS_SUCCESS, eInit.Value);

                int uiThread = Thread.CurrentThread.ManagedThreadId;
                int pingThread = 0;
                recorder.OnRecorderPing += p => pingThread = Thread.CurrentThread.ManagedThreadId;
                // Calls the recorder's OnMsgPing through its IRecorder interface from a separate
                // thread. Join makes sure the call has returned before the test starts pumping.
                Thread sdk = new Thread(() =>
                {
                    s_QS_MoreInfoPing ping = new s_QS_MoreInfoPing();
                    ((CqxRecorder.IRecorder)recorder).OnMsgPing(&ping);
                });
                sdk.Start();
                sdk.Join();
                Assert.True(Host.Pump(() => pingThread != 0));
                // Equal IDs show that the handler ran on the UI thread rather than on the thread
                // that made the call.
                Assert.Equal(uiThread, pingThread);

                e_QS_RESULT? eTerm = null;
                recorder.OnRecorderTerminated += r => eTerm = r;
                Assert.True(recorder.Terminate());
                Assert.True(Host.Pump(() => eTerm != null));
                Assert.Equal(e_QS_RESULT.QS_SUCCESS, eTerm.Value);
            }
        }
    }
}
