// Part of the stand-in web API server (see WebApiServer.cs): the head of one PTZ camera of the data file. It
// points at a pan and a tilt (degrees) with a zoom factor, moves while a move command runs (until StopAll or
// the next command), and keeps presets (the camera's Preset elements, and those that SetPreset stores).
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace WebApiStub
{
    public class PtzHead
    {
        // The ptz-action values, numbered as the clients' PtzCommandEnum.
        const ulong PanLeft = 1000, PanRight = 1001, TiltUp = 1002, TiltDown = 1003, PanLeftTiltUp = 1004, PanLeftTiltDown = 1005,
            PanRightTiltUp = 1006, PanRightTiltDown = 1007, ZoomIn = 1010, ZoomOut = 1011, SetPreset = 1016, MoveToPreset = 1017, StopAll = 1019;
        // Zoom moves by one step a second; pan and tilt speeds (0-100) are degrees a second.
        const double ZoomRate = 1, MinZoom = 1, MaxZoom = 10;

        public struct Pose
        {
            public double Pan, Tilt, Zoom;
        }

        readonly Dictionary<ulong, Pose> m_Presets = new Dictionary<ulong, Pose>();
        Pose m_Pose = new Pose { Zoom = MinZoom };
        double m_PanSpeed, m_TiltSpeed, m_ZoomSpeed;
        DateTime m_Since = DateTime.UtcNow;

        public PtzHead(XElement camera)
        {
            foreach (XElement preset in camera.Elements("Preset"))
                m_Presets[(ulong)preset.Attribute("Number")] = new Pose
                {
                    Pan = (double)preset.Attribute("Pan"),
                    Tilt = (double)preset.Attribute("Tilt"),
                    Zoom = (double)preset.Attribute("Zoom")
                };
        }

        // Where the head points now.
        public Pose Now
        {
            get
            {
                lock (this)
                {
                    Advance();
                    return m_Pose;
                }
            }
        }

        // Runs a ptz-action; null when done, else why it was refused.
        public string Command(ulong action, ulong param1, ulong param2)
        {
            lock (this)
            {
                if (action != SetPreset && action != MoveToPreset && action != StopAll && (action < PanLeft || action > PanRightTiltDown) && action != ZoomIn && action != ZoomOut)
                    return "Unsupported PTZ action " + action;
                if (action == MoveToPreset && !m_Presets.ContainsKey(param1))
                    return "No preset " + param1;
                Advance();
                double speed1 = Math.Min(param1, 100), speed2 = Math.Min(param2, 100); // diagonals: pan, tilt
                m_PanSpeed = m_TiltSpeed = m_ZoomSpeed = 0;
                switch (action)
                {
                    case PanLeft: m_PanSpeed = -speed1; break;
                    case PanRight: m_PanSpeed = speed1; break;
                    case TiltUp: m_TiltSpeed = speed1; break;
                    case TiltDown: m_TiltSpeed = -speed1; break;
                    case PanLeftTiltUp: m_PanSpeed = -speed1; m_TiltSpeed = speed2; break;
                    case PanLeftTiltDown: m_PanSpeed = -speed1; m_TiltSpeed = -speed2; break;
                    case PanRightTiltUp: m_PanSpeed = speed1; m_TiltSpeed = speed2; break;
                    case PanRightTiltDown: m_PanSpeed = speed1; m_TiltSpeed = -speed2; break;
                    case ZoomIn: m_ZoomSpeed = ZoomRate; break;
                    case ZoomOut: m_ZoomSpeed = -ZoomRate; break;
                    case StopAll: break;
                    case SetPreset:
                        m_Presets[param1] = m_Pose;
                        break;
                    case MoveToPreset:
                        m_Pose = m_Presets[param1];
                        break;
                }
                return null;
            }
        }

        void Advance()
        {
            DateTime now = DateTime.UtcNow;
            double seconds = (now - m_Since).TotalSeconds;
            m_Since = now;
            double pan = m_Pose.Pan + m_PanSpeed * seconds;
            m_Pose.Pan = pan - 360 * Math.Floor((pan + 180) / 360);
            m_Pose.Tilt = Math.Max(-90, Math.Min(90, m_Pose.Tilt + m_TiltSpeed * seconds));
            m_Pose.Zoom = Math.Max(MinZoom, Math.Min(MaxZoom, m_Pose.Zoom + m_ZoomSpeed * seconds));
        }
    }
}
