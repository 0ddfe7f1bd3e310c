/*
 * Declares the kinds of Kendo input widgets and an assembly-internal constant holding the controls
 * version as a dotted four-part string.
 */
using System;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    #region DropDownList

    /// <summary>
    /// Underlying values follow declaration order, starting at zero.
    /// </summary>
    public enum KendoInputControlType
    {
        NumericTextBox,
        DropDownList,
        ComboBox,
        AutoComplete,
        DatePicker,
        TimePicker,
        DateTimePicker,
        MaskedTextBox,
        DateInput,
        TextBox
    }

    #endregion

    internal static class Version
    {
        #region ControlsVersion

        /// <summary>
        /// Holds the version of the controls.
        /// </summary>
        public const string ControlsVersion = "2012.1.322.0";

        #endregion
    }
}
