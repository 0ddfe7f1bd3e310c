/*
 * Holds the drop-down tree key and the id fragment of its embedded tree. It also holds the CSS
 * class names for the control, its popup, slide, icon and input.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadDropDownTree Constants

    public static class DropDownTreeConstants
    {
        public const string DropDownTree = "RadDropDownTree";
        
        public const string DropDownEmbeddedTree = "_EmbeddedTree";

        public const string CssDropDownTree = "RadDropDownTree RadDropDownTree";

        public const string DropDownTreePopup = "rddtPopup rddtPopup";

        public const string CssDropDownTreeSlide = "rddtSlide";
        public const string CssDropDownTreeIcon = "rddtIcon";
        public const string CssDropDownTreeInput = "rddtFakeInput ";
    }

    #endregion
}
