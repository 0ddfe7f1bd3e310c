namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// Kinds of project model node data (INodeData.Kind) beyond the page, frame and region kinds
    /// of NodeKind.
    /// </summary>
    public static class ProjectModelNodeKind
    {
        /// <summary>
        /// An element located by find expressions.
        /// </summary>
        public const int ElementNode = (int)NodeKind.TargetElement;

        /// <summary>
        /// An element of a visual test model: it stands alone, without the page, frame and region
        /// chain of an HTML element.
        /// </summary>
        public const int VisualTestModelNode = (int)NodeKind.WPFFrame + 1;
    }
}
