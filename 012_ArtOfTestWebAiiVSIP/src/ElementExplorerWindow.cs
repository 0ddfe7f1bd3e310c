namespace ArtOfTest.WebAiiVSIP
{
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Shell;
    using ArtOfTest.WebAii.Design;

    /// <summary>
    /// Tool window pane for the elements explorer (the package's command 260 and EnsureAllWindowsAreShowing open
    /// it): it hosts the orchestrator's single elements explorer, which the orchestrator makes on first use.
    /// </summary>
    [Guid(GuidList.ElementExplorerWindowGuidString)]
    class ElementExplorerWindow : ToolWindowPane
    {
        public ElementExplorerWindow()
            : base(null)
        {
            this.Caption = Resources_VS2010.ElementExplorerWindowTitle;
            this.BitmapResourceID = 300;
            this.BitmapIndex = 0;

            this.Content = Orchestrator.Current.ElementsExplorer;
        }
    }
}
