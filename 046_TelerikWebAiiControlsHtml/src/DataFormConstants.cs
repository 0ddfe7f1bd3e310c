/*
 * Holds the data form key and a class prefix that ends in an underscore.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class DataFormConstants
    {
        public const string CssRadDataForm = "RadDataForm_";

        public const string DataFormKey = "RadDataForm";
    }
}
