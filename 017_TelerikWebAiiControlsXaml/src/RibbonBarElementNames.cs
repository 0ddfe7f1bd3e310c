namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Named elements (via x:Name or Name attributes) in RadRibbonBar
    ///<para>Note: You can use these property names with <see cref="M:ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement.GetCustomProperty">GetCustomProperty</see> or <see cref="M:ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement.Find.ByName(System.String)">Find.ByName()</see> methods to locate these objects.</para>
    /// </summary>
    public static class RibbonBarElementNames
    {
        /// <summary>
        /// PART_ActualWindowTitle (WindowTitle)
        /// </summary>
        public const string WindowTitleName = "PART_ActualWindowTitle";

        /// <summary>
        /// Title (TextBlock)
        /// </summary>
        public const string WindowTitleTextName = "Title";

        /// <summary>
        /// Divider (TextBlock)
        /// </summary>
        public const string WindowTitleDividerTextName = "Divider";

        /// <summary>
        /// ApplicationName (TextBlock)
        /// </summary>
        public const string WindowTitleApplicationTextName = "ApplicationName";

        /// <summary>
        /// ApplicationButton
        /// </summary>
	    public const string ApplicationDropDownButtonName = "ApplicationButton";

        /// <summary>
        /// TitleAligner (Grid)
        /// </summary>
        public const string TitleAlignerName = "TitleAligner";

        /// <summary>
        /// TabControl
        /// </summary>
        public const string TabControlName = "TabControl";

        /// <summary>
        /// HelpButton
        /// </summary>
        public const string HelpButtonName = "HelpButton";

        /// <summary>
        /// TabContentHost
        /// </summary>
        public const string TabContentHostName = "TabContentHost";

        /// <summary>
        /// TabContentPopup (Popup)
        /// </summary>
        public const string TabContentPopupName = "TabContentPopup";

        /// <summary>
        /// Tray (Border)
        /// </summary>
        public const string GroupTrayName = "Tray";

        /// <summary>
        /// DialogLauncher
        /// </summary>
        public const string GroupDialogLauncherName = "DialogLauncher";

        /// <summary>
        /// textRow1
        /// </summary>
        public const string ButtonTextRow1Name = "textRow1";

        /// <summary>
        /// textRow2
        /// </summary>
        public const string ButtonTextRow2Name = "textRow2";

        /// <summary>
        /// Image
        /// </summary>
        public const string ButtonImageName = "Image";
    }
}
