/*
 * Holds the class names and find rules for the Telerik Blazor numeric text box. The input, arrow
 * and valid-state names differ between releases before and from R32021. The container rules
 * require both k-numerictextbox and telerik-blazor, while each single-rule string is passed
 * directly to Find.ByExpression.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.NumericTextBox
{
    public class TelerikBlazorNumericTextBoxConstants
    {
        public const string Name = "TelerikBlazorNumericTextBox";

        public static string[] FindExpression = new string[]
            {
                "class=~k-numerictextbox",
                "class=~telerik-blazor"
            };
        /// <summary>
        /// Used before R32021; the R32021-prefixed rules below take over from that release.
        /// </summary>
        public const string InputFindExpression = "class=~k-input-inner";
        public const string UpArrowFindExpression = "class=~k-spinner-increase";
        public const string DownArrowFindExpression = "class=~k-spinner-decrease";

        public const string CssUpArrowClass = "k-i-arrow-n";
        public const string CssDownArrowClass = "k-i-arrow-s";

        public const string ValidationFindExpression = "class=~k-valid";
        public const string CssValidStateClass = "k-valid";
        public const string R32021CssValidStateClass = "k-state-valid";

        /// <summary>
        /// Because "=~" is a partial match, k-input also matches an element whose class is
        /// k-input-inner, and the first match found is used.
        /// </summary>
        public const string R32021InputFindExpression = "class=~k-input";
        public const string R32021UpArrowFindExpression = "class=~k-link-increase";
        public const string R32021DownArrowFindExpression = "class=~k-link-decrease";
    }
}
