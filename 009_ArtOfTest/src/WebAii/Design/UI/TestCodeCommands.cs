/*
 * Declares three routed UI commands with empty text, owned by TestCodeCommands: CodeModified,
 * CodeOutsideModified and TestClassChanged. Elements can raise and handle them through WPF command
 * routing.
 */
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// All custom commands for the TestCodeViewInstance
    /// </summary>
    public static class TestCodeCommands
    {
        public static readonly RoutedUICommand CodeModified = new RoutedUICommand(string.Empty, "CodeModified", typeof(TestCodeCommands));
        public static readonly RoutedUICommand CodeOutsideModified = new RoutedUICommand(string.Empty, "CodeOutsideModified", typeof(TestCodeCommands));
        public static readonly RoutedUICommand TestClassChanged = new RoutedUICommand(string.Empty, "TestClassChanged", typeof(TestCodeCommands));
    }
}
