namespace Telerik.Licensing
{
    /// <summary>
    /// Same text as DefaultLicense.DefaultLicenseKey. IsValid accepts it unconditionally.
    /// </summary>
    internal class DefaultKey : ILicenseKey
    {
        public DefaultKey()
        {            
            this.Key = "default@welmerel.com";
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
