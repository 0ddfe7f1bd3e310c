/*
 * Names tree view item parts (expander, header row, header and items host) plus the check box and
 * radio button elements.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class TreeViewElementNames
    {
        public const string ItemExpanderName = "Expander";
        public const string ItemHeaderRowName = "HeaderRow";
        public const string ItemHeaderName = "Header";
        public const string ItemHostName = "ItemsHost";
        public const string CheckBoxName = "CheckBoxElement";
        public const string RadioButtonName = "RadioButtonElement";
    }
}
