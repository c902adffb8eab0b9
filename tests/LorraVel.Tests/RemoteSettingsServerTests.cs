/*
 * Checks the monitors-layout lock of the remote settings manager from the client side. The
 * constructor starts the VMC manager, registers a uniquely named TCP client channel and gets a
 * proxy for the manager's URL; Dispose unregisters that channel. Each test takes the lock with
 * GetMonitorsLayoutSettingsForUpdate, which fills in a key, then writes or cancels with that key.
 * Both tests release the lock before they end, because each one's first lock call expects MQS_OK.
 */
using System;
using System.Configuration;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using Xunit;

namespace LorraVel.Tests
{
    // The VMC manager starts the remote settings server; a client reaches it the way the layout settings
    // control does, over a TCP client channel, here on 127.0.0.1 at the port of the setting.
    public class RemoteSettingsServerTests : IDisposable
    {
        private readonly TcpClientChannel m_Channel;
        private readonly CqsRemoteDBSettingsManager m_Remote;

        public RemoteSettingsServerTests()
        {
            // Called only for its side effect, and it must run before the proxy is used; the
            // returned instance is dropped.
            CqsVmcManager.Instance();
            // The Guid suffix gives each test instance's channel its own name, because a second
            // channel under a name that is already registered would be refused.
            m_Channel = new TcpClientChannel("LorraVelTestsClient" + Guid.NewGuid(), null);
            ChannelServices.RegisterChannel(m_Channel, false);
            // The port comes from the VmcRemoteSettingsPort app setting, so server and client must
            // read the same configuration.
            string strUrl = "tcp://127.0.0.1:" + ConfigurationManager.AppSettings["VmcRemoteSettingsPort"] + "/CqsRemoteDBSettingsManager";
            // GetObject only builds a proxy; nothing reaches the server until the first call.
            m_Remote = (CqsRemoteDBSettingsManager)Activator.GetObject(typeof(CqsRemoteDBSettingsManager), strUrl);
        }

        public void Dispose()
        {
            // Frees the channel name so that channels do not pile up across test instances.
            ChannelServices.UnregisterChannel(m_Channel);
        }

        [Fact]
        public void RemoteClientLocksAndWritesTheMonitorsLayout()
        {
            CwsMonitorSettings[] aSettings = null;
            int nKey = 0;
            // The key goes in as 0 and the server fills it in; a granted lock is expected to give
            // a nonzero key.
            Assert.Equal(MQS_RESULT.MQS_OK, m_Remote.GetMonitorsLayoutSettingsForUpdate(ref aSettings, ref nKey));
            Assert.NotEqual(0, nKey);

            CwsMonitorSettings[] aNewSettings = { new CwsMonitorSettings(), new CwsMonitorSettings() };
            Assert.Equal(MQS_RESULT.MQS_OK, m_Remote.SetMonitorsLayoutSettings(aNewSettings, nKey));

            // The set released the lock, and the layout read back is the one written.
            int nNextKey = 0;
            Assert.Equal(MQS_RESULT.MQS_OK, m_Remote.GetMonitorsLayoutSettingsForUpdate(ref aSettings, ref nNextKey));
            Assert.Equal(2, aSettings.Length);
            // A new lock gets a new key, so a key from an earlier lock does not match again.
            Assert.NotEqual(nKey, nNextKey);
            // Releases the lock so that the next test can take it.
            Assert.Equal(MQS_RESULT.MQS_OK, m_Remote.CancelMonitorsLayoutLock(nNextKey));
        }

        [Fact]
        public void OnlyTheLockingUserWritesOrCancels()
        {
            CwsMonitorSettings[] aSettings = null;
            int nKey = 0;
            Assert.Equal(MQS_RESULT.MQS_OK, m_Remote.GetMonitorsLayoutSettingsForUpdate(ref aSettings, ref nKey));

            int nOtherKey = 0;
            // While nKey holds the lock, a second request is refused, and nOtherKey is left
            // unchecked.
            Assert.Equal(MQS_RESULT.MQS_CANNOTLOCK, m_Remote.GetMonitorsLayoutSettingsForUpdate(ref aSettings, ref nOtherKey));
            // nKey + 1 differs from the holder's key, so the write is refused even though the lock
            // is taken.
            Assert.Equal(MQS_RESULT.MQS_CANNOTLOCK, m_Remote.SetMonitorsLayoutSettings(new CwsMonitorSettings[0], nKey + 1));
            // Key 0 is never handed out for a granted lock, so cancelling with it fails.
            Assert.Equal(MQS_RESULT.MQS_CANNOTLOCK, m_Remote.CancelMonitorsLayoutLock(0));

            Assert.Equal(MQS_RESULT.MQS_OK, m_Remote.CancelMonitorsLayoutLock(nKey));
            // Once cancelled, the key no longer holds the lock, so a second cancel with it fails.
            Assert.Equal(MQS_RESULT.MQS_CANNOTLOCK, m_Remote.CancelMonitorsLayoutLock(nKey));
        }
    }
}
