namespace Telerik.Charting
{
    /// <summary>
    /// Represents a data-point with XYZ values.
    /// </summary>
    public class SurfaceDataPoint3D : XyzDataPoint3D
    {
    }
}
