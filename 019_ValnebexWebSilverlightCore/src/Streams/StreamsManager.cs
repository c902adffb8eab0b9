/*
 * Keeps one list of media streams keyed by the device object each one serves, and is the single
 * entry point for starting, stopping, retuning and querying them. Callers reach it through the
 * lazily created Instance. Each Activate method reuses the device's stream or creates one,
 * subscribes this manager to its Activated and Deactivated callbacks, adds it to the list and
 * calls Activate. The callbacks re-raise StreamActivated or StreamDeactivated with the device, set
 * the ConnectionState of live devices and drop streams that failed or stopped, so a stream leaves
 * the list either there or in a failing Activate or Deactivate call. Every list access happens
 * under a lock on the list itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Streams.Audio;
using Valnebex.Web.Silverlight.Core.Streams.Video;

namespace Valnebex.Web.Silverlight.Core.Streams
{
    public class StreamsManager
    {
        #region Delegates

        /// <summary>
        /// Both callbacks receive the device object, not the stream, together with whether the
        /// stream's operation succeeded.
        /// </summary>
        public delegate void StreamActivatedEventhandler(object device, bool bSuccess);
        public delegate void StreamDeactivatedEventhandler(object device, bool bSuccess);

        #endregion

        #region Event declaration

        public event StreamActivatedEventhandler StreamActivated;
        public event StreamDeactivatedEventhandler StreamDeactivated;

        #endregion

        /// <summary>
        /// Streams currently tracked, matched to devices by object reference; the list also serves
        /// as the lock object.
        /// </summary>
        List<Stream> _streamsList = null;
        static StreamsManager s_instance = null;

        private StreamsManager()
        {
            _streamsList = new List<Stream>();
        }

        /// <summary>
        /// Created on first access under a lock on the StreamsManager type, so concurrent first
        /// calls share one instance.
        /// </summary>
        public static StreamsManager Instance
        {
            get
            {
                lock (typeof(StreamsManager))
                {
                    if (s_instance == null)
                    {
                        s_instance = new StreamsManager();
                    }
                    return s_instance;
                }
            }
        }

        /// <summary>
        /// Forgets the instance without deactivating or clearing its streams. The next Instance
        /// read builds a fresh manager with an empty list, while streams already created keep
        /// calling back into the old one.
        /// </summary>
        public static void Destroy()
        {
            lock (typeof(StreamsManager))
            {
                s_instance = null;
            }
        }

        /// <summary>
        /// Returns false when the camera's stream is already Activated or when Activate reports
        /// failure, and true when activation was started. A stream found in any other state is
        /// reused with new parameters.
        /// </summary>
        public bool ActivateLiveVideo(LiveCamera liveCamera, ulong nQuality)
        {
            LiveVideoStream stream = null;

            // The as cast yields null if the device's stream is not a LiveVideoStream, and a new
            // stream is then created.
            stream = FindStreamForDevice(liveCamera) as LiveVideoStream;

            if (stream == null)
            {
                stream = new LiveVideoStream() { Device = liveCamera };
                stream.Activated += new Stream.StreamCallbackDelegate(OnLiveVideoActivated);
                stream.Deactivated += new Stream.StreamCallbackDelegate(OnLiveVideoDeactivated);

                lock (_streamsList)
                {
                    _streamsList.Add(stream);
                }
            }

            if (stream.CurrentState == Stream.State.Activated)
            {
                return false;
            }

            // Quality comes from the caller, while Mode and FPS are fixed; for example, nQuality 2
            // gives Quality 2, Mode 134, FPS 25.
            LiveVideoActivateParams activateParams = new LiveVideoActivateParams() { Quality = nQuality, Mode = 134, FPS = 25 };

            stream.ActivateParams = activateParams;

            // A failure returned here removes the stream at once; failures reported through the
            // Activated callback are removed in OnLiveVideoActivated.
            if (!stream.Activate())
            {
                lock (_streamsList)
                {
                    _streamsList.Remove(stream);
                }
                return false;
            }

          
            return true;
           
        }

        /// <summary>
        /// Retunes only the quality of an existing live stream. It returns false when the camera
        /// has no stream or already runs at nQuality, and otherwise the result of ChangeParams.
        /// ActivateParams is read as LiveVideoActivateParams, so the stream must have been set up
        /// by ActivateLiveVideo.
        /// </summary>
        public bool ChangeParamsForLiveCamera(LiveCamera liveCamera, ulong nQuality)
        {
            Stream stream = null;
          
            stream = FindStreamForDevice(liveCamera) as LiveVideoStream;

            if (stream == null)
            {
                return false;
            }
            LiveVideoActivateParams activateParams = stream.ActivateParams as LiveVideoActivateParams;
            if (activateParams.Quality == nQuality)
                return false;

            activateParams.Quality = nQuality;

            return stream.ChangeParams(activateParams);   
        }

        /// <summary>
        /// Returns the device's stream itself as the media source, or null when the device has no
        /// stream.
        /// </summary>
        public MediaStreamSource GetStreamSource(object device)
        {
            return FindStreamForDevice(device);
        }

        /// <summary>
        /// A PlaybackGroupStream carries both tracks and hands out a separate video source; any
        /// other stream, or null, is returned as is.
        /// </summary>
        public MediaStreamSource GetVideoStreamSource(object device)
        {
            Stream stream = FindStreamForDevice(device);
            if (stream is PlaybackGroupStream)
            {
                return (stream as PlaybackGroupStream).GetVideoMediaStreamSource();
            }
            else
            {
                return stream;
            }
        }
        /// <summary>
        /// Same split as GetVideoStreamSource, but returns the group's audio source.
        /// </summary>
        public MediaStreamSource GetAudioStreamSource(object device) 
        {
            Stream stream = FindStreamForDevice(device);
            if (stream is PlaybackGroupStream)
            {
                return (stream as PlaybackGroupStream).GetAudioMediaStreamSource();
            }
            else
            {
                return stream;
            }
        }

        /// <summary>
        /// Unlike the live methods, this does not check CurrentState. An existing stream is
        /// activated again with fresh parameters taken from the camera's AssistantName and
        /// InitTime.
        /// </summary>
        public bool ActivatePlaybackCamera(PlaybackCamera playbackCamera)
        {
            PlaybackStream stream = null;

            stream = FindStreamForDevice(playbackCamera) as PlaybackStream;

            if (stream == null)
            {
                stream = new PlaybackStream() { Device = playbackCamera };
                stream.Activated += new Stream.StreamCallbackDelegate(OnPlaybackVideoActivated);
                stream.Deactivated += new Stream.StreamCallbackDelegate(OnPlaybackVideoDeactivated);

                lock (_streamsList)
                {
                    _streamsList.Add(stream);
                }
            }

             PlaybackVideoActivateParams activateParams = new PlaybackVideoActivateParams() { AssistantUri = playbackCamera.AssistantName, InitTime = playbackCamera.InitTime };

            stream.ActivateParams = activateParams;

            if (!stream.Activate())
            {
                lock (_streamsList)
                {
                    _streamsList.Remove(stream);
                }
                return false;
            }
        
            return true;
        }
     

        /// <summary>
        /// AssistantUri comes from the group's Camera, so Camera must be set before the call.
        /// InitTime comes from the group, which defaults it to the group's creation time. Group
        /// streams share the playback callbacks with single-camera streams.
        /// </summary>
        public bool ActivatePlaybackGroup(PlaybackGroup playbackGroup)
        {
            PlaybackGroupStream stream = null;

            stream = FindStreamForDevice(playbackGroup) as PlaybackGroupStream;

            if (stream == null)
            {
                stream = new PlaybackGroupStream() { Device = playbackGroup };
                stream.Activated += new Stream.StreamCallbackDelegate(OnPlaybackVideoActivated);
                stream.Deactivated += new Stream.StreamCallbackDelegate(OnPlaybackVideoDeactivated);

                lock (_streamsList)
                {
                    _streamsList.Add(stream);
                }
            }

            PlaybackVideoActivateParams activateParams = new PlaybackVideoActivateParams() { AssistantUri = playbackGroup.Camera.AssistantName, InitTime = playbackGroup.InitTime };

            stream.ActivateParams = activateParams;

            if (!stream.Activate())
            {
                lock (_streamsList)
                {
                    _streamsList.Remove(stream);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// ResetDisplay runs while the list lock is held; returns false when no stream serves the
        /// device.
        /// </summary>
        public bool ResetVideoDisplay(object device)
        {
            lock (_streamsList)
            {    
                foreach (Stream a in _streamsList)
                {
                    if (a.Device == device)
                    {
                        return a.ResetDisplay();
                    }
                }
            }

            return false;
        }

       

        /// <summary>
        /// Same flow as ActivateLiveVideo, without activation parameters; the lookup is written
        /// inline but matches FindStreamForDevice.
        /// </summary>
        public bool ActivateLiveAudio(LiveMicrophone liveMicrophone)
        {
            LiveAudioStream stream = null;
            lock (_streamsList)
            {
                for (int i = 0; i < _streamsList.Count; i++)
                {
                    if (_streamsList[i].Device == liveMicrophone)
                    {
                        stream = _streamsList[i] as LiveAudioStream;
                        break;
                    }
                }
            }
            if (stream == null)
            {
                stream = new LiveAudioStream() { Device = liveMicrophone };
                stream.Activated += new Stream.StreamCallbackDelegate(OnLiveAudioActivated);
                stream.Deactivated += new Stream.StreamCallbackDelegate(OnLiveAudioDeactivated);
                lock (_streamsList)
                {
                    _streamsList.Add(stream);
                }
            }

            if (stream.CurrentState == Stream.State.Activated)
            {
                return false;
            }
            if (!stream.Activate())
            {
                lock (_streamsList)
                {
                    _streamsList.Remove(stream);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// On success the stream stays listed until the Deactivated callback removes it. When
        /// Deactivate returns false, the stream is removed here and false is returned. The result
        /// is also false when the device has no stream.
        /// </summary>
        public bool DeactivateStream(object device)
        {
            Stream stream = null;

            lock (_streamsList)
            {
                for (int i = 0; i < _streamsList.Count; i++)
                {
                    if (_streamsList[i].Device == device)
                    {
                        stream = _streamsList[i];
                        break;
                    }
                }
            }

            if (stream == null)
            {
                return false;
            }					   

            if (!stream.Deactivate())
            {
                lock (_streamsList)
                {
                    _streamsList.Remove(stream);
                }
                return false;
            }

            return true;
        }


        /// <summary>
        /// Forwards the request only to streams that implement IPlaybackManager; devices with no
        /// stream and streams of other types yield false.
        /// </summary>
        public bool RequestChangePlaybackSpeed(object playbackDevice, int nPlayStep, UInt32 nSpeed)
        {
            Stream stream = FindStreamForDevice(playbackDevice);
            if (stream == null)
            {
                return false;
            }
            else if (stream is IPlaybackManager)
            {
                return (stream as IPlaybackManager).RequestChangePlaybackSpeed (nPlayStep, nSpeed);
            }
            return false;
            
        }

        /// <summary>
        /// Same dispatch as RequestChangePlaybackSpeed, for a pause request.
        /// </summary>
        public bool RequestPausePlayback(object playbackDevice)
        {
            Stream stream = FindStreamForDevice(playbackDevice);
            if (stream == null)
            {
                return false;
            }
            else if (stream is IPlaybackManager)
            {
                return (stream as IPlaybackManager).RequestPausePlayback();
            }
            return false;
        }

        #region Events

        /// <summary>
        /// Subscribers are told first, then the device's ConnectionState is set. On success it
        /// becomes Active; otherwise it becomes Connected and the stream is dropped, so the next
        /// ActivateLiveVideo builds a new one.
        /// </summary>
        private void OnLiveVideoActivated(Stream sender, bool bSuccessful)
        {
            LiveDevice ld = sender.Device as LiveDevice;

            if (StreamActivated != null)
            {
                StreamActivated(sender.Device, bSuccessful);
            }

            if (bSuccessful)
            {
                ld.ConnectionState = ConnectionState.Active;
            }
            else
            {
                ld.ConnectionState = ConnectionState.Connected;
                lock (_streamsList)
                {
                    _streamsList.Remove(sender);
                }
            }
        }

        /// <summary>
        /// Whatever bSuccessful says, the device goes back to Connected and its stream leaves the
        /// list.
        /// </summary>
        private void OnLiveVideoDeactivated(Stream sender, bool bSuccessful)
        {
            LiveDevice ld = sender.Device as LiveDevice;

            if (StreamDeactivated != null)
            {
                StreamDeactivated(sender.Device, bSuccessful);
            }

            ld.ConnectionState = ConnectionState.Connected;

            lock (_streamsList)
            {
                _streamsList.Remove(sender);
            }
        }

        /// <summary>
        /// Playback devices have no ConnectionState to update here; only a failed activation drops
        /// the stream.
        /// </summary>
        private void OnPlaybackVideoActivated(Stream sender, bool bSuccessful)
        {
            if (StreamActivated != null)
            {
                StreamActivated(sender.Device, bSuccessful);
            }

            if (!bSuccessful)
            {
                lock (_streamsList)
                {
                    _streamsList.Remove(sender);
                }
            }
        }

        /// <summary>
        /// Any deactivation, successful or not, drops the stream.
        /// </summary>
        private void OnPlaybackVideoDeactivated(Stream sender, bool bSuccessful)
        {
            if (StreamDeactivated != null)
            {
                StreamDeactivated(sender.Device, bSuccessful);
            }

            lock (_streamsList)
            {
                _streamsList.Remove(sender);
            }
        }

        /// <summary>
        /// Same steps as OnLiveVideoActivated, for microphone streams.
        /// </summary>
        private void OnLiveAudioActivated(Stream sender, bool bSuccessful)
        {
            LiveDevice ld = sender.Device as LiveDevice;

            if (StreamActivated != null)
            {
                StreamActivated(sender.Device, bSuccessful);
            }

            if (bSuccessful)
            {
                ld.ConnectionState = ConnectionState.Active;
            }
            else
            {
                ld.ConnectionState = ConnectionState.Connected; 
                lock (_streamsList)
                {
                    _streamsList.Remove(sender);
                }
            }
        }

        /// <summary>
        /// Same steps as OnLiveVideoDeactivated, for microphone streams.
        /// </summary>
        private void OnLiveAudioDeactivated(Stream sender, bool bSuccessful)
        {
            LiveDevice ld = sender.Device as LiveDevice;

            if (StreamDeactivated != null)
            {
                StreamDeactivated(sender.Device, bSuccessful);
            }

            ld.ConnectionState = ConnectionState.Connected;

            lock (_streamsList)
            {
                _streamsList.Remove(sender);
            }
        }



        #endregion


        #region Private methods

        /// <summary>
        /// Linear search under the lock that returns the first stream whose Device is the same
        /// object as the argument, or null if there is none.
        /// </summary>
        private Stream FindStreamForDevice(object device)
        {
            lock (_streamsList)
            {
                foreach (Stream a in _streamsList)
                {
                    if (a.Device == device)
                    {
                        return a;
                    }
                }
            }

            return null;
        }

        #endregion

    }
}
