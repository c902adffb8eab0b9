/*
 * Sends ONVIF PTZ commands (continuous move, stop, set, go to and remove preset) to a camera, one
 * command per doer. Doers built for the same client pointer share one PtrLocker from a static
 * registry, and each Do* method holds that locker's monitor for the whole WCF exchange. As a
 * result, PTZ commands for one client reach the camera in order, one at a time, while different
 * clients proceed in parallel. After its command each doer disposes itself, releasing its client
 * pointer. The static On*Completed callbacks end the BeginInvoke calls made through Action
 * delegates whose type parameters match the Do* signature.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel;
using System.Web.Services;

using System.Threading;
using System.Runtime.Remoting.Messaging; // for AsyncResult

using OnvifWcfLib.Ptz;
using OnvifWcfLib;


namespace Onvif
{
    class PtzAsyncDoer : IDisposable
    {
        /// <summary>
        /// Registry of lockers keyed by client pointer, guarded by locking the list itself; this
        /// class only adds entries.
        /// </summary>
        static List<PtrLocker> ptzLockers_ = new List<PtrLocker>();
        /// <summary>
        /// Monitor target shared with every other doer of the same client.
        /// </summary>
        PtrLocker locker_;

        /// <summary>
        /// The doer owns pSpClient, its copy of the shared pointer to the client, and deletes it when its
        /// command is done. The doers of one client share its locker, so their commands reach the camera one
        /// at a time.
        /// </summary>
        public unsafe PtzAsyncDoer(IfpClientProcess* pSpClient)
        {
            pSpClient_ = pSpClient;
            // The key is the pointer returned by Module1.bls, so doers built from different
            // pSpClient values that lead to the same client share a locker.
            IntPtr client = (IntPtr)Module1.bls(pSpClient);
            lock (ptzLockers_)
            {
                // Find and add run under one lock, so two doers created together for a new client
                // still end up with one locker.
                locker_ = ptzLockers_.Find(l => l.Client == client);
                if (locker_ == null)
                {
                    locker_ = new PtrLocker(client);
                    ptzLockers_.Add(locker_);
                }
            }
        }

        #region Process State Management
        /// <summary>
        /// Client pointer given to the constructor; it is released through Module1.cpz when the
        /// doer disposes.
        /// </summary>
        unsafe IfpClientProcess* pSpClient_ = null;
        /// <summary>
        /// Both branches end in ReleaseClientProcess, so fRelease does not change what is released.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool fRelease)
        {
            if (fRelease)
            {
                DisposeCore();
            }
            else
            {
                ReleaseClientProcess();
            }
        }

        void DisposeCore()
        {
            ReleaseClientProcess();
        }
        unsafe void ReleaseClientProcess()
        {
            if (pSpClient_ != null)
            {
                IfpClientProcess* p = pSpClient_;
                void* lR;
                if (p != null)
                {
                    lR = Module1.cpz(p, 1u);
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region PTZ Methods
        public unsafe void DoContinuousMove(string uri,
                                            string profileToken,
                                            PTZSpeed ptzVelocity,
                                            WcfCredentials wcfCredentials,
                                            string sTimeout)
        {
            ServiceEntry<PTZClient, PTZ> client = null;

            // Held across creating the client, sending and logging, so a second command for the
            // same client waits here until this one finishes or fails.
            Monitor.Enter(locker_);
            try
            {
                int httpTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();
                using (var myEntry = client = new ServiceEntry<PTZClient, PTZ>(uri, wcfCredentials, httpTimeoutSeconds))
                {
                    // sTimeout is passed unchanged as the ONVIF ContinuousMove timeout.
                    client.Client.ContinuousMove(profileToken, ptzVelocity, sTimeout);
                }
            }
            catch (SystemException ex)
            {
                var lretEx = Module1.HandleWcfResponseException(ex, uri, "PtzAsyncDoer::DoContinuousMove");
                if (lretEx == e_QSR_RESULT.QSR_WPC_ENCODER_SERVER_ERROR)
                {
                    IfpClientProcess* vlp = Module1.bls(pSpClient_);
                    Module1.cud(vlp);
                }
            }
            finally
            {
                // The monitor is released before disposing, on success and on a caught
                // SystemException, so waiting doers proceed even when this command failed.
                Monitor.Exit(locker_);
                if (this != null)
                    Dispose();
            }
        }
        /// <summary>
        /// Expects the IAsyncResult from a BeginInvoke on an Action&lt;string, string, PTZSpeed,
        /// WcfCredentials, string&gt;; any other delegate type makes the cast throw.
        /// </summary>
        public static void OnPtzContinuousMoveCompleted(IAsyncResult result)
        {
            Action<string, string, PTZSpeed, WcfCredentials, string> caller = null;
            AsyncResult lrez = (AsyncResult)result;
            caller = (Action<string, string, PTZSpeed, WcfCredentials, string>)lrez.AsyncDelegate;
            caller.EndInvoke(result);
        }

        public unsafe void DoStop(string uri,
                                 string profileToken,
                                 WcfCredentials wcfCredentials)
        {
            ServiceEntry<PTZClient, PTZ> client = null;

            Monitor.Enter(locker_);
            try
            {
                int httpTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();
                using (var myEntry = client = new ServiceEntry<PTZClient, PTZ>(uri, wcfCredentials, httpTimeoutSeconds))
                {
                    // The two true arguments ask the device to stop both pan/tilt and zoom.
                    client.Client.Stop(profileToken, true, true);
                }
            }
            catch (SystemException ex)
            {
                var lretEx = Module1.HandleWcfResponseException(ex, uri, "PtzAsyncDoer::DoStop");
                if (lretEx == e_QSR_RESULT.QSR_WPC_ENCODER_SERVER_ERROR)
                {
                    IfpClientProcess* vlp = Module1.bls(pSpClient_);
                    Module1.cud(vlp);
                }
            }
            finally
            {
                Monitor.Exit(locker_);
                if (this != null)
                    Dispose();
            }
        }
        /// <summary>
        /// The delegate type mirrors DoStop's three parameters; EndInvoke rethrows any exception
        /// that escaped DoStop.
        /// </summary>
        public static void OnPtzStopCompleted(IAsyncResult result)
        {
            Action<string, string, WcfCredentials> caller = null;
            AsyncResult lrez = (AsyncResult)result;
            caller = (Action<string, string, WcfCredentials>)lrez.AsyncDelegate;
            caller.EndInvoke(result);
        }

        public unsafe void DoSetPreset(
                                string uri,
                                string profileToken,
                                string sPresetName,
                                WcfCredentials wcfCredentials)
        {
            ServiceEntry<PTZClient, PTZ> client = null;
            string presetToken = null;

            Monitor.Enter(locker_);
            try
            {
                var start = Module1.ZENMEREX_GetTickCount();
                int httpTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();
                using (var myEntry = client = new ServiceEntry<PTZClient, PTZ>(uri, wcfCredentials, httpTimeoutSeconds))
                {
                    presetToken = null;
                    // A null preset list makes the foreach throw NullReferenceException, which the
                    // SystemException handler below catches.
                    var presets = client.Client.GetPresets(profileToken);
                    foreach (var p in presets)
                    {
                        if (p.Name == sPresetName)
                        {
                            presetToken = p.token;
                            break;
                        }
                    }
                    // True when a preset with this name already exists; the first match in the
                    // list wins. In that case the log below says Changed, otherwise Created.
                    var createdIt = (presetToken != null);

                    // With an existing token the preset is overwritten in place; with null, the
                    // device creates a preset and returns its new token through the ref parameter.
                    client.Client.SetPreset(profileToken, sPresetName, ref presetToken);
                    // The difference from start covers the preset lookup and SetPreset and is
                    // logged as milliseconds.
                    var end = Module1.ZENMEREX_GetTickCount();
                    if (createdIt)
                    {
                        Module1.ODS_BASIC(128u, string.Format("PtzAsyncDoer::DoSetPreset - SetPreset[name={0}, token={1}]: Changed({2} ms)\n", sPresetName, presetToken, end - start), 0, 0u, 0, 0);
                    }
                    else
                    {
                        Module1.ODS_BASIC(128u, string.Format("PtzAsyncDoer::DoSetPreset - SetPreset[name={0}, token={1}]: Created({2} ms)\n", sPresetName, presetToken, end - start), 0, 0u, 0, 0);
                    }
                }
            }
            catch (SystemException ex)
            {
                var lretEx = Module1.HandleWcfResponseException(ex, uri, "PtzAsyncDoer::DoSetPreset");
                if (lretEx == e_QSR_RESULT.QSR_WPC_ENCODER_SERVER_ERROR)
                {
                    IfpClientProcess* vlp = Module1.bls(pSpClient_);
                    Module1.cud(vlp);
                }
            }
            finally
            {
                Monitor.Exit(locker_);
                if (this != null)
                    Dispose();
            }
        }
        public static void OnPtzSetPresetCommandCompleted(IAsyncResult result)
        {
            Action<string, string, string, WcfCredentials> caller = null;
            AsyncResult lrez = (AsyncResult)result;
          // Shares its delegate type with the goto and remove preset callbacks, since those Do*
          // methods take the same four parameters.
          caller = (Action<string, string, string, WcfCredentials>)lrez.AsyncDelegate;
            caller.EndInvoke(result);
        }

        public unsafe void DoGotoPreset(
                        string uri,
                        string profileToken,
                        string sPresetName,
                        WcfCredentials wcfCredentials)
        {
            ServiceEntry<PTZClient, PTZ> client = null;
            string presetToken = null;
            string presetAbbrev = null;

            Monitor.Enter(locker_);
            try
            {
                var start = Module1.ZENMEREX_GetTickCount();
                int httpTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();
                using (var myEntry = client = new ServiceEntry<PTZClient, PTZ>(uri, wcfCredentials, httpTimeoutSeconds))
                {
                    presetToken = null;
                    presetAbbrev = null;
                    var presets = client.Client.GetPresets(profileToken);
                    // A name match wins and stops the search. A preset whose token equals
                    // sPresetName is remembered as a fallback, and a later token match replaces an
                    // earlier one.
                    foreach (var p in presets)
                    {
                        if (p.Name == sPresetName)
                        {
                            presetToken = p.token;
                            break;
                        }
                        else if (p.token == sPresetName)
                        {
                            presetAbbrev = p.token;
                        }
                    }
                    // Example: with presets [Name "Home", token "1"] and [Name "Door", token "2"]
                    // and sPresetName "1", no name matches, so token "1" is used and logged as an
                    // old preset.
                    if ((presetToken == null) && (presetAbbrev != null))
                    {
                        presetToken = presetAbbrev;
                        Module1.ODS_BASIC(128u, string.Format("PtzAsyncDoer::DoGotoPreset - Old Preset[token={0}] used\n", presetToken), 0, 0u, 0, 0);
                    }

                    if (presetToken != null)
                    {
                        // A null speed leaves the movement speed to the device.
                        client.Client.GotoPreset(profileToken, presetToken, null);

                        var end = Module1.ZENMEREX_GetTickCount();
                        Module1.ODS_BASIC(128u, string.Format("PtzAsyncDoer::DoGotoPreset - GotoPreset [name={0}, token={1}] OK({2} ms)\n", sPresetName, presetToken, end - start), 0, 0u, 0, 0);
                    }
                    else
                    {
                        // When neither a name nor a token matches, nothing is sent to the camera;
                        // the miss is only logged.
                        Module1.ODS_BASIC(1u, "PtzAsyncDoer::DoGotoPreset - Preset[name=" + sPresetName + "] not found\n", 0, 0u, 0, 0);
                    }
                }
            }
            catch (SystemException ex)
            {
                var lretEx = Module1.HandleWcfResponseException(ex, uri, "PtzAsyncDoer::DoGotoPreset");
                if (lretEx == e_QSR_RESULT.QSR_WPC_ENCODER_SERVER_ERROR)
                {
                    IfpClientProcess* vlp = Module1.bls(pSpClient_);
                    Module1.cud(vlp);
                }
            }
            finally
            {
                Monitor.Exit(locker_);
                if (this != null)
                    Dispose();
            }
        }
        public static void OnPtzGotoPresetCommandCompleted(IAsyncResult result)
        {
            Action<string, string, string, WcfCredentials> caller = null;
            AsyncResult lrez = (AsyncResult)result;
            caller = (Action<string, string, string, WcfCredentials>)lrez.AsyncDelegate;
            caller.EndInvoke(result);
        }

        public unsafe void DoRemovePreset(
                        string uri,
                        string profileToken,
                        string sPresetName,
                        WcfCredentials wcfCredentials)
        {
            ServiceEntry<PTZClient, PTZ> client = null;
            string presetToken = null;

            Monitor.Enter(locker_);
            try
            {
                int httpTimeoutSeconds = Module1.GetDefaultHttpTimeoutSeconds();
                using (var myEntry = client = new ServiceEntry<PTZClient, PTZ>(uri, wcfCredentials, httpTimeoutSeconds))
                {
                    presetToken = null;

                    // Unlike DoGotoPreset, only a name match counts here; a value equal to a
                    // preset token is not accepted.
                    var presets = client.Client.GetPresets(profileToken);
                    foreach (var p in presets)
                    {
                        if (p.Name == sPresetName)
                        {
                            presetToken = p.token;
                            break;
                        }
                    }
                    if (presetToken != null)
                    {
                        // The device removes the first preset found with this name; later presets
                        // with the same name stay.
                        client.Client.RemovePreset(profileToken, presetToken);
                    }
                    else
                    {
                        Module1.ODS_BASIC(1u, "PtzAsyncDoer::DoRemovePreset - Preset named [" + sPresetName + "] not found\n", 0, 0u, 0, 0);
                    }
                }
            }
            catch (SystemException ex)
            {
                var lretEx = Module1.HandleWcfResponseException(ex, uri, "PtzAsyncDoer::DoRemovePreset");
                if (lretEx == e_QSR_RESULT.QSR_WPC_ENCODER_SERVER_ERROR)
                {
                    IfpClientProcess* vlp = Module1.bls(pSpClient_);
                    Module1.cud(vlp);
                }
            }
            finally
            {
                // The monitor is released before disposing, so the next command of this client can
                // start while this doer releases its pointer.
                Monitor.Exit(locker_);
                if (this != null)
                    Dispose();
            }
        }
        /// <summary>
        /// EndInvoke completes the asynchronous call and rethrows any exception that escaped
        /// DoRemovePreset.
        /// </summary>
        public static void OnPtzRemovePresetCommandCompleted(IAsyncResult result)
        {
            Action<string, string, string, WcfCredentials> caller = null;
            AsyncResult lrez = (AsyncResult)result;
            caller = (Action<string, string, string, WcfCredentials>)lrez.AsyncDelegate;
            caller.EndInvoke(result);
        }

        #endregion PTZ Methods
    }
}
