using System;
using System.Collections.Generic;

/// <summary>
/// Stand-in for the mechanics of the system's PTZ cameras: a direction or zoom command (e_QS_PtzCommand) sets
/// the camera moving at a fixed rate until the stop command or another command; Position answers where it is
/// now. Pan is in degrees (-180 to 180), tilt in degrees (-90 to 30), zoom a factor (1 to 20).
/// </summary>
public static class QsPtz
{
    private const double PanRate = 30, TiltRate = 15, ZoomRate = 1;

    private sealed class Motion { public double Pan, Tilt, Zoom = 1, PanDir, TiltDir, ZoomDir; public DateTime Since = DateTime.Now; }

    private static readonly Dictionary<QsSystem.Device, Motion> s_motions = new Dictionary<QsSystem.Device, Motion>();

    /// <summary>Applies a command: the camera's position so far is kept and it moves on as the command says.</summary>
    public static void Command(QsSystem.Device device, int command)
    {
        lock (s_motions)
        {
            Motion m = Settle(device);
            int pan = 0, tilt = 0, zoom = 0;
            switch ((e_QS_PtzCommand)command)
            {
                case e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT: pan = -1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT: pan = 1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_TILT_UP: tilt = 1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_TILT_DOWN: tilt = -1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT_TILT_UP: pan = -1; tilt = 1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT_TILT_DOWN: pan = -1; tilt = -1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT_TILT_UP: pan = 1; tilt = 1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT_TILT_DOWN: pan = 1; tilt = -1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_ZOOM_IN: zoom = 1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_ZOOM_OUT: zoom = -1; break;
                case e_QS_PtzCommand.PTZ_COMMAND_STOP: break;
                default: return;
            }
            m.PanDir = pan;
            m.TiltDir = tilt;
            m.ZoomDir = zoom;
        }
    }

    /// <summary>Where the camera points now, and whether it is moving.</summary>
    public static void Position(QsSystem.Device device, out double pan, out double tilt, out double zoom, out bool moving)
    {
        lock (s_motions)
        {
            Motion m = Settle(device);
            pan = m.Pan;
            tilt = m.Tilt;
            zoom = m.Zoom;
            moving = m.PanDir != 0 || m.TiltDir != 0 || m.ZoomDir != 0;
        }
    }

    // Moves the camera on to now at its rates.
    private static Motion Settle(QsSystem.Device device)
    {
        Motion m;
        if (!s_motions.TryGetValue(device, out m)) s_motions[device] = m = new Motion();
        DateTime now = DateTime.Now;
        double s = (now - m.Since).TotalSeconds;
        m.Since = now;
        m.Pan += m.PanDir * PanRate * s;
        while (m.Pan > 180) m.Pan -= 360;
        while (m.Pan < -180) m.Pan += 360;
        m.Tilt = Math.Max(-90, Math.Min(30, m.Tilt + m.TiltDir * TiltRate * s));
        m.Zoom = Math.Max(1, Math.Min(20, m.Zoom + m.ZoomDir * ZoomRate * s));
        return m;
    }
}
