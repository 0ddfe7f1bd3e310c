namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Core;

    /// <summary>
    /// The frame node of the elements tree: the frame of a page that holds the elements below it.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class Frame : ContainerNodeData
    {
        public Frame(FrameInfo frameInfo)
        {
            FrameInfo = frameInfo;
            FriendlyName = frameInfo == null ? null : (string.IsNullOrEmpty(frameInfo.Name) ? frameInfo.Id : frameInfo.Name);
        }

        /// <summary>
        /// How the frame is found in its page.
        /// </summary>
        [DataMember]
        public FrameInfo FrameInfo { get; private set; }

        public override int Kind
        {
            get { return (int)NodeKind.Frame; }
        }

        /// <summary>
        /// Frames are told apart by id, name, source and index.
        /// </summary>
        public override string GetUniqueKey()
        {
            return FrameInfo == null ? string.Empty : string.Join("|", FrameInfo.Id, FrameInfo.Name, FrameInfo.Src, FrameInfo.Index.ToString());
        }
    }
}
