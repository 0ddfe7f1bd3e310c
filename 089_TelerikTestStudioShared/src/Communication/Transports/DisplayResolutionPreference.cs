/*
 * Pairs a target DisplayResolution with a flag saying whether to apply it. It is posted as the
 * body of the process manager's display resolution request.
 */
namespace Telerik.TestStudio.Shared.Communication.Transports
{
  public struct DisplayResolutionPreference
  {
    public DisplayResolutionPreference(bool shouldChangeResolution, DisplayResolution resolution)
      : this()
    {
      this.ShouldChangeResolution = shouldChangeResolution;
      this.Resolution = resolution;
    }

    public bool ShouldChangeResolution { get; set; }

    public DisplayResolution Resolution { get; set; }
  }
}
