namespace ArtOfTest.Licensing.TrialService {
    
    
    /// <summary>
    /// TrialServiceClient: the WCF client of ITrialService.
    /// </summary>
    internal partial class TrialServiceClient : System.ServiceModel.ClientBase<ITrialService>, ITrialService {
        
        public TrialServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public long GetTrialEndDate(int productId) {
            return base.Channel.GetTrialEndDate(productId);
        }
        
        public bool IsNewTrial(string machineId, int productId) {
            return base.Channel.IsNewTrial(machineId, productId);
        }
        
        public void AddNewTrial(string machineId, int productId, string emailAddress, long trialEndTicks) {
            base.Channel.AddNewTrial(machineId, productId, emailAddress, trialEndTicks);
        }
        
        public int GetTrialDaysRemaining(string machineId, int productId) {
            return base.Channel.GetTrialDaysRemaining(machineId, productId);
        }
        
        public void ExtendTrial(string emailAddress, int productId, int days) {
            base.Channel.ExtendTrial(emailAddress, productId, days);
        }
    }
}
