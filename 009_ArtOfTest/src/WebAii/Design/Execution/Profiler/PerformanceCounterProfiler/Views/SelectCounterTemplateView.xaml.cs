using System.Linq;
using System.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using DialogResult = System.Windows.Forms.DialogResult;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Views
{
    /// <summary>
    /// Interaction logic for SelectCounterTemplateView.xaml
    /// </summary>
    public partial class SelectCounterTemplateView : ModalDialogContentBase
    {
        private readonly ViewModels.Interfaces.ISelectCounterTemplateViewModel _viewModel;

        /// <summary>
        /// Creates a new instance of <see cref="SelectCounterTemplateView"/>.
        /// </summary>
        /// <param name="viewModel">View model providing data context specific for this view.</param>
        public SelectCounterTemplateView(ViewModels.Interfaces.ISelectCounterTemplateViewModel viewModel)
        {
            // The data context is set before InitializeComponent, so bindings created while the
            // XAML loads already see the view model.
            DataContext = viewModel;
            _viewModel = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Content dialog title text.
        /// </summary>
        public override string Title
        {
            get { return "Available Counter Templates"; }
        }

        /// <summary>
        /// Callback that can be used to provide custom text on the button.
        /// </summary>
        /// <param name="button">Dialog result enum specifying the button.</param>
        /// <returns>Returns custom button text; null if the default value should be used.</returns>
        public override string OverrideButtonText(DialogResult button)
        {
            return button == DialogResult.OK ? "Add" : "Cancel";
        }

        private void _availableTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each change replaces the whole selection; OfType skips items that are not templates,
            // and an empty selection passes an empty sequence.
            _viewModel.SelectedTemplates = _availableTemplates.SelectedItems.OfType<Models.Interfaces.IPerformanceCounterTemplate>();
        }
    }
}
