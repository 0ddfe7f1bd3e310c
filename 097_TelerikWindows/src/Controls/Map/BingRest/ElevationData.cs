namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Elevations of points or of an area.
    /// </summary>
    [DataContract(Name = "ElevationData", Namespace = Resource.ServiceNamespace)]
    public class ElevationData : Resource
    {
    }
}
