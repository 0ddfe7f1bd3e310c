namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System.IO;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.ProjectModel;

    /// <summary>
    /// The application node of the elements tree for a WPF application: the program that is started to test it.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class WpfAppNode : ContainerNodeData
    {
        public WpfAppNode(string executablePath)
        {
            ExecutablePath = executablePath;
            FriendlyName = string.IsNullOrEmpty(executablePath) ? executablePath : Path.GetFileNameWithoutExtension(executablePath);
        }

        [DataMember]
        public string ExecutablePath { get; private set; }

        public override int Kind
        {
            get { return (int)NodeKind.WpfApplication; }
        }

        public override string GetUniqueKey()
        {
            return ExecutablePath ?? string.Empty;
        }
    }
}
