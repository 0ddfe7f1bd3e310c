/*
 * Holds a display size as unsigned width and height. ToString prints it as width x height, for
 * example 1920x1080.
 */
namespace Telerik.TestStudio.Shared.Communication.Transports
{
  public struct DisplayResolution
  {
    public DisplayResolution(uint width, uint height) : this()
    {
      this.Width = width;
      this.Height = height;
    }

    public uint Width { get; set; }

    public uint Height { get; set; }

    public override string ToString()
    {
      return $"{Width}x{Height}";
    }
  }
}
