namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.ComponentModel;

    /// <summary>
    /// Represents a control that implements a time picker. It allows the user to select
    /// a specific time and provides a number of methods for dynamic adjusting of the time.
    /// </summary>
    /// <remarks>
    /// RadTimePicker supports different input modes. The input mode can be set from the
    /// InputMode property.
    /// </remarks>
    /// <seealso cref="RadDateTimePicker" />
    [LicenseProvider(typeof(Telerik.Licensing.TelerikLicenseProvider))]
    [Themable]
    [TelerikToolboxCategory("Input")]
    public class RadTimePicker : RadDateTimePicker
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadTimePicker"/> class.
        /// </summary>
        public RadTimePicker()
        {
            // The license check runs before InputMode is set, so an unlicensed instance fails
            // before being configured as a time picker.
            TelerikLicense.Verify(this);
            // Only the input mode differs from RadDateTimePicker; everything else is inherited.
            this.InputMode = InputMode.TimePicker;
        }
    }
}
