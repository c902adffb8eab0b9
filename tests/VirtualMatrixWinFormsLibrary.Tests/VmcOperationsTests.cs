/*
 * Checks that VmcOperations.RequestTerminate ends the VMC engine and reports the result through
 * TerminateCompleted. TerminateInThisDomain runs in a separate application domain whose
 * configuration file sets its own settings port. It passes its outcome back through the domain
 * data slots "reported" and "destroyed", and the domain is unloaded whatever happens.
 */
using System;
using System.Threading;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    public class VmcOperationsTests
    {
        // Ending the engine is for good in a process, so it runs in its own application domain.
        [Fact]
        public void RequestTerminateEndsTheVmcEngineAndReportsIt()
        {
            // Its engine serves its settings on a port of its own, beside this domain's engine.
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "VmcTerminate.config");
            System.IO.File.WriteAllText(setup.ConfigurationFile, "<configuration><appSettings><add key=\"VmcRemoteSettingsPort\" value=\"19242\" /></appSettings></configuration>");
            AppDomain domain = AppDomain.CreateDomain("VmcTerminate", null, setup);
            try
            {
                domain.DoCallBack(TerminateInThisDomain);
                Assert.Equal(MQS_RESULT.MQS_OK, (MQS_RESULT)domain.GetData("reported"));
                Assert.True((bool)domain.GetData("destroyed"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void TerminateInThisDomain()
        {
            // Instance() is called before terminating so the engine exists in this domain.
            // "destroyed" is only true when it existed before the request and is gone after it.
            bool bStarted = CqsVmcManager.Instance() != null;
            MQS_RESULT eReported = MQS_RESULT.MQS_ERROR;
            using (ManualResetEvent done = new ManualResetEvent(false))
            using (VmcOperations ops = new VmcOperations())
            {
                ops.TerminateCompleted += (eResult, ptr) => { eReported = eResult; done.Set(); };
                // If the request is refused or the completion event does not come within 5 s,
                // MQS_TIMEOUT is stored, and the OK assertion in the caller then fails.
                if (ops.RequestTerminate() == MQS_RESULT.MQS_OK && done.WaitOne(5000))
                    AppDomain.CurrentDomain.SetData("reported", eReported);
                else
                    AppDomain.CurrentDomain.SetData("reported", MQS_RESULT.MQS_TIMEOUT);
            }
            AppDomain.CurrentDomain.SetData("destroyed", bStarted && CqsVmcManager.Instance() == null);
        }
    }
}
