/*
 * Holds one device's reported status: connection and activity state, camera system, PTZ flag,
 * recording and viewing states, and zoom, pan and tilt values.
 */
namespace DalvaTo {
    public class DeviceStatusInfo {

        public MqsWhatHappened whatHappened;
        public bool isDeviceInfoSet;
        public string name;
        public MqsActivityState currentState;
        public bool isConnected;
        public MqsCameraSystem cameraSystem;
        public bool isPtz;
        public MqsStatusState eRecordingGui;
        public MqsStatusState eRecording;
        public MqsStatusState eViewing;
        public uint nZoom;
        public uint nPan;
        public uint nTilt;
    }
}
