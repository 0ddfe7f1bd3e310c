using ArtOfTest.WebAii.Messaging.Http;
using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Wraps one HTTP request/response of a profile (an HttpTrafficEvent of its results file) for
    /// the blended view's traffic list, which picks those in the viewing time range.
    /// </summary>
    public class HttpTrafficEventViewModel : ViewModelBase<HttpTrafficEventViewModel>
    {
        private readonly PerformanceProfileViewModel _profileViewModel;
        private readonly HttpTrafficEvent _httpTrafficEvent;

        public HttpTrafficEventViewModel(PerformanceProfileViewModel profileViewModel, HttpTrafficEvent httpTrafficEvent)
        {
            _profileViewModel = profileViewModel;
            _httpTrafficEvent = httpTrafficEvent;
        }

        public PerformanceProfileViewModel ProfileViewModel
        {
            get { return _profileViewModel; }
        }

        public HttpTrafficEvent HttpTrafficEvent
        {
            get { return _httpTrafficEvent; }
        }
    }
}
