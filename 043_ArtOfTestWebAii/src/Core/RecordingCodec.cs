namespace ArtOfTest.WebAii.Core
{
  /// <summary>
  /// video encoder format, must respect sorting and count
  /// </summary>
  public enum RecordingCodec
  {
    /// <summary>
    /// Explicit values pin each codec to its number, so XVID stays 2 even if lines move.
    /// </summary>
    MJPEG = 0,
    X264 = 1,
    XVID = 2
  }
}
