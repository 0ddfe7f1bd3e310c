namespace Telerik.WebAii.Controls.Xaml.RibbonBar
{
    /// <summary>
    /// Each value is the exact name of an element in the ribbon templates, and tests find those
    /// elements by exact match, so the two must stay equal. Because the members are const, callers
    /// compile the strings in and see a change only after they are rebuilt. Short generic names
    /// such as "Title", "Image", "Divider" and "Tray" are repeated in every button, group or title,
    /// so a search should start from the owning ribbon element to reach the intended one. The text
    /// rows and the image are found inside a single RadRibbonButton, and the tray and dialog
    /// launcher inside a single RadRibbonGroup.
    /// </summary>
    public static class RibbonBarElementNames
    {
        /// <summary>
        /// The window title element.
        /// </summary>
        public const string WindowTitleName = "PART_ActualWindowTitle";

        /// <summary>
        /// The part of the window title the renders the title.
        /// </summary>
        public const string WindowTitleTextName = "Title";

        /// <summary>
        /// The part of the window title the renders the divider in the title.
        /// </summary>
        public const string WindowTitleDividerTextName = "Divider";

        /// <summary>
        /// The part of the window title the renders the application name.
        /// </summary>
        public const string WindowTitleApplicationTextName = "ApplicationName";

        /// <summary>
        /// The Application drop down button.
        /// </summary>
        public const string ApplicationDropDownButtonName = "ApplicationButton";

        /// <summary>
        /// The part of the window title aligner.
        /// </summary>
        public const string TitleAlignerName = "TitleAligner";

        /// <summary>
        /// The RadTabControl.
        /// </summary>
        public const string TabControlName = "TabControl";

        /// <summary>
        /// The help button.
        /// </summary>
        public const string HelpButtonName = "HelpButton";

        /// <summary>
        /// The part of the tab control that hosts the tab items.
        /// </summary>
        public const string TabContentHostName = "TabContentHost";

        /// <summary>
        /// The popup that opens the RadRibbonGroup items in compact mode.
        /// </summary>
        public const string TabContentPopupName = "TabContentPopup";

        /// <summary>
        /// The part of the RadRibonGroup that hosts the group items.
        /// </summary>
        public const string GroupTrayName = "Tray";

        /// <summary>
        /// The part of the RadRibonGroup that hosts the dialog launcher.
        /// </summary>
        public const string GroupDialogLauncherName = "DialogLauncher";

        /// <summary>
        /// The part of the RadRibbonButton that has the first row of the text.
        /// </summary>
        public const string ButtonTextRow1Name = "textRow1";

        /// <summary>
        /// The part of the RadRibbonButton that has the second row of the text.
        /// </summary>
        public const string ButtonTextRow2Name = "textRow2";

        /// <summary>
        /// The part of the RadRibbonButton that hosts the image.
        /// </summary>
        public const string ButtonImageName = "Image";
    }
}
