namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using ArtOfTest.Common.Design.ProjectModel;

    /// <summary>
    /// The kinds (INodeData.Kind) by which the element explorer tells its rows apart: the hosts that a recorder
    /// connects to (a browser's page, a WPF application) and the elements under them. The element kinds are those
    /// that ElementNode.GetElementDescriptor resolves to a descriptor (an element located by its own find
    /// expression, by its XPath, or by a find pattern); no node data of this model is a folder, so that kind stays
    /// clear of NodeKind's and NodeKindSpecial's values.
    /// </summary>
    public static class NodeDataKind
    {
        /// <summary>
        /// The page of a browser (its node data is a PageUri).
        /// </summary>
        public const int Browser = (int)NodeKind.PageUri;

        /// <summary>
        /// A WPF application (its node data is a WpfAppNode).
        /// </summary>
        public const int WpfApplication = (int)NodeKind.WpfApplication;

        /// <summary>
        /// The host that a WPF element's recorder reports as its active node: the element's application
        /// (callers read its node data as a WpfAppNode).
        /// </summary>
        public const int Parent = (int)NodeKind.WpfApplication;

        /// <summary>
        /// An element located by its own find expression.
        /// </summary>
        public const int Independent = (int)NodeKind.TargetElement;

        /// <summary>
        /// An element located by its XPath within its page.
        /// </summary>
        public const int Dependent = (int)NodeKind.XPath;

        /// <summary>
        /// An element located by a find pattern.
        /// </summary>
        public const int Parameterized = (int)NodeKind.Find;

        /// <summary>
        /// A folder of elements.
        /// </summary>
        public const int Folder = 200;
    }
}
