namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A place or address a search found.
    /// </summary>
    [DataContract(Name = "Location", Namespace = Resource.ServiceNamespace)]
    public class Location : Resource
    {
    }
}
