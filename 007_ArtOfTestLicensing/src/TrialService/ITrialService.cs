namespace ArtOfTest.Licensing.TrialService {
    
    
    /// <summary>
    /// ITrialService
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TrialService.ITrialService")]
    internal interface ITrialService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITrialService/GetTrialEndDate", ReplyAction="http://tempuri.org/ITrialService/GetTrialEndDateResponse")]
        long GetTrialEndDate(int productId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITrialService/IsNewTrial", ReplyAction="http://tempuri.org/ITrialService/IsNewTrialResponse")]
        bool IsNewTrial(string machineId, int productId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITrialService/AddNewTrial", ReplyAction="http://tempuri.org/ITrialService/AddNewTrialResponse")]
        void AddNewTrial(string machineId, int productId, string emailAddress, long trialEndTicks);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITrialService/GetTrialDaysRemaining", ReplyAction="http://tempuri.org/ITrialService/GetTrialDaysRemainingResponse")]
        int GetTrialDaysRemaining(string machineId, int productId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITrialService/ExtendTrial", ReplyAction="http://tempuri.org/ITrialService/ExtendTrialResponse")]
        void ExtendTrial(string emailAddress, int productId, int days);
    }
}
