using System;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    /*  With the following values it's possible to do the  following playbacks:
     * - Forward 1/4, 1/2, 1, 2, 5, 10, 50, 100 (times faster)
     * - Backward 1/4, 1/2, 1, 2, 5, 10, 50, 100 (times faster)
     * The range of a normal PC advancement is between 0 and 100.
     * Playback at 0 speed is equal to a pause, but it won't recognize it as a pause
     * 
     * The PlaybackSpeedEnum values means the following numbers:
     * - "25"   stands for Forward 1/4
     * - "50"   stands for Forward 1/2
     * - "100"  stands for Forward 1
     * - "200"  stands for Forward 2
     * - "500"  stands for Forward 5
     * - "1000" stands for Forward 10
     * - "5000" stands for Forward 50
     * - "10000" stands for Forward 100
     * - "-25" stands for Backward 1/4
     * - "-50" stands for Backward 1/2
     * - "-100" stands for Backward 1
     * - "-200" stands for Backward 2
     * - "-500" stands for Backward 5
     * - "-1000" stands for Backward 10
     * - "-5000" stands for Backward 50
     * - "-10000" stands for Backward 100
     */

    ///<summary>Enum type which indicates the new playback speed of the given camera</summary>
    public enum PlaybackSpeedEnum
    {
        /// <summary>
        /// Forward 1/4
        /// </summary>
        Forward1_4 = 25,

        /// <summary>
        /// Forward 1/2
        /// </summary>
        Forward1_2 = 50,

        /// <summary>
        /// Forward 1/normal playback speed
        /// </summary>
        Forward1 = 100,

        /// <summary>
        /// Forward 2x
        /// </summary>
        Forward2 = 200,

        /// <summary>
        /// Forward 5x
        /// </summary>
        Forward5 = 500,

        /// <summary>
        /// Forward 10x
        /// </summary>
        Forward10 = 1000,

        /// <summary>
        /// Forward 50x
        /// </summary>
        Forward50 = 5000,

        /// <summary>
        /// Forward 100x
        /// </summary>
        Forward100 = 10000,

        /// <summary>
        /// Backward 1/4
        /// </summary>
        Backward1_4 = -25,
        
        /// <summary>
        /// Backward 1/2
        /// </summary>
        Backward1_2 = -50,

        /// <summary>
        /// Backward normal playback speed
        /// </summary>
        Backward1 = -100,

        /// <summary>
        /// Backward 2x
        /// </summary>
        Backward2 = -200,

        /// <summary>
        /// Backward 5x
        /// </summary>
        Backward5 = -500,

        /// <summary>
        /// Backward 10x
        /// </summary>
        Backward10 = -1000,

        /// <summary>
        /// Backward 50x
        /// </summary>
        Backward50 = -5000,

        /// <summary>
        /// Backward 100x
        /// </summary>
        Backward100 = -10000
    }
}
