namespace Telerik.Licensing
{
    using System.ComponentModel;

    /// <summary>
    /// Fallback license. LicenseKey is always the fixed default text, and the key passed to the
    /// constructor is not stored.
    /// </summary>
    internal class DefaultLicense : License, ISerialKeyLicense
    {
        private const string DefaultLicenseKey = "default@welmerel.com";

        internal DefaultLicense(ILicenseKey key)
        {
        }

        public override string LicenseKey
        {
            get
            {
                return DefaultLicense.DefaultLicenseKey;
            }
        }

        /// <summary>
        /// Sealed, so subclasses add cleanup by overriding Dispose(bool).
        /// </summary>
        public sealed override void Dispose()
        {
            this.Dispose(true);
        }

        // FACTORY METHODS //
        internal static DefaultLicense CreateDefaultLicense(ILicenseKey key)
        {
            return new DefaultLicense(key);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
