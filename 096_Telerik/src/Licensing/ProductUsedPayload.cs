namespace Telerik.Licensing
{
    using System;

    /// <summary>
    /// Property names become JSON field names, so renaming one changes what the metrics service
    /// receives.
    /// </summary>
    internal class ProductUsedPayload
    {
        /// <summary>
        /// Created once per AppDomain and shared by every payload, including ComponentUsedPayload.
        /// </summary>
        private static readonly string sessionIdToken = Guid.NewGuid().ToString();

        private const string EventType = "ProductUsed";
        private const string SourceType = "Licenser";

        public ProductUsedPayload(Type type, string machineId, ProductType productType)
        {
            var productInfo = ProductInfo.GetProductInfo(type, productType);
      
            this.Type = ProductUsedPayload.EventType;
            this.Source = ProductUsedPayload.SourceType;
            this.SessionId = ProductUsedPayload.sessionIdToken;
            // Round-trip UTC format, ending in "Z".
            this.TimeStamp = DateTime.UtcNow.ToString("o");
            this.MachineId = machineId;
            this.ProductName = productInfo.ProductName;
            this.ProductVersion = productInfo.Version;              
            this.ProductCode = "RCWPF";
            // Serialized as a quoted integer.
            this.ProductType = productInfo.ProductType;

            // Null when the version lookup finds nothing.
            this.DteVersion = Telerik.Windows.Controls.Licensing.LicenseTracker.CallHomeHelper.VisualStudioHelper.Version;            
        }

        public string Type
        {
            get;
            set;
        }

        public string Source
        {
            get;
            set;
        }

        public string SessionId
        {
            get;
            set;
        }

        public string TimeStamp
        {
            get;
            set;
        }

        public string MachineId
        {
            get;
            set;
        }

        public string ProductName
        {
            get;
            set;
        }

        public string ProductVersion
        {
            get;
            set;
        }

        public string ProductCode
        {
            get;
            set;
        }

        public string DteVersion
        {
            get;
            set;
        }

        public ProductType ProductType
        {
            get;
            set;
        }
    }
}
