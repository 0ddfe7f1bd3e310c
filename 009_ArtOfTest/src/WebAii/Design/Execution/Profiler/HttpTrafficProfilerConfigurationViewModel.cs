using System.Linq.Expressions;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// View model behind the filter configuration page
    /// </summary>
    internal class HttpTrafficProfilerConfigurationViewModel : Telerik.TestingFramework.ViewModelBase<HttpTrafficProfilerConfigurationViewModel>
    {
        /// <summary>
        /// The view model edits this instance in place by ref, so the caller's configuration object
        /// sees every change.
        /// </summary>
        private HttpTrafficProfilerConfiguration _configuration;

        /// <summary>
        /// Instantiates the view model for the HTTP plugin configuration
        /// </summary>
        /// <param name="configuration"></param>
        public HttpTrafficProfilerConfigurationViewModel(HttpTrafficProfilerConfiguration configuration)
        {
            // When no configuration is given, the view model falls back to a new one with the
            // class defaults (_bIsEnabled true), and the caller holds no reference to it.
            _configuration = configuration ?? new HttpTrafficProfilerConfiguration();
        }

        /// <summary>
        /// Serialize the model to byte array
        /// </summary>
        /// <returns></returns>
        public byte[] Persist()
        {
            // The whole configuration object is serialized, not the view model, so only the two
            // configuration fields end up in the bytes.
            return Telerik.TestingFramework.GeneralUtilities.SerializeToBytes(_configuration);
        }

        /// <summary>
        /// Gets or sets to execlude traffic from external traffic
        /// </summary>
        public bool ExcludeTrafficFromExternalServers
        {
            get
            {
                return _configuration._bExcludeTrafficFromExternalServers;
            }
            set
            {
                // The property raised comes from the expression, so it must name this property for
                // change notifications to reach the bound page.
                base.SetProperty(ref _configuration._bExcludeTrafficFromExternalServers, value, vm => vm.ExcludeTrafficFromExternalServers);
            }
        }

        /// <summary>
        /// Gets or sets if to enable the profiler
        /// </summary>
        public bool IsEnabled
        {
            get { return _configuration._bIsEnabled; }
            // SetProperty writes straight into the configuration's field through ref.
            set { base.SetProperty(ref _configuration._bIsEnabled, value, vm => vm.IsEnabled); }
        }
    }
}
