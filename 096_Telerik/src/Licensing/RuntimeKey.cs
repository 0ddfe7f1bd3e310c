namespace Telerik.Licensing
{
    /// <summary>
    /// LicenseFactory turns this key into a RuntimeLicense. IsValid always returns true.
    /// </summary>
    internal class RuntimeKey : ILicenseKey
    {        
        public RuntimeKey(string key)
        {
            this.Key = key;
        }

        public string Key
        {
            get;
            set;
        }

        public bool IsValid()
        {
            return true;
        }
    }
}
