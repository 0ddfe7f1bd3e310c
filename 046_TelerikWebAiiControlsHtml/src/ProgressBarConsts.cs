/*
 * Holds one CSS class name constant, which is compiled into each caller as a const.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class ProgressBarConsts
    {
        public const string CssRadProgressBar = "RadProgressBar";
    }
}
