/*
 * Converts a mouse position over a PTZ control area into a camera command and up to two percentage
 * parameters. A zoom bar of the given size is centred in the area; clicks inside it zoom. Clicks
 * outside it pan and/or tilt, with a strength proportional to how far the click lies between the
 * bar's edge and the area's edge.
 */
using System;
using System.Windows;
using Valnebex.Web.Silverlight.Core.DomainModel.PTZ;
namespace Valnebex.Web.Silverlight.Core.Utilities
{
    public class PtzUtility
    {
        /// <summary>
        /// Returns true on every path. Outputs start as PtzReserved with zero parameters, and the
        /// zoom commands leave both parameters at zero.
        /// </summary>
        public static bool GeneratePtzCommand(Point ptMouseLocation, double dWidth, double dHeight, 
            double dZoomBarWidth, double dZoomBarHeight,
            out PtzCommandEnum command, out ulong nParam1, out ulong nParam2)
        {
            double panDegree = 0, tiltDegree=0;
            bool bNorth = false, bSouth = false, bWest = false, bEast = false;

            double northSouth = 0;
            double westEast = 0;
            command = PtzCommandEnum.PtzReserved;
            nParam1 = 0;
            nParam2 = 0;
            // The zoom bar rectangle is centred in the area. For a 200x100 area with a 20x10 bar,
            // it spans X 90..110 and Y 45..55.
            Rect rt1 = new Rect(dWidth/2-dZoomBarWidth/2, dHeight/2-dZoomBarHeight/2, dZoomBarWidth, dZoomBarHeight);
            //zoom in/out
            if (rt1.Contains(ptMouseLocation))
            {
                // Rect.Contains includes the edges. The left half of the bar zooms in, and the
                // right half, including the exact centre line, zooms out.
                if(ptMouseLocation.X < rt1.Left + rt1.Width/2)// Zoom in
                {
                    command = PtzCommandEnum.ZoomIn;
                }
                else // Zoom out
                {
                    command = PtzCommandEnum.ZoomOut;
                }

                return true;
            }

            // Each direction flag is set only when the point is strictly beyond that edge, so a
            // point level with the bar sets just one axis.
            if (ptMouseLocation.Y < rt1.Top)
            {
                bNorth = true;
            }
            if (ptMouseLocation.Y > rt1.Bottom)
            {
                bSouth = true;
            }
            if (ptMouseLocation.X < rt1.Left)
            {
                bWest = true;
            }
            if (ptMouseLocation.X > rt1.Right)
            {
                bEast = true;
            }

            if (bWest)
            {
                westEast = (rt1.Left - ptMouseLocation.X);
                // The percentage is the distance from the bar's left edge over the whole gap to
                // the area's left edge. In the 200x100 example, X=45 gives 45/90*100 = 50. The
                // cast to ulong truncates any fraction.
                double dTmp = westEast / (rt1.Left - 0) * 100;
                panDegree = (ulong)dTmp;
            }
            else if (bEast)
            {
                westEast = (ptMouseLocation.X - rt1.Right);
                double dTmp = westEast / (dWidth - rt1.Right) * 100;
                panDegree = (ulong)dTmp;
            }
            if (bNorth)
            {
                northSouth = (rt1.Top - ptMouseLocation.Y);
                // In the example, Y=20 gives (45-20)/45*100 = 55.55, which truncates to 55.
                // Together with X=45 this yields PanLeftTiltUp with parameters 50 and 55.
                double dTmp = northSouth / (rt1.Top - 0) * 100;
                tiltDegree = (ulong)dTmp;
            }
            else
                if (bSouth)
                {
                    northSouth = (ptMouseLocation.Y - rt1.Bottom);
                    double dTmp = northSouth / (dHeight - rt1.Bottom) * 100;
                    tiltDegree = (ulong)dTmp;
                }

            // For diagonal commands, pan goes in nParam1 and tilt in nParam2. For a single axis,
            // its value goes in nParam1 and nParam2 stays 0.
            if (bWest)
            {
                if (bNorth || bSouth)
                {
                    if (bNorth)
                    {
                        command = PtzCommandEnum.PanLeftTiltUp;
                    }
                    else
                    {
                        command = PtzCommandEnum.PanLeftTiltDown;
                    }

                    nParam1 = (ulong)panDegree;
                    nParam2 = (ulong)tiltDegree;
                }
                else
                {
                    command = PtzCommandEnum.PanLeft;
                    nParam1 = (ulong)panDegree;
                }
            }
            else
                if (bEast)
                {
                    if (bNorth || bSouth)
                    {
                        if (bNorth)
                        {
                            command = PtzCommandEnum.PanRightTiltUp;
                        }
                        else
                        {
                            command = PtzCommandEnum.PanRightTiltDown;
                        }
                        nParam1 = (ulong)panDegree;
                        nParam2 = (ulong)tiltDegree;
                    }
                    else
                    {
                        command = PtzCommandEnum.PanRight;
                        nParam1 = (ulong)panDegree;
                    }
                }
            else
                    if (bNorth)
                    {
                        command = PtzCommandEnum.TiltUp;
                        nParam1 = (ulong)tiltDegree;
                    }
                    else
                        if (bSouth)
                        {
                            command = PtzCommandEnum.TiltDown;
                            nParam1 = (ulong)tiltDegree;
                        }

            return true;
        }
    }
}
