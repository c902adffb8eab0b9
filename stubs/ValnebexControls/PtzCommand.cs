// Stand-in for the enums of the missing Valnebex.Web.Silverlight.Controls assembly that 009 names:
// PtzCommand, PlaybackSpeed and PlaybackDirection.
namespace Valnebex.Web.Silverlight.Controls.Video.PTZ
{
    public enum PtzCommand
    {
        Ptz_Move_Stop,
        Ptz_Zoom_In,
        Ptz_Zoom_Out,
        Ptz_Pos_Left,
        Ptz_Pos_Right,
        Ptz_Pos_Top,
        Ptz_Pos_Bottom,
        Ptz_Pos_Left_Top,
        Ptz_Pos_Left_Bottom,
        Ptz_Pos_Right_Top,
        Ptz_Pos_Right_Bottom,
    }
}

namespace Valnebex.Web.Silverlight.Controls.Video.Playback
{
    public enum PlaybackSpeed
    {
        Speed_1_0,
        Speed_50_Percent,
        Speed_100_Percent,
    }

    public enum PlaybackDirection
    {
        Direction_Forward,
        Direction_Reverse,
    }
}
