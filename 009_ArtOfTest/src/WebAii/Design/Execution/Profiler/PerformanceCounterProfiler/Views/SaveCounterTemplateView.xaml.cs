using System.Windows.Controls;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using DialogResult = System.Windows.Forms.DialogResult;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Views
{
    /// <summary>
    /// Interaction logic for SaveCounterTemplateView.xaml
    /// </summary>
    public partial class SaveCounterTemplateView : ModalDialogContentBase
    {
        private readonly SaveCounterTemplateViewModel _viewModel;

        /// <summary>
        /// Creates a new instance of <see cref="SaveCounterTemplateView"/>.
        /// </summary>
        /// <param name="viewModel">View model providing data context specific for this view.</param>
        public SaveCounterTemplateView(SaveCounterTemplateViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = _viewModel;

            // Focus is queued on the dispatcher rather than called here, so it runs once the
            // dialog content has been shown and the text box can take keyboard focus.
            Dispatcher.BeginInvoke((System.Action)(() => { _textEntry.Focus(); }));
        }

        /// <summary>
        /// Invoked before the user's selection is returned to the server code, allowing your UI to prepare the user response 
        /// and optionally cancel the pending action. When canceling, the user is remained on the current dialog
        /// view and vsDialogs does not respond as if the user clicked a button. If the button text is not changed, the user 
        /// basically remains where he or she is. This is how you would inform the user that the form is not completed or 
        /// the data is not valid (form validation). 
        /// </summary>
        /// <param name="prompt">A <see cref="DialogResult"/> value that specifies which message box button is clicked by the user</param>
        /// <returns>True if the pending action is canceled and your code can respond the user that there is
        /// a problem with the form before continuing.</returns>
        public override bool OnPrePrompt(DialogResult prompt)
        {
            // Returning true keeps the dialog open, which happens only for OK while the view model
            // reports an error; Cancel always closes, even with invalid input.
            return prompt == DialogResult.OK && !string.IsNullOrEmpty(_viewModel.Error);
        }

        /// <summary>
        /// Content dialog title text.
        /// </summary>
        public override string Title
        {
            get { return "Enter New Counter Template Name"; }
        }

        /// <summary>
        /// Callback that can be used to provide custom text on the button.
        /// </summary>
        /// <param name="button">Dialog result enum specifying the button.</param>
        /// <returns>Returns custom button text; null if the default value should be used.</returns>
        public override string OverrideButtonText(DialogResult button)
        {
            // Every button other than OK is labelled "Cancel", and null is never returned, so the
            // default button text is never used.
            return button == DialogResult.OK ? "Save" : "Cancel";
        }
    }
}
