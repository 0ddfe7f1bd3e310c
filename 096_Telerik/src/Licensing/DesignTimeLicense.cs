namespace Telerik.Licensing
{
    using System.ComponentModel;

    internal class DesignTimeLicense : License, ISerialKeyLicense
    {
        private readonly string key;

        // CTORs
        internal DesignTimeLicense(ILicenseKey licenseKey)
        {
            // The key text is copied once here, and a null licenseKey throws.
            this.key = licenseKey.Key;
        }

        public override string LicenseKey
        {
            get
            {
                return this.key;
            }
        }

        /// <summary>
        /// Sealed, so derived types such as RuntimeLicense add cleanup by overriding Dispose(bool).
        /// </summary>
        public sealed override void Dispose()
        {
            this.Dispose(true);
        }

        // FACTORY METHODS //
        internal static DesignTimeLicense CreateDesigntimeLicense(ILicenseKey key)
        {
            return new DesignTimeLicense(key);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
