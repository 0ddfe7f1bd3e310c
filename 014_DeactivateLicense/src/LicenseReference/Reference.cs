namespace DeactivateLicense.LicenseReference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.vendor.example/", ConfigurationName="LicenseReference.LicenseSoap")]
    public interface LicenseSoap {
        
        [OperationContractAttribute(Action="http://www.vendor.example/DeactivateLicense", ReplyAction="*")]
        DeactivateLicenseResponse DeactivateLicense(DeactivateLicenseRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class LicenseSoapClient : System.ServiceModel.ClientBase<LicenseSoap>, LicenseSoap {
        
        public LicenseSoapClient() {
        }
        
        public LicenseSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicenseSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeactivateLicenseResponse LicenseSoap.DeactivateLicense(DeactivateLicenseRequest request) {
            return base.Channel.DeactivateLicense(request);
        }
        
        public string DeactivateLicense(string activationKey, System.DateTime issueDate) {
            DeactivateLicenseRequest inValue = new DeactivateLicenseRequest();
            inValue.Body = new DeactivateLicenseRequestBody();
            inValue.Body.activationKey = activationKey;
            inValue.Body.issueDate = issueDate;
            DeactivateLicenseResponse retVal = ((LicenseSoap)(this)).DeactivateLicense(inValue);
            return retVal.Body.DeactivateLicenseResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(IsWrapped=false)]
    public partial class DeactivateLicenseRequest {
        
        [MessageBodyMemberAttribute(Name="DeactivateLicense", Namespace="http://www.vendor.example/", Order=0)]
        public DeactivateLicenseRequestBody Body;
        
        public DeactivateLicenseRequest() {
        }
        
        public DeactivateLicenseRequest(DeactivateLicenseRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(IsWrapped=false)]
    public partial class DeactivateLicenseResponse {
        
        [MessageBodyMemberAttribute(Name="DeactivateLicenseResponse", Namespace="http://www.vendor.example/", Order=0)]
        public DeactivateLicenseResponseBody Body;
        
        public DeactivateLicenseResponse() {
        }
        
        public DeactivateLicenseResponse(DeactivateLicenseResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Namespace="http://www.vendor.example/")]
    public partial class DeactivateLicenseRequestBody {
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string activationKey;
        
        [DataMemberAttribute(Order=1)]
        public System.DateTime issueDate;
        
        public DeactivateLicenseRequestBody() {
        }
        
        public DeactivateLicenseRequestBody(string activationKey, System.DateTime issueDate) {
            this.activationKey = activationKey;
            this.issueDate = issueDate;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Namespace="http://www.vendor.example/")]
    public partial class DeactivateLicenseResponseBody {
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string DeactivateLicenseResult;
        
        public DeactivateLicenseResponseBody() {
        }
        
        public DeactivateLicenseResponseBody(string DeactivateLicenseResult) {
            this.DeactivateLicenseResult = DeactivateLicenseResult;
        }
    }
}
