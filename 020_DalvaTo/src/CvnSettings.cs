/*
 * Creates the native settings object for the recorder's session. Each settings request goes
 * through a SettingsListener under a reply kind, with a lambda that makes the native call with the
 * listener's matching reply method. Bookmark settings are read or written as XML text, and camera
 * masking is read for one device address.
 */
using System.Threading;

namespace DalvaTo
{
    public partial class CvnSettings
    {
        // Where the settings object keeps its state (Module1.GetSettingsCurrentState).
        private const int SettingsStateOffset = 1420;

        /// <summary>
        /// Creates the SDK's settings object for the recorder's session, with the status events
        /// that its owner wants; RequestActivate activates it.
        /// </summary>
        public unsafe CvnSettings(ICvnRecorder hRecorder, MqsStatusEventFlags statusEventFlags, bool postCallbacks)
        {
            m_hListener = new SettingsListener();
            // A null target means the listener calls replies directly instead of posting them.
            m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            // The native object receives the size of CqxSettings, the state offset above, and the
            // status event flags in native form.
            m_pSettings = (CqxiSettings*)QsApi.Settings_Create(hRecorder.GetRecorderPtr().ToPointer(), sizeof(CqxSettings), SettingsStateOffset,
                StatusEventFlagsBuilder.ToNative(statusEventFlags));
        }
    }
}

namespace DalvaTo
{
    public partial class CvnSettings
    {
        private bool Send(SettingsListener.ReplyKind kind, System.Delegate callback, System.Func<bool> request)
        {
            return m_hListener.SendRequest((int)kind, callback, request);
        }

        public unsafe bool RequestGetBookmarkSettings(GetBookmarkSettingsReplyCallback callback)
        {
            return Send(SettingsListener.ReplyKind.GetBookmarkSettings, callback, () => QsApi.Settings_GetBookmarkSettings(m_pSettings, m_hListener.OnGetBookmarkSettingsReply));
        }

        public unsafe bool RequestSetBookmarkSettings(string xmlBookmarkSettings, ActionReplyCallback callback)
        {
            return Send(SettingsListener.ReplyKind.SetBookmarkSettings, callback, () => QsApi.Settings_SetBookmarkSettings(m_pSettings, xmlBookmarkSettings, m_hListener.OnSetBookmarkSettingsReply));
        }

        public unsafe bool RequestGetCameraMaskingSettings(MqsDeviceAddress camera, GetCameraMaskingSettingsReplyCallback callback)
        {
            return Send(SettingsListener.ReplyKind.GetCameraMaskingSettings, callback, () =>
            {
                // The camera's address is copied into a stack struct inside the lambda, so its
                // pointer stays valid for the native call.
                s_QS_DeviceAddress dev;
                camera.GetNative(&dev);
                return QsApi.Settings_GetCameraMasking(m_pSettings, &dev, m_hListener.OnGetCameraMaskingSettingsReply);
            });
        }
    }
}
