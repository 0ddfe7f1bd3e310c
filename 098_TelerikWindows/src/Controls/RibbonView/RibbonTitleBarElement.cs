namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The role of a child of the ribbon's title bar panel.
    /// </summary>
    public enum RibbonTitleBarElement
    {
        QuickAccessToolBar,
        WindowTitle,
        ContextualGroupsPanel
    }
}
