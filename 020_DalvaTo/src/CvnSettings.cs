using System.Threading;

namespace DalvaTo
{
    public partial class CvnSettings
    {
        /// <summary>
        /// Creates the SDK's settings object for the recorder's session and activates it.
        /// </summary>
        public unsafe CvnSettings(ICvnRecorder hRecorder, MqsStatusEventFlags statusEventFlags, bool postCallbacks)
        {
            m_hListener = new SettingsListener();
            m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            m_pSettings = (CqxiSettings*)QsApi.Device_Create(hRecorder.GetRecorderPtr().ToPointer(), sizeof(CqxSettings));
            QsApi.Object_Activate(m_pSettings, result => { });
        }
    }
}
