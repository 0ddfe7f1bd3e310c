namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// Kinds of element tree nodes beyond NodeKind (INodeData.Kind holds either as an int): the dummy
    /// elements (elements not under any page) and their container. The values stay clear of NodeKind's.
    /// </summary>
    public enum NodeKindSpecial
    {
        DummyElementsRoot = 100,
        DummyElements = 101
    }
}
