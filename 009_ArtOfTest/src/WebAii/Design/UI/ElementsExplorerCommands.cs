using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The commands of the element explorer (its tool bar, context menu and keys), which its controller checks and runs.
    /// </summary>
    public static class ElementsExplorerCommands
    {
        /// <summary>
        /// This command is used to edit the selected element's find expression
        /// </summary>
        public static readonly RoutedUICommand EditElement = new RoutedUICommand(
            string.Empty,
            "EditElement",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to edit the selected element against the live page or application
        /// </summary>
        public static readonly RoutedUICommand EditInLive = new RoutedUICommand(
            string.Empty,
            "EditInLive",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to delete the selected element or folder
        /// </summary>
        public static readonly RoutedUICommand Delete = new RoutedUICommand(
            string.Empty,
            "Delete",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to rename the selected element
        /// </summary>
        public static readonly RoutedUICommand Rename = new RoutedUICommand(
            string.Empty,
            "Rename",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to show the selected node's properties
        /// </summary>
        public static readonly RoutedUICommand Properties = new RoutedUICommand(
            string.Empty,
            "Properties",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to list the tests and steps that use the selected element
        /// </summary>
        public static readonly RoutedUICommand UsedBy = new RoutedUICommand(
            string.Empty,
            "UsedBy",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to validate the selected elements against the connected page or application
        /// </summary>
        public static readonly RoutedUICommand Validate = new RoutedUICommand(
            string.Empty,
            "Validate",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to show why the selected element failed its validation
        /// </summary>
        public static readonly RoutedUICommand ViewError = new RoutedUICommand(
            string.Empty,
            "ViewError",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to locate the selected element in the DOM explorer
        /// </summary>
        public static readonly RoutedUICommand LocateInDom = new RoutedUICommand(
            string.Empty,
            "LocateInDom",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to locate the selected element in the visual tree
        /// </summary>
        public static readonly RoutedUICommand LocateInVisualTree = new RoutedUICommand(
            string.Empty,
            "LocateInVisualTree",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to load the selected page in the recorder
        /// </summary>
        public static readonly RoutedUICommand LoadPage = new RoutedUICommand(
            string.Empty,
            "LoadPage",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to load the selected application in the recorder
        /// </summary>
        public static readonly RoutedUICommand LoadApplication = new RoutedUICommand(
            string.Empty,
            "LoadApplication",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to refresh the elements tree
        /// </summary>
        public static readonly RoutedUICommand Refresh = new RoutedUICommand(
            string.Empty,
            "Refresh",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to sort the elements by name (ascending, descending, none)
        /// </summary>
        public static readonly RoutedUICommand Sort = new RoutedUICommand(
            string.Empty,
            "Sort",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to expand or collapse all the elements
        /// </summary>
        public static readonly RoutedUICommand ExpandCollapse = new RoutedUICommand(
            string.Empty,
            "ExpandCollapse",
            typeof(ElementsExplorerCommands));

        /// <summary>
        /// This command is used to mark anew the elements that the active test uses (the filter by test)
        /// </summary>
        public static readonly RoutedUICommand FilterByActiveTest = new RoutedUICommand(
            string.Empty,
            "FilterByActiveTest",
            typeof(ElementsExplorerCommands));
    }
}
