/*
 * Holds the class name and find-expression arrays that match Telerik Blazor menu links, plus the
 * active-state class names. Each array holds one rule that matches elements whose class contains
 * the given value.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Menu
{
    public class TelerikBlazorMenuLinkConstants
    {
        public const string Name = "TelerikBlazorMenuLink";

        public static string[] BlazorParentExpressions = new string[]
         {
            "class=~telerik-blazor"
         };
        public static string[] MenuItemFindExpressions = new string[]
         {
            "class=~k-menu-item"
         };
        public static string[] LinkFindExpressions = new string[]
         {
            "class=~k-menu-link"
         };

        /// <summary>
        /// Active-state class names: one general and one named for R22022.
        /// </summary>
        public static string ActiveCssClass = "k-active";
        public static string R22022ActiveCssClass = "k-state-active";
    }
}
