namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// The kinds of node in an element's branch (ElementNode.NodeData.Kind) that the elements provider
    /// treats apart when it matches extracted elements: the kinds the elements tree has keep NodeKind's
    /// numbers; the find dialog and the pop-up window follow NodeKind's last kind.
    /// </summary>
    public enum ElementDescriptorKind
    {
        Frame = NodeKind.Frame,
        Application = NodeKind.SilverlightApp,
        Window = NodeKind.WpfWindow,
        FindDialog = NodeKind.WPFFrame + 1,
        Popup = NodeKind.WPFFrame + 2
    }
}
