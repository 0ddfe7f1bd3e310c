/*
 * Holds the names, find expressions and CSS classes that the Angular input wrappers use to locate
 * their elements. Where a plain-named member has an R32021-prefixed counterpart,
 * KendoAngularTextBox, KendoAngularNumericTextBox and KendoAngularDatePicker use the plain one
 * when TelerikComponentsVersion is below 10000 and the prefixed one otherwise.
 * KendoAngularTextBoxContainer uses the R32021 input and container expressions in every case. In
 * each array every entry is one condition, where =~ matches contained text and =! excludes a
 * value.
 */
namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Input
{
    public static class KendoAngularInputConstants
    {
        public const string GroupName = "KendoAngularInputs";
        public const string TextBoxName = "KendoAngularTextBox";
        public const string TextBoxContainerName = "KendoAngularTextBoxContainer";
        public const string NumericTextBoxName = "KendoAngularNumericTextBox";
        public const string DatePickerName = "KendoAngularDatePicker";

        /// <summary>
        /// The class=!telerik-blazor condition leaves out inputs that carry that class.
        /// </summary>
        public static string[] TextBoxInputFindExpression = new []{"class=~k-input-inner", "class=!telerik-blazor"};
        public static string[] TextBoxFindExpression = new[] {"tagname=kendo-textbox"};
        public static string[] LabelFindExpression = new[] {"class=~k-label", "tagname=label"};
        /// <summary>
        /// Matches any tag name that contains kendo-numerictextbox.
        /// </summary>
        public static string[] NumericBoxElementFindExpression = new []{"tagname=~kendo-numerictextbox"};
        public static string[] DatePickerElementFindExpression = new[] { "tagname=~kendo-datepicker" };

        public const string NumericTextBoxFindExpression = "class=~k-input";
        public const string CssIncreaseValue = "k-spinner-increase";
        public const string CssDecreaseValue = "k-spinner-decrease";
        public const string CssCalendar = "k-input-button";
        public const string CssCalendarIcon = "k-i-calendar";
        public static string[] DatePickerInputElementFindExpression = new[] { "class=~k-input-inner" };
        public static string[] DatePickerButtonElementFindExpression = new[] { "class=~k-input-button" };
        public const string ToggleCalendarTitle = "Toggle calendar";
        public const string Title = "title";
        public const string CssInputClass = "k-input";
        public const string TextBoxInputClass = "k-input-inner";

        public const string R32021CssIncreaseValue = "k-link-increase";
        public const string R32021CssDecreaseValue = "k-link-decrease";
        public static string[] R32021TextBoxContainerFindExpression = { "tagname=~kendo-textbox-container" };
        public static string[] R32021TextBoxInputFindExpression = { "tagname=input", "class=k-input", "class=!telerik-blazor" };
        /// <summary>
        /// Matches elements whose class contains k-textbox, but excludes span tags and elements
        /// with the telerik-blazor or k-textbox-container class. This keeps the container for
        /// KendoAngularTextBoxContainer.
        /// </summary>
        public static string[] R32021TextBoxFindExpression = { "class=~k-textbox", "tagname=!span", "class=!telerik-blazor", "class=!k-textbox-container" };
        public static string[] R32021DatePickerInputElementFindExpression = new[] {"class=~k-input"};
        public static string[] R32021DatePickerButtonElementFindExpression = new[] {"class=~k-select"};
        public const string R32021CssCalendar = "k-select";
    }
}
