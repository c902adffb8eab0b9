using System;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    // A test that runs on the VmcSession's UI thread, as the workstation's dialogs run on its one UI thread.
    // Mono's X11 driver has one X connection for the process: a second thread that pumps or shows forms beside the
    // session's message loop takes X events away from the other (a scroll then waits for its expose for ever).
    [XunitTestCaseDiscoverer("VirtualMatrixWinFormsLibrary.Tests.UiFactDiscoverer", "VirtualMatrixWinFormsLibrary.Tests")]
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class UiFactAttribute : FactAttribute
    {
    }

    public sealed class UiFactDiscoverer : FactDiscoverer
    {
        public UiFactDiscoverer(IMessageSink diagnosticMessageSink) : base(diagnosticMessageSink)
        {
        }

        protected override IXunitTestCase CreateTestCase(ITestFrameworkDiscoveryOptions discoveryOptions, ITestMethod testMethod, IAttributeInfo factAttribute)
        {
            return new UiTestCase(DiagnosticMessageSink, discoveryOptions.MethodDisplayOrDefault(), discoveryOptions.MethodDisplayOptionsOrDefault(), testMethod);
        }
    }

    public sealed class UiTestCase : XunitTestCase
    {
        [Obsolete("Called by the de-serializer")]
        public UiTestCase()
        {
        }

        public UiTestCase(IMessageSink diagnosticMessageSink, TestMethodDisplay methodDisplay, TestMethodDisplayOptions methodDisplayOptions, ITestMethod testMethod)
            : base(diagnosticMessageSink, methodDisplay, methodDisplayOptions, testMethod)
        {
        }

        public override Task<RunSummary> RunAsync(IMessageSink diagnosticMessageSink, IMessageBus messageBus, object[] constructorArguments, ExceptionAggregator aggregator, CancellationTokenSource cancellationTokenSource)
        {
            return VmcSession.Instance.OnUi(() => base.RunAsync(diagnosticMessageSink, messageBus, constructorArguments, aggregator, cancellationTokenSource));
        }
    }
}
