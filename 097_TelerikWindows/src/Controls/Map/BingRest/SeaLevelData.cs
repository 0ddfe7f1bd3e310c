namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Geoid offsets (sea level) of points.
    /// </summary>
    [DataContract(Name = "SeaLevelData", Namespace = Resource.ServiceNamespace)]
    public class SeaLevelData : Resource
    {
    }
}
