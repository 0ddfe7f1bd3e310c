namespace Telerik.Licensing
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Provides a <see cref="T:System.ComponentModel.License">license</see> for a specified component.
    /// At design time a design time license is created for the component and its usage is recorded; 
    /// otherwise the license key is extracted from the license context. If anything fails, a default license is returned.
    /// </summary>
    /// <seealso cref="T:System.ComponentModel.LicenseProvider" />
    internal class TelerikLicenseProvider : LicenseProvider
    {        
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            // Set before the try, so any failure still yields a DefaultLicense.
            ILicenseKey licenseKey = new DefaultKey();

            try
            {
                var licenseContextData = new LicenseContextData(context, type, allowExceptions);
                var licenseContext = new LicenseContextManager(licenseContextData); 

                switch (context.UsageMode)
                {
                    case LicenseUsageMode.Designtime:
                        // Assigned before saving, so if SaveLicenseKey or AddForProcessing throws,
                        // a design-time license is still returned.
                        licenseKey = new DesignTimeKey();

                        licenseContext.SaveLicenseKey(type, licenseKey);
                        CallHomeHelper.AddForProcessing(type);
                        break;

                    // Runtime and every other mode share the extraction path. A null key from it
                    // ends in a DefaultLicense.
                    case LicenseUsageMode.Runtime:

                    default:
                        licenseKey = licenseContext.ExtractLicenseKey(type);
                        break;
                }
            }
            catch (Exception)
            {                
            }

            return LicenseFactory.CreateLicense(licenseKey);
        }
    }
}
