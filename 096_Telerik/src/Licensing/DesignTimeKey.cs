namespace Telerik.Licensing
{
    /// <summary>
    /// LicenseFactory turns this key into a DesignTimeLicense. IsValid accepts any value, including
    /// an empty one.
    /// </summary>
    internal class DesignTimeKey : ILicenseKey
    {
        public DesignTimeKey()
        {
            this.Key = this.ReadKey();
        }

        public DesignTimeKey(string instalaltionId)
        {
            this.Key = instalaltionId;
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

        private string ReadKey()
        {
            return string.Empty;
        }
    }
}
