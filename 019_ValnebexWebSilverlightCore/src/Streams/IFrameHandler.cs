using System.ServiceModel.Channels;
using Valnebex.Web.Silverlight.Core.DomainModel;
using System.Collections.Generic;
using Valnebex.Web.Silverlight.Core.Streams.Video;

namespace Valnebex.Web.Silverlight.Core.Streams
{
  /// <summary>
  /// Iterface for handling incoming frames from the VASS
  /// </summary>
  public interface IFrameHandler
  {
    /// <summary>
    /// Gets the context ids.
    /// </summary>
    /// <returns>List of IDs</returns>
    IEnumerable<ulong> GetContextIds();

    /// <summary>
    /// Occurs at the end of a video file.
    /// </summary>
    /// <param name="nContextId">The context id.</param>
    void OnEventEndOfFile(ulong nContextId);

    /// <summary>
    /// Occurs at the end of a live stream.
    /// </summary>
    /// <param name="nContextId">The context id.</param>
    void OnEventEndOfStream(ulong nContextId);

    /// <summary>
    /// Occurs when the format of the received video is not recognised.
    /// </summary>
    /// <param name="nContextId">The context id.</param>
    void OnEventUnsupportedFormat(ulong nContextId);

    /// <summary>
    /// Occurs when a new video frame is received.
    /// </summary>
    /// <param name="aFrameBytes">The frame decoded bytes.</param>
    /// <param name="format">The original frame format.</param>
    /// <param name="timeStamp">The frame's timestamp in epoch format.</param>
    /// <param name="width">The frame's width in pixel.</param>
    /// <param name="height">The frame's height in pixel.</param>
    void HandleNewVideoFrame(byte[] aFrameBytes, VideoFormat format, ulong timeStamp, int width, int height);

    /// <summary>
    /// Occurs when the vass sends an audio frame
    /// </summary>
    /// <param name="aFrameBytes">The decoded audio bytes.</param>
    /// <param name="sampleRate">The audio sampling rate.</param>
    /// <param name="timeStamp">The frame' timestamp in epoch format.</param>
    void HandleNewAudioFrame(byte[] aFrameBytes, int sampleRate, ulong timeStamp);
  }
}
