namespace Valnebex.Web.Silverlight.Core.DomainModel.PTZ
{
    /// <summary>
    /// PTZ commands the user can issue.
    /// </summary>
    public enum PtzCommandEnum : ulong
    {
        /// <summary>
        /// DEPRECATED
        /// </summary>
        PanLeft = 1000,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        PanRight = 1001,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        TiltUp = 1002,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        TiltDown = 1003,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        PanLeftTiltUp = 1004,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        PanLeftTiltDown = 1005,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        PanRightTiltUp = 1006,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        PanRightTiltDown = 1007,

        /// <summary>
        /// Start or stop autopan movements.
        /// </summary>
        AutoPan = 1008,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        AutoIris = 1009,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        ZoomIn = 1010,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        ZoomOut = 1011,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        FocusNear = 1012,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        FocusFar = 1013,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        IrisOpen = 1014,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        IrisClose = 1015,

        /// <summary>
        /// Save a setting of the device.
        /// </summary>
        SetPreset = 1016,

        /// <summary>
        /// Load a setting of the device.
        /// </summary>
        MoveToPreset = 1017,

        /// <summary>
        /// Stop all movements.
        /// </summary>
        StopAll = 1019,

        /// <summary>
        /// Set autopan's speed.
        /// </summary>
        AutoPanSpeed = 1062,

        /// <summary>
        /// Set an auxiliary command or get its current status.
        /// </summary>
        SetAux = 1065,

        /// <summary>
        /// DEPRECATED
        /// </summary>
        LensSpeed = 1066,

        /// <summary>
        /// These values are implicit and follow on from 1067. This line runs 1067 to 1074, and the
        /// next runs 1075 to 1082.
        /// </summary>
        PanLeftZoomIn = 1067, PanLeftZoomOut, PanRightZoomIn, PanRightZoomOut, TiltUpZoomIn, TiltUpZoomOut, TiltDownZoomIn, TiltDownZoomOut,
        PanLeftTiltUpZoomIn, PanLeftTiltUpZoomOut, PanLeftTiltDownZoomIn, PanLeftTiltDownZoomOut, PanRightTiltUpZoomIn, PanRightTiltUpZoomOut, PanRightTiltDownZoomIn, PanRightTiltDownZoomOut,
        /// <summary>
        /// GetAbsolutePosition is 1083 and SetAbsolutePosition is 1084. Inserting or reordering any
        /// member above shifts every wire value here.
        /// </summary>
        GetAbsolutePosition, SetAbsolutePosition,

        /// <summary>
        /// Reserved value.
        /// </summary>
        PtzReserved = uint.MaxValue
    }
}
