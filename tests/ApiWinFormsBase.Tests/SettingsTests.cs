/*
 * Drives a settings form through its whole cycle against Host.Recorder and pins down the order in
 * which its hooks run. SiteNameSettings answers each request by logging it and replying later,
 * either from a pool thread or through BeginInvoke on the form's thread. Every step after
 * ActivateEx therefore completes asynchronously, and the test pumps messages until the log shows
 * that step. The expected log fixes the sequence: activation, list, record read, a Modify set
 * request from Save after Change, the modified hook, then deactivation.
 */
using System;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using WinFormEx;
using Xunit;

namespace ApiWinFormsBase.Tests
{
    public unsafe class SettingsTests
    {
        /// <summary>
        /// Each override appends its step to Log, so the final assertion checks the order in which
        /// the base class calls them.
        /// </summary>
        class SiteNameSettings : CqwSettings
        {
            public string Name = "", Log = "";
            public SiteNameSettings() : base(Host.Recorder, false, false, new VelverioAttributes(), "Site name") { }
            protected override e_CQ_RESULT RequestGetList()
            {
                // OnGetList is called straight from the pool thread, without being marshalled to
                // the form's thread.
                System.Threading.ThreadPool.QueueUserWorkItem(_ => { Log += "list;"; OnGetList(e_CQ_RESULT.eCQ_SUCCEED); });
                return e_CQ_RESULT.eCQ_SUCCEED;
            }
            protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
            {
                // The reply goes back through BeginInvoke, and "got;" is written only after
                // ReplyGetRecord returns, so a wait on "got;" ends after the reply has been fully
                // handled.
                System.Threading.ThreadPool.QueueUserWorkItem(_ => BeginInvoke(new MethodInvoker(() => { Name = "Site North"; ReplyGetRecord(e_CQ_RESULT.eCQ_SUCCEED); Log += "got;"; })));
                return e_CQ_RESULT.eCQ_SUCCEED;
            }
            protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
            {
                Log += "set " + eSetRequest + ";";
                BeginInvoke(new MethodInvoker(() => ReplySetRecord(e_CQ_RESULT.eCQ_SUCCEED)));
                return e_CQ_RESULT.eCQ_SUCCEED;
            }
            protected override void OnActivateEx(e_CQ_RESULT r) { Log += "activated " + r + ";"; }
            protected override void OnDeactivateEx(e_CQ_RESULT r) { Log += "deactivated " + r + ";"; }
            protected override void OnModifyCurrentRecord() { Log += "modified;"; }
            /// <summary>
            /// After Change, the expected log shows Save asking RequestSetRecord for
            /// eQS_SetRequest_Modify.
            /// </summary>
            public void Change(string name) { Name = name; DataHasBeenModified(false); }
            public e_CQ_RESULT Save() { return SaveRecord(); }
        }

        [Fact]
        public void Settings_get_the_list_then_the_record_and_set_it()
        {
            var s = new SiteNameSettings();
            s.Show();
            var id = new MQS_SiteIDBuffer();
            id.pManagedBuffer = new byte[8];
            id.pManagedBuffer[0] = 100; id.pManagedBuffer[4] = 1;
            s.SetSiteRegularParameters((MQS_SiteType)1014, (MQS_SiteSubType)1, id, new MQS_IpAddressBuffer(), "Site North");
            Assert.EndsWith("Site North", s.Text);
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, s.ActivateEx());
            Assert.True(Host.Pump(() => s.Log.Contains("got;")));
            s.Change("Gate");
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, s.Save());
            Assert.True(Host.Pump(() => s.Log.Contains("modified;")));
            s.DeactivateEx();
            Assert.True(Host.Pump(() => s.Log.Contains("deactivated")));
            Assert.Equal("activated eCQ_SUCCEED;list;got;set eQS_SetRequest_Modify;modified;deactivated eCQ_SUCCEED;", s.Log);
        }
    }
}
