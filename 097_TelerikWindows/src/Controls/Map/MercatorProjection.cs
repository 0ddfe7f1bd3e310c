namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// The spherical Mercator projection of the tiled web maps.
    /// </summary>
    public class MercatorProjection : ISpatialReference
    {
    }
}
