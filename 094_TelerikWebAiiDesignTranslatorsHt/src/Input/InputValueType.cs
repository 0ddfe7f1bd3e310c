/*
 * Declares four input value kinds, Value through TextBoxValue, valued 0 to 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.Input
{
    public enum InputValueType
    {
        Value,
        EditValue,
        DisplayValue,
        TextBoxValue
    }
}
