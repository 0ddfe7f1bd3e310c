namespace ArtOfTest.Licensing.ActivationService {
    
    
    /// <summary>
    /// Products.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Products", Namespace="http://schemas.datacontract.org/2004/07/ArtOfTest.Licensing.ActivationServic" +
        "e")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum Products : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebAiiDesignCanvasMachineV11 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebAiiDesignCanvasServerV11 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebAiiDesignCanvasMachineV2 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebAiiDesignCanvasServerV2 = 4,
    }
    
    
    /// <summary>
    /// IActivations
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ActivationService.IActivations")]
    public interface IActivations {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/IssueActivationKey", ReplyAction="http://tempuri.org/IActivations/IssueActivationKeyResponse")]
        string IssueActivationKey(ProductLicense[] products, Customer customer, System.DateTime issueDate, System.DateTime expireDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/ActivateProduct", ReplyAction="http://tempuri.org/IActivations/ActivateProductResponse")]
        bool ActivateProduct(out string errorMessage, out string activationID, string machineID, string activationKey, int productID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/DeactivateLicense", ReplyAction="http://tempuri.org/IActivations/DeactivateLicenseResponse")]
        bool DeactivateLicense(string activationID, string machineID, string activationKey, int productID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/AddSubsequentPurchase", ReplyAction="http://tempuri.org/IActivations/AddSubsequentPurchaseResponse")]
        bool AddSubsequentPurchase(string activationKey, int productID, int additionLicenseCount, System.DateTime dateOfPurchase);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/ActivateManualRequestLicense", ReplyAction="http://tempuri.org/IActivations/ActivateManualRequestLicenseResponse")]
        string ActivateManualRequestLicense(out string error, string manualActivationRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/IsLicenseDisabled", ReplyAction="http://tempuri.org/IActivations/IsLicenseDisabledResponse")]
        bool IsLicenseDisabled(string activationKey, int productID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/GetActivationKeyByUniqueIdentifier", ReplyAction="http://tempuri.org/IActivations/GetActivationKeyByUniqueIdentifierResponse")]
        string GetActivationKeyByUniqueIdentifier(string uniqueIdentifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/GetActivationKeyByEmailAddress", ReplyAction="http://tempuri.org/IActivations/GetActivationKeyByEmailAddressResponse")]
        string GetActivationKeyByEmailAddress(string emailAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/GetCustomerByActivationKey", ReplyAction="http://tempuri.org/IActivations/GetCustomerByActivationKeyResponse")]
        Customer GetCustomerByActivationKey(string activationKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/UpdateCustomerData", ReplyAction="http://tempuri.org/IActivations/UpdateCustomerDataResponse")]
        bool UpdateCustomerData(Customer customer, string activationKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/RenewSubscription", ReplyAction="http://tempuri.org/IActivations/RenewSubscriptionResponse")]
        bool RenewSubscription(string activationKey, int productId, int count, System.DateTime previousSubscriptionExpirationDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/GetActivationsRemaining", ReplyAction="http://tempuri.org/IActivations/GetActivationsRemainingResponse")]
        bool GetActivationsRemaining(out int issuedCount, out int activatedCount, out int notActivatedCount, string activationKey, int productID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/DeactivateLicenseManual", ReplyAction="http://tempuri.org/IActivations/DeactivateLicenseManualResponse")]
        bool DeactivateLicenseManual(string activationKey, int productID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivations/ExtendTrial", ReplyAction="http://tempuri.org/IActivations/ExtendTrialResponse")]
        bool ExtendTrial(string emailAddress, int productId, int days);
    }
}
