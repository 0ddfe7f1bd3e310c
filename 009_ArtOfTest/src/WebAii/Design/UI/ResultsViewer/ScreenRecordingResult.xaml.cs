using System.Windows;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.UI.ResultsViewer.ViewModel;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI.ResultsViewer
{
    /// <summary>
    /// A test result's screen recording (declared in no file of the first commit; written from its model
    /// ScreenRecordingResultViewModel, which it is the view of, and the test results pane, which opens it): the video's
    /// path, codec and size, played or its path copied; when the file can't be reached, why.
    /// </summary>
    public partial class ScreenRecordingResult : ModalDialogContentBase
    {
        public ScreenRecordingResult(TestResult result)
        {
            InitializeComponent();
            var model = new ScreenRecordingResultViewModel(this, result);
            errorText.Visibility = model.ShowErrorDialog ? Visibility.Visible : Visibility.Collapsed;
            model.PropertyChanged += (sender, e) => errorText.Visibility = model.ShowErrorDialog ? Visibility.Visible : Visibility.Collapsed;
            DataContext = model;
        }

        public override string Title
        {
            get { return "Screen Recording"; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.OK };
        }
    }
}
