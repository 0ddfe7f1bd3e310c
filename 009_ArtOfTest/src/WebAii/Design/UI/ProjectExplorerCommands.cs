using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The commands of the project explorer (its context menus, toolbar and the IDE's ribbon): each with the text its
    /// menu entry shows. The project explorer's controller handles them.
    /// </summary>
    public static class ProjectExplorerCommands
    {
        public static readonly RoutedUICommand AddExistingCodeFile = new RoutedUICommand(
            "Add existing code file",
            "AddExistingCodeFile",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand AddExistingTest = new RoutedUICommand(
            "Add existing test",
            "AddExistingTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand AddItemToSourceControl = new RoutedUICommand(
            "Add item to source control",
            "AddItemToSourceControl",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand AddTest = new RoutedUICommand(
            "Add test",
            "AddTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand BindProjectToSourceControl = new RoutedUICommand(
            "Bind project to source control",
            "BindProjectToSourceControl",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand BuildAll = new RoutedUICommand(
            "Build all",
            "BuildAll",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand BuildProject = new RoutedUICommand(
            "Build project",
            "BuildProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand CloseProject = new RoutedUICommand(
            "Close project",
            "CloseProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand CopyFolderToClipboard = new RoutedUICommand(
            "Copy",
            "CopyFolderToClipboard",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand CopyTestToClipboard = new RoutedUICommand(
            "Copy",
            "CopyTestToClipboard",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand CreateCodeFile = new RoutedUICommand(
            "Create code file",
            "CreateCodeFile",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand CreateFolder = new RoutedUICommand(
            "Create folder",
            "CreateFolder",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand CreateProject = new RoutedUICommand(
            "Create project",
            "CreateProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand CutFolderToClipboard = new RoutedUICommand(
            "Cut",
            "CutFolderToClipboard",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand CutTestToClipboard = new RoutedUICommand(
            "Cut",
            "CutTestToClipboard",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand DataBindTest = new RoutedUICommand(
            "Data Bind",
            "DataBindTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand DeleteCodeFile = new RoutedUICommand(
            "Delete code file",
            "DeleteCodeFile",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand DeleteFolder = new RoutedUICommand(
            "Delete folder",
            "DeleteFolder",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand DeleteItems = new RoutedUICommand(
            "Delete items",
            "DeleteItems",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand DeleteTest = new RoutedUICommand(
            "Delete test",
            "DeleteTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand EditEmbeddedApiProject = new RoutedUICommand(
            "Edit API Project",
            "EditEmbeddedApiProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand ExcludeFromProject = new RoutedUICommand(
            "Exclude from project",
            "ExcludeFromProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand ImportProjectSettings = new RoutedUICommand(
            "Import project settings",
            "ImportProjectSettings",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand InDevelopment = new RoutedUICommand(
            "Mark In Development",
            "InDevelopment",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand OpenCodeFile = new RoutedUICommand(
            "Open code file",
            "OpenCodeFile",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand OpenElementInEditMode = new RoutedUICommand(
            "Edit Element",
            "OpenElementInEditMode",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand OpenFiles = new RoutedUICommand(
            "Open files",
            "OpenFiles",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand OpenFolderInWindowsExplorer = new RoutedUICommand(
            "Open Folder in Windows Explorer",
            "OpenFolderInWindowsExplorer",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand OpenProject = new RoutedUICommand(
            "Open project",
            "OpenProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand OpenSampleProject = new RoutedUICommand(
            "Open sample project",
            "OpenSampleProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand OpenTest = new RoutedUICommand(
            "Open test",
            "OpenTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand PasteIntoFolder = new RoutedUICommand(
            "Paste",
            "PasteIntoFolder",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand PasteIntoProject = new RoutedUICommand(
            "Paste",
            "PasteIntoProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand PasteIntoTest = new RoutedUICommand(
            "Paste",
            "PasteIntoTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand PreviewTestProperties = new RoutedUICommand(
            "Properties",
            "PreviewTestProperties",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand ProjectSaveAs = new RoutedUICommand(
            "Save Project As",
            "ProjectSaveAs",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand RecordInTest = new RoutedUICommand(
            "Record in test",
            "RecordInTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand RemoveInDevelopment = new RoutedUICommand(
            "Remove In Development",
            "RemoveInDevelopment",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand RenameCodeFile = new RoutedUICommand(
            "Rename code file",
            "RenameCodeFile",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand RenameFolder = new RoutedUICommand(
            "Rename folder",
            "RenameFolder",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand RenameProject = new RoutedUICommand(
            "Rename project",
            "RenameProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand RenameTest = new RoutedUICommand(
            "Rename test",
            "RenameTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand RunTest = new RoutedUICommand(
            "Run test",
            "RunTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand ShowFileInWindowsExplorer = new RoutedUICommand(
            "Show in Windows Explorer",
            "ShowFileInWindowsExplorer",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlCheckOut = new RoutedUICommand(
            "Check out",
            "SourceControlCheckOut",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlCheckin = new RoutedUICommand(
            "Check In",
            "SourceControlCheckin",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlCompare = new RoutedUICommand(
            "Compare",
            "SourceControlCompare",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlDisconnect = new RoutedUICommand(
            "Disconnect",
            "SourceControlDisconnect",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlGetLatestVersion = new RoutedUICommand(
            "Get Latest Version",
            "SourceControlGetLatestVersion",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlGitBranch = new RoutedUICommand(
            "Switch Branch",
            "SourceControlGitBranch",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlGitCommit = new RoutedUICommand(
            "Commit",
            "SourceControlGitCommit",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlGitDiscard = new RoutedUICommand(
            "Discard Changes",
            "SourceControlGitDiscard",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlOpenProject = new RoutedUICommand(
            "Open project",
            "SourceControlOpenProject",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlRemoveBinding = new RoutedUICommand(
            "Remove Source Control Binding",
            "SourceControlRemoveBinding",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlRevert = new RoutedUICommand(
            "Revert",
            "SourceControlRevert",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlTFSCheckIn = new RoutedUICommand(
            "Check In (TFS)",
            "SourceControlTFSCheckIn",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlTFSCheckOut = new RoutedUICommand(
            "Check Out (TFS)",
            "SourceControlTFSCheckOut",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlTFSGetLatest = new RoutedUICommand(
            "Get Latest (TFS)",
            "SourceControlTFSGetLatest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand SourceControlViewHistory = new RoutedUICommand(
            "View History",
            "SourceControlViewHistory",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand UnbindTest = new RoutedUICommand(
            "Remove Data Binding",
            "UnbindTest",
            typeof(ProjectExplorerCommands));

        public static readonly RoutedUICommand UsedByTest = new RoutedUICommand(
            "Used By Tests",
            "UsedByTest",
            typeof(ProjectExplorerCommands));
    }
}
