namespace DalvaTo
{
    // NOTE:
    // How a playback or live stream hands its frames over: as they are, or converted (MJPEG,
    // bitmap, ...), at the given size.
    public class MqsFrameConverter
    {
        public MqsConverterStyle style;
        public uint width;
        public uint height;

        public MqsFrameConverter(MqsConverterStyle converterStyle, uint frameWidth, uint frameHeight)
        {
            style = converterStyle;
            width = frameWidth;
            height = frameHeight;
        }

        /// <summary>The native converter that the SDK's live video or playback is activated with.</summary>
        internal unsafe s_QS_ConvertToFrame* GetNative(s_QS_ConvertToFrame* p)
        {
            p->eStyle = (int)style;
            p->nWidth = width;
            p->nHeight = height;
            return p;
        }
    }
}
