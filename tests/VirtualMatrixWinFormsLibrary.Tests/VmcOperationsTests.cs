using System.Threading;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    public class VmcOperationsTests
    {
        [Fact]
        public void RequestTerminateEndsTheVmcEngineAndReportsIt()
        {
            Assert.NotNull(CqsVmcManager.Instance());
            MQS_RESULT eReported = MQS_RESULT.MQS_ERROR;
            using (ManualResetEvent done = new ManualResetEvent(false))
            using (VmcOperations ops = new VmcOperations())
            {
                ops.TerminateCompleted += (eResult, ptr) => { eReported = eResult; done.Set(); };
                Assert.Equal(MQS_RESULT.MQS_OK, ops.RequestTerminate());
                Assert.True(done.WaitOne(5000));
            }
            Assert.Equal(MQS_RESULT.MQS_OK, eReported);
            Assert.Null(CqsVmcManager.Instance());
        }
    }
}
