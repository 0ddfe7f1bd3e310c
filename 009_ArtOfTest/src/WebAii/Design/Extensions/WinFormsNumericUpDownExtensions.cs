using System;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.Extensions
{
    /// <summary>
    /// Represents extensions for <see cref="NumericUpDown"/> WinForms control.
    /// </summary>
    internal static class WinFormsNumericUpDownExtensions
    {
        /// <summary>
        /// Sets the numeric value of control.
        /// If value is out of range, sets to min/max value.
        /// </summary>
        /// <param name="numericUpDown"><see cref="NumericUpDown"/> control.</param>
        /// <param name="value">New value to be assigned to control.</param>
        public static void SetValue(this NumericUpDown numericUpDown, double value)
        {
            // Convert.ToDecimal throws OverflowException for NaN, infinities or values outside the
            // decimal range, so the clamp below does not cover them.
            decimal numericValue = Convert.ToDecimal(value);

            if (numericValue < numericUpDown.Minimum)
            {
                numericValue = numericUpDown.Minimum;
            }
            else if (numericValue > numericUpDown.Maximum)
            {
                numericValue = numericUpDown.Maximum;
            }

            // After clamping, setting Value cannot throw ArgumentOutOfRangeException.
            numericUpDown.Value = numericValue;
        }
    }
}
