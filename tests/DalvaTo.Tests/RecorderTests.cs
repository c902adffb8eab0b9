/*
 * Tests the recorder connection: initializing, logging in and out, terminating, and querying the
 * Nucleus for sites and device data. It does this through the callback-based CvnRecorder, the
 * synchronous CvnSyncRecorder2, and the task-based CvnRecorderRequester used together with
 * CvnNetRequester. Initialize has to come before Login, and a login after Terminate reports
 * NotReady. The last test reuses the camera and site values defined in PlaybackTests.
 */
using System.Net;
using DalvaTo;
using Xunit;

namespace DalvaTo.Tests
{
    public class RecorderTests
    {
        [Fact]
        public void InitializeLoginAndTerminate()
        {
            using (var recorder = new CvnRecorder(false))
            {
                // Initialize must succeed before any login is tried.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => recorder.RequestInitialize(r => cb(r))));
                MqsAuthorizationInfo info = null;
                // The login callback carries the authorization info along with the result; it is
                // kept for the checks below.
                MqsResult login = Session.Wait<MqsResult>(cb => recorder.RequestLogin("operator", "op1234", (r, i) => { info = i; cb(r); }));
                Assert.Equal(MqsResult.OK, login);
                // This user's info has priority 5 and exactly two actions, login then logout, in
                // that order.
                Assert.Equal(5u, info.userPriority);
                Assert.Equal(new[] { MqsActionType.AID_OPERATION_LOGIN, MqsActionType.AID_OPERATION_LOGOUT }, System.Array.ConvertAll(info.actions, a => a.eActionType));
                Assert.Equal("Nucleus", recorder.GetNucleusInfo().nucleusName);
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => recorder.RequestTerminate(r => cb(r))));
                // A terminated recorder has no session to log in to.
                Assert.Equal(MqsResult.NotReady, Session.Wait<MqsResult>(cb => recorder.RequestLogin("operator", "op1234", (r, i) => cb(r))));
            }
        }

        [Fact]
        public void WrongPasswordAndUnknownUserAreRefused()
        {
            using (var recorder = new CvnRecorder(false))
            {
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => recorder.RequestInitialize(r => cb(r))));
                // Starts true, so the assertion proves that the callback received null info on a
                // wrong password.
                bool gotInfo = true;
                Assert.Equal(MqsResult.InvalidPassword, Session.Wait<MqsResult>(cb => recorder.RequestLogin("admin", "wrong", (r, i) => { gotInfo = i != null; cb(r); })));
                Assert.False(gotInfo);
                // An unknown user is reported as InvalidUser, unlike a known user with a wrong
                // password.
                Assert.Equal(MqsResult.InvalidUser, Session.Wait<MqsResult>(cb => recorder.RequestLogin("nobody", "admin", (r, i) => cb(r))));
                // Without a login the Nucleus does not list its sites.
                Assert.Equal(MqsResult.NotAuthorized, Session.Wait<MqsResult>(cb => recorder.RequestGetListOfSites(MqsDeviceTypeFlag.AllTypes, (r, s) => cb(r))));
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => recorder.RequestTerminate(r => cb(r))));
            }
        }

        [Fact]
        public void InitializeWithAnotherNucleusFails()
        {
            using (var recorder = new CvnRecorder(false))
            {
                // The second address differs from the first, which the test expects to make
                // Initialize fail with Error.
                Assert.Equal(MqsResult.Error, Session.Wait<MqsResult>(cb => recorder.RequestInitialize(null, IPAddress.Loopback, IPAddress.Parse("127.0.0.2"), r => cb(r))));
            }
        }

        [Fact]
        public void SyncRecorderListsSites()
        {
            using (var recorder = new CvnSyncRecorder2())
            {
                Assert.Equal(MqsResult.OK, recorder.Initialize(null, IPAddress.Loopback, IPAddress.Loopback));
                Assert.Equal(MqsResult.OK, recorder.Login("admin", "admin").Result);
                // Filtering by the Microphone type returns only sites that have that device type.
                DataReply<MqsSite[]> sites = recorder.GetListOfSites(MqsDeviceTypeFlag.Microphone);
                Assert.Equal(MqsResult.OK, sites.Result);
                // Only the north site has a microphone.
                Assert.Single(sites.Data);
                Assert.Equal("Site North", sites.Data[0].info.siteName);
                Assert.Equal(100, sites.Data[0].info.siteID.part1);
                // Each site also carries the user name and port for reaching it.
                Assert.Equal("playback", sites.Data[0].accessUser);
                Assert.Equal(5050u, sites.Data[0].accessPortNumber);
                // Logout comes before Terminate, reversing the order of Initialize and Login.
                Assert.Equal(MqsResult.OK, recorder.Logout());
                Assert.Equal(MqsResult.OK, recorder.Terminate());
            }
        }

        [Fact]
        public void TaskFacadesInitializeAndLogIn()
        {
            using (var recorder = new CvnRecorderRequester())
            using (var net = new CvnNetRequester(recorder))
            {
                Assert.Equal(MqsResult.OK, Session.Wait(recorder.Initialize("test", null, null, null)));
                Assert.True(recorder.IsInitialized());
                // Login goes through the net requester, which shares the already initialized
                // recorder requester.
                Assert.Equal(MqsResult.OK, Session.Wait(net.Login("guest", "")).Result);
                DataReply<CurrentUserDetails> user = Session.Wait(net.GetCurrentUserDetails());
                Assert.Equal("guest", user.Data.UserName);
                // Two sites have cameras, against only one with a microphone in the test above.
                Assert.Equal(2, Session.Wait(net.GetListOfSites(MqsDeviceTypeFlag.Camera)).Data.Length);
                Assert.Equal(MqsResult.OK, Session.Wait(recorder.Terminate()));
            }
        }
    
        [Fact]
        public void NucleusFindsRecordingSiteAndDeviceData()
        {
            using (var session = Session.LoggedIn())
            using (var net = new CvnNetRequester(session.Recorder))
            {
                MqsDeviceAddress parking = PlaybackTests.Camera(2);
                // For camera 2 at a time inside the recording, the Nucleus names the north site as
                // the one that recorded it.
                DataReply<MqsSiteAddress> site = Session.Wait(net.GetRecordingSite(parking, new System.DateTime(2026, 1, 10, 9, 30, 0), 60));
                Assert.Equal(MqsResult.OK, site.Result);
                Assert.Equal(PlaybackTests.North, site.Data.siteID);
                // Nothing of the parking camera was recorded at 11:00.
                Assert.Equal(MqsResult.NotFound, Session.Wait(net.GetRecordingSite(parking, new System.DateTime(2026, 1, 10, 11, 0, 0), 60)).Result);
                // The device's additional data comes back as one raw string.
                Assert.Equal("gate=north;lens=wide", Session.Wait(net.GetDeviceAdditionalData(PlaybackTests.Camera(1))).Data.AdditionalData);
            }
        }
    }
}
