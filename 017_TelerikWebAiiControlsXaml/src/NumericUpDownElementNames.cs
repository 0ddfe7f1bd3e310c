/*
 * Holds the names of the increase and decrease buttons of a numeric up-down control as constants.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    #region Using


    #endregion // Using

    public static class NumericUpDownElementNames
    {
        public const string IncreaseButtonName = "increase";
        public const string DecreaseButtonName = "decrease";
    }
}
