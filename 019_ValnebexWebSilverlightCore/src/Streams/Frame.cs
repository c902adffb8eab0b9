namespace Valnebex.Web.Silverlight.Core.Streams
{
  /// <summary>
  /// Frame that is streamed from the server
  /// </summary>
  public abstract class Frame
  {
    /// <summary>
    /// Gets or sets an array of bytes from the frame.  The format of the bytes is decided by the
    /// inheriting class.
    /// </summary>
    public byte[] FrameBytes { get; set;}

    /// <summary>
    /// Gets or sets the timestamp of the frame
    /// </summary>
    public ulong Timestamp { get; set; }

    /// <summary>
    /// Gets or sets the cached value of the difference in timestamp from the last frame to this one.
    /// </summary>
    public long DiffFromLastTimestamp { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether we should acknowledge receipt of this frame's data.
    /// </summary>
    public bool IsAckNeeded { get; set; }
  }
}
