/*
 * A WPF user control that serves as a profiler configuration view and exposes its data context as
 * the HTTP traffic profiler configuration view model.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.TestStudio.Interfaces.Profiler;
using ArtOfTest.WebAii.Design.Execution.Profiler;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for HttpTrafficProfileConfigurationView.xaml
    /// </summary>
    public partial class HttpTrafficProfileConfigurationView : UserControl, IProfilerConfigurationView
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public HttpTrafficProfileConfigurationView()
        {
            // Loads the XAML-defined content; named elements exist only after this call.
            InitializeComponent();
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Gets the view model
        /// </summary>
        internal HttpTrafficProfilerConfigurationViewModel ViewModel
        {
            get
            {
                // The "as" cast returns null instead of throwing when DataContext is unset or of
                // another type, so callers must null-check.
                return this.DataContext as HttpTrafficProfilerConfigurationViewModel;
            }
        }

        #endregion properties
    }
}
