namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// How a map provider's imagery is projected from the earth onto the plane.
    /// </summary>
    public interface ISpatialReference
    {
    }
}
