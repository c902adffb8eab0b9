/*
 * Maps PlaybackSpeedEnum values to the two numbers playback needs: a speed percentage and a signed
 * frame step. The two methods are independent lookups on the same enum.
 */
namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    public class PlaybackSpeedUtil
    {
        /// <summary>
        /// Direction is ignored here, so Forward1_2 and Backward1_2 both give 50. The values
        /// Forward5 through Backward100 are not listed and fall through to 100.
        /// </summary>
        public static uint PlaybackSpeedEnumToSpeedPercent(PlaybackSpeedEnum playbackSpeed)
        {
            switch (playbackSpeed)
            {
                case PlaybackSpeedEnum.Forward1_4:
                case PlaybackSpeedEnum.Backward1_4:
                    return 25;
                case PlaybackSpeedEnum.Forward1_2:
                case PlaybackSpeedEnum.Backward1_2:
                    return 50;
                case PlaybackSpeedEnum.Forward1:
                case PlaybackSpeedEnum.Backward1:
                    return 100;
                case PlaybackSpeedEnum.Forward2:
                case PlaybackSpeedEnum.Backward2:
                    return 200;
            }
            return 100;
        }

        /// <summary>
        /// The sign carries the direction, so Backward10 gives -25. All speeds up to 2x step by one
        /// frame. Faster speeds step by the listed magnitude.
        /// </summary>
        public static int PlaybackSpeedEnumToPlayStep(PlaybackSpeedEnum playbackSpeed)
        {
            switch (playbackSpeed)
            {
                case PlaybackSpeedEnum.Forward1_4:
                case PlaybackSpeedEnum.Forward1_2:
                case PlaybackSpeedEnum.Forward1:
                case PlaybackSpeedEnum.Forward2:
                    return 1;
                case PlaybackSpeedEnum.Forward5:
                    return 21;
                case PlaybackSpeedEnum.Forward10:
                    return 25;
                case PlaybackSpeedEnum.Forward50:
                    return 50;
                case PlaybackSpeedEnum.Forward100:
                    return 100;

                case PlaybackSpeedEnum.Backward1_4:
                case PlaybackSpeedEnum.Backward1_2:
                case PlaybackSpeedEnum.Backward1:
                case PlaybackSpeedEnum.Backward2:
                    return -1;
                case PlaybackSpeedEnum.Backward5:
                    return -21;
                case PlaybackSpeedEnum.Backward10:
                    return -25;
                case PlaybackSpeedEnum.Backward50:
                    return -50;
                case PlaybackSpeedEnum.Backward100:
                    return -100;
            }
            // Any value not listed yields a step of 0.
            return 0;
        }
    }
}
