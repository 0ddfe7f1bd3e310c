namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A resource of an answer; the "__type" mark of the JSON tells which kind it is.
    /// </summary>
    [DataContract(Namespace = Resource.ServiceNamespace)]
    [KnownType(typeof(Location))]
    [KnownType(typeof(Route))]
    [KnownType(typeof(ElevationData))]
    [KnownType(typeof(SeaLevelData))]
    public class Resource
    {
        internal const string ServiceNamespace = "http://schemas.microsoft.com/search/local/ws/rest/v1";
    }
}
