using System;
using System.Threading.Tasks;
using DalvaTo;

// One test at a time: Mono 6.8 on arm64 can crash when several test classes load the same types at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DalvaTo.Tests
{
    /// <summary>
    /// A recorder that is initialized and logged in as the given user (the stand-in's data file),
    /// with helpers that wait for a callback's reply.
    /// </summary>
    internal sealed class Session : IDisposable
    {
        public const int WaitMs = 5000;
        public readonly CvnRecorder Recorder = new CvnRecorder(false);

        public static Session LoggedIn(string user = "admin", string password = "admin")
        {
            var s = new Session();
            Assert(MqsResult.OK, Wait<MqsResult>(cb => s.Recorder.RequestInitialize(r => cb(r))));
            Assert(MqsResult.OK, Wait<MqsResult>(cb => s.Recorder.RequestLogin(user, password, (r, info) => cb(r))));
            return s;
        }

        private static void Assert(MqsResult expected, MqsResult actual)
        {
            Xunit.Assert.Equal(expected, actual);
        }

        /// <summary>Sends a request and waits for the value that its callback hands on.</summary>
        public static T Wait<T>(Func<Action<T>, bool> request)
        {
            var tcs = new TaskCompletionSource<T>();
            Xunit.Assert.True(request(v => tcs.TrySetResult(v)), "the request was refused");
            Xunit.Assert.True(tcs.Task.Wait(WaitMs), "no reply");
            return tcs.Task.Result;
        }

        public static T Wait<T>(Task<T> task)
        {
            Xunit.Assert.True(task.Wait(WaitMs), "no reply");
            return task.Result;
        }

        public void Dispose()
        {
            Wait<MqsResult>(cb => Recorder.RequestTerminate(r => cb(r)));
            Recorder.Dispose();
        }
    }
}
