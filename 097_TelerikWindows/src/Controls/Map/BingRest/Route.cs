namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A route found through waypoints.
    /// </summary>
    [DataContract(Name = "Route", Namespace = Resource.ServiceNamespace)]
    public class Route : Resource
    {
    }
}
