using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI.TestVisualizer
{
    /// <summary>
    /// The breadcrumb's commands: DrillUpData goes back to the level of the crumb given as the parameter.
    /// </summary>
    public static class BreadCrumbCommands
    {
        public static readonly RoutedUICommand DrillUpData = new RoutedUICommand("Drill Up", "DrillUpData", typeof(BreadCrumbCommands));
    }
}
