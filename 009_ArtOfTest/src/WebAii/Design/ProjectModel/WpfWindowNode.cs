namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.ProjectModel;

    /// <summary>
    /// The window node of the elements tree for a WPF application, keyed by the window's caption at recording time.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class WpfWindowNode : ContainerNodeData
    {
        public WpfWindowNode(string caption)
        {
            Caption = caption;
            FriendlyName = caption;
        }

        [DataMember]
        public string Caption { get; private set; }

        public override int Kind
        {
            get { return (int)NodeKind.WpfWindow; }
        }

        public override string GetUniqueKey()
        {
            return Caption ?? string.Empty;
        }
    }
}
