namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Contains string constants related to XmlHttpPanel control.
    /// </summary>
    public static class XmlHttpPanelConstants
    {
        /// <summary>
        /// The string to use in RadXmlHttpPanel.GetControl method to retrieve instance of RadXmlHttpPanel
        /// </summary>
        public const string XmlHttpPanelKey = @"XmlHttpPanel";

        /// <summary>
        /// css class
        /// </summary>
        public const string ClassRadXmlHttpPanel = @"RadXmlHttpPanel";
    }
}
