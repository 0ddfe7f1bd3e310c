using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI.OutputPanel
{
    /// <summary>
    /// Commands of the output panel; the panel's view binds them.
    /// </summary>
    public static class OutputPanelCommands
    {
        /// <summary>
        /// Adds an information line to a category of the panel; its parameter is a Tuple of the message and its
        /// OutputCategory.
        /// </summary>
        public static readonly RoutedUICommand SetInfoOutput = new RoutedUICommand("Set Info Output", "SetInfoOutput", typeof(OutputPanelCommands));
    }
}
