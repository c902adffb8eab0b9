namespace Valnebex.Web.Silverlight.Core.Streams.Audio
{
  /// <summary>
  /// The Frame that will be passed through as audio data
  /// </summary>
  public class AudioFrame : Frame
  {
    /// <summary>
    /// Gets or sets the rate at which this audio data is sampled us samples per second
    /// </summary>
    public int SampleRate { get; set; }
  }
}
