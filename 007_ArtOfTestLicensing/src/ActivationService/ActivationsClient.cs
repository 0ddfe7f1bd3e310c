namespace ArtOfTest.Licensing.ActivationService {
    
    
    /// <summary>
    /// Customer data of the activation service; the wizard sends and reads none of it.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Customer", Namespace="http://schemas.datacontract.org/2004/07/ArtOfTest.Licensing.ActivationService")]
    public partial class Customer {
    }
    
    
    /// <summary>
    /// A product line of an activation key; the wizard sends and reads none of it.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductLicense", Namespace="http://schemas.datacontract.org/2004/07/ArtOfTest.Licensing.ActivationService")]
    public partial class ProductLicense {
    }
    
    
    /// <summary>
    /// ActivationsClient: the WCF client of IActivations.
    /// </summary>
    public partial class ActivationsClient : System.ServiceModel.ClientBase<IActivations>, IActivations {
        
        public ActivationsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string IssueActivationKey(ProductLicense[] products, Customer customer, System.DateTime issueDate, System.DateTime expireDate) {
            return base.Channel.IssueActivationKey(products, customer, issueDate, expireDate);
        }
        
        public bool ActivateProduct(out string errorMessage, out string activationID, string machineID, string activationKey, int productID) {
            return base.Channel.ActivateProduct(out errorMessage, out activationID, machineID, activationKey, productID);
        }
        
        public bool DeactivateLicense(string activationID, string machineID, string activationKey, int productID) {
            return base.Channel.DeactivateLicense(activationID, machineID, activationKey, productID);
        }
        
        public bool AddSubsequentPurchase(string activationKey, int productID, int additionLicenseCount, System.DateTime dateOfPurchase) {
            return base.Channel.AddSubsequentPurchase(activationKey, productID, additionLicenseCount, dateOfPurchase);
        }
        
        public string ActivateManualRequestLicense(out string error, string manualActivationRequest) {
            return base.Channel.ActivateManualRequestLicense(out error, manualActivationRequest);
        }
        
        public bool IsLicenseDisabled(string activationKey, int productID) {
            return base.Channel.IsLicenseDisabled(activationKey, productID);
        }
        
        public string GetActivationKeyByUniqueIdentifier(string uniqueIdentifier) {
            return base.Channel.GetActivationKeyByUniqueIdentifier(uniqueIdentifier);
        }
        
        public string GetActivationKeyByEmailAddress(string emailAddress) {
            return base.Channel.GetActivationKeyByEmailAddress(emailAddress);
        }
        
        public Customer GetCustomerByActivationKey(string activationKey) {
            return base.Channel.GetCustomerByActivationKey(activationKey);
        }
        
        public bool UpdateCustomerData(Customer customer, string activationKey) {
            return base.Channel.UpdateCustomerData(customer, activationKey);
        }
        
        public bool RenewSubscription(string activationKey, int productId, int count, System.DateTime previousSubscriptionExpirationDate) {
            return base.Channel.RenewSubscription(activationKey, productId, count, previousSubscriptionExpirationDate);
        }
        
        public bool GetActivationsRemaining(out int issuedCount, out int activatedCount, out int notActivatedCount, string activationKey, int productID) {
            return base.Channel.GetActivationsRemaining(out issuedCount, out activatedCount, out notActivatedCount, activationKey, productID);
        }
        
        public bool DeactivateLicenseManual(string activationKey, int productID) {
            return base.Channel.DeactivateLicenseManual(activationKey, productID);
        }
        
        public bool ExtendTrial(string emailAddress, int productId, int days) {
            return base.Channel.ExtendTrial(emailAddress, productId, days);
        }
    }
}
