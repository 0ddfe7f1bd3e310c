namespace Telerik.Windows.Controls
{
    using System.ComponentModel;

    /// <summary>
    /// The license check that each licensed control runs when it is created: the control type's
    /// license provider (named by its LicenseProvider attribute) is asked for a license.
    /// </summary>
    internal static class TelerikLicense
    {
        internal static void Verify(object control)
        {
            License license = LicenseManager.Validate(control.GetType(), control);
            if (license != null)
            {
                license.Dispose();
            }
        }
    }
}
