namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The resources of an answer.
    /// </summary>
    [DataContract(Namespace = Resource.ServiceNamespace)]
    public class ResourceSet
    {
        [DataMember(Name = "resources")]
        public Resource[] Resources { get; set; }
    }
}
