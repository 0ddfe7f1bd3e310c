namespace Telerik.Licensing
{
    using System.ComponentModel;
    static internal class LicenseFactory
    {
        /// <summary>
        /// Picks the license type from the key's runtime type. Any other key, including null,
        /// yields a DefaultLicense.
        /// </summary>
        public static License CreateLicense(ILicenseKey key)
        {
            if (key is DesignTimeKey)
            {
                return DesignTimeLicense.CreateDesigntimeLicense(key);
            }

            if (key is RuntimeKey)
            {
                return RuntimeLicense.CreateRuntimeLicense(key);
            }

            return DefaultLicense.CreateDefaultLicense(key);
        }
    }
}
