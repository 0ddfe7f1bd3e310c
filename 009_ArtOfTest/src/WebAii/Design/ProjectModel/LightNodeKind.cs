namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The kinds (INodeData.Kind) of the light element nodes whose selection in the element explorer highlights the
    /// element and lists its steps: the nodes that resolve to an element descriptor. Frames in this model are
    /// containers (Frame, FrameSetFrame), which do not resolve to a descriptor, so the frame kind stays clear of the
    /// kinds that node data report.
    /// </summary>
    public static class LightNodeKind
    {
        public const int Element = NodeDataKind.Independent;

        public const int Frame = 201;

        public const int Pattern = NodeDataKind.Parameterized;
    }
}
