namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.ProjectModel;

    /// <summary>
    /// The region node of the elements tree: a region of a page (the browser's Regions, by id).
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class Region : ContainerNodeData
    {
        public Region(string regionId)
        {
            RegionId = regionId;
            FriendlyName = regionId;
        }

        [DataMember]
        public string RegionId { get; private set; }

        public override int Kind
        {
            get { return (int)NodeKind.Region; }
        }

        public override string GetUniqueKey()
        {
            return RegionId ?? string.Empty;
        }
    }
}
