namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The JSON answer of the Bing Maps REST services: sets of resources, each resource marked with its type.
    /// </summary>
    [DataContract(Namespace = Resource.ServiceNamespace)]
    public class Response
    {
        [DataMember(Name = "resourceSets")]
        public ResourceSet[] ResourceSets { get; set; }
    }
}
