using ArtOfTest.Common;

namespace ArtOfTest.Common.Design
{
    #region Command Enums

    /// <summary>
    /// Gets the desktop command type that defines the category of this command
    /// </summary>
    public enum DesktopCommandType
    {
        /// <summary>
        /// No predefined category. 
        /// </summary>
        NotSet = 0,

        /// <summary>
        /// This command performs one-off actions like Delete, Copy, etc, on an element 
        /// (file, folder, library file, etc)
        /// </summary>
        ElementAction = 1,

        /// <summary>
        /// This command performs action on a tab list
        /// </summary>
        TabListAction = 2,

        /// <summary>
        /// This command works with a window dialog when Internet Explorer's main window frame
        /// redirects to a window without menu and toolbar such as download window when clicking on link to a pdf file. 
        /// </summary>
        WindowsDialogAction = 3,

        /// <summary>
        /// This command expects certain state from element (existence, entire content, 
        /// copy of the file, content of dialog, RTB, etc)
        /// </summary>
        ElementStateGetter = 4
    }

    /// <summary>
    /// Gets the command category type which categorize a command according to which technology
    /// or part of technology it is associated with. 
    /// </summary>
    public enum CommandCategoryType
    {
        /// <summary>
        /// Commands under this category inherits other category and can be stored in test steps
        /// Example: Can run Javascript on the fly, etc. 
        /// </summary>
        TestStudioCommand = 0,

        /// <summary>
        /// Commands under this category are built for performing desktop actions
        /// </summary>
        DesktopCommand = 1
    }


    #endregion
}
