namespace Telerik.Licensing
{
    using System;

    /// <summary>
    /// Reads and writes license keys through the license context of a GetLicense call: at design
    /// time the key is saved into the context (and so into the application's licenses resource),
    /// at run time it is read back from there. No saved key gives null.
    /// </summary>
    internal class LicenseContextManager
    {
        private readonly ILicenseContextData data;

        public LicenseContextManager(ILicenseContextData data)
        {
            this.data = data;
        }

        public void SaveLicenseKey(Type type, ILicenseKey key)
        {
            this.data.Context.SetSavedLicenseKey(type, key.Key);
        }

        public ILicenseKey ExtractLicenseKey(Type type)
        {
            string key = this.data.Context.GetSavedLicenseKey(type, null);
            return key != null ? new RuntimeKey(key) : null;
        }
    }
}
