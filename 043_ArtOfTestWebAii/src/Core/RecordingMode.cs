/*
 * Chooses when recording happens; Off is 0 and the default.
 */
namespace ArtOfTest.WebAii.Core
{
  public enum RecordingMode
  {
    Off,
    OnFail,
    Always,
  }
}
