/*
 * Dialog content for creating a test, where the user enters a test name and OnPrePrompt checks it
 * on Create. Model is the TestTypeSelectorViewModel held in DataContext, supplying TestName,
 * ProbePath and Error. The view advances an active guidance flow on load and on image presses. Its
 * helpers draw guidance rectangles around the name box, the first list item and the first dialog
 * button.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.Windows.Controls;
using MessageBoxes = Telerik.TestStudio.BaseUI.UI.MessageBoxes;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for TestTypeSelectorView.xaml
    /// </summary>
    public partial class TestTypeSelectorView : ModalDialogContentBase
    {
        public TestTypeSelectorView()
        {
            InitializeComponent();

            Loaded += TestTypeSelectorView_Loaded;
        }

        public TestTypeSelectorViewModel Model
        {
            get { return DataContext as TestTypeSelectorViewModel; }
        }

        private void ClickAddTestButton()
        {
            var parentWindow = this.ParentOfType<ModalWindowFrame>();

            var okButton = parentWindow.ButtonsPanel.ChildrenOfType<Button>().FirstOrDefault();
            if (okButton == null)
                return;

            // TransformToAncestor maps the button's top-left corner (0,0) into frame coordinates,
            // so a button at (300,400) sized 80×24 gives Rect(300,400,80,24); the as cast with ?.
            // draws nothing if the frame lacks IGuidanceDraw.
            var buttonPoint = okButton.TransformToAncestor(parentWindow).Transform(new Point(0, 0));
            (parentWindow as IGuidanceDraw)?.Draw(new Rect(buttonPoint.X, buttonPoint.Y, okButton.ActualWidth, okButton.ActualHeight));
        }

        private void SetTestName()
        {
            var parentWindow = this.ParentOfType<ModalWindowFrame>();
            // Same corner mapping as ClickAddTestButton, applied to the name box.
            var nameBoxPoint = _testNameBox.TransformToAncestor(parentWindow).Transform(new Point(0, 0));
            ((IGuidanceDraw)parentWindow).Draw(new Rect(nameBoxPoint.X, nameBoxPoint.Y, _testNameBox.ActualWidth, _testNameBox.ActualHeight));
        }

        private void SelectWebTest()
        {
            var parentWindow = this.ParentOfType<ModalWindowFrame>();

            // Uses the first list item; with none, nothing is drawn.
            var webTestItem = testTypes.ChildrenOfType<RadListBoxItem>().FirstOrDefault();
            if (webTestItem == null)
                return;

            var testPoint = webTestItem.TransformToAncestor(parentWindow).Transform(new Point(0, 0));
            (parentWindow as IGuidanceDraw)?.Draw(new Rect(testPoint.X, testPoint.Y, webTestItem.ActualWidth, webTestItem.ActualHeight));
        }

        private void TestTypeSelectorView_Loaded(object sender, RoutedEventArgs e)
        {
            _testNameBox.Focus();
            // int.MaxValue puts the caret after any preset text instead of at its start.
            _testNameBox.CaretIndex = int.MaxValue;
            // Opening the dialog counts as a guidance step, but only while a flow is active.
            if (GuidanceHelper.Current.HasActiveFlow)
                GuidanceHelper.Current.NextStep();
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            if (button == System.Windows.Forms.DialogResult.OK)
                return "Create";

            return string.Empty;
        }

        public override bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            // Only OK is validated and every other result returns false; checks run in order:
            // empty name, path length, then the model's Error.
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                if (string.IsNullOrEmpty(Model.TestName))
                {
                    MessageBoxes.ShowErrorDialog("To create a test you need to specify a test name.");
                    _testNameBox.Focus();
                    return true;
                }

                // 256 is max windows path size (260) but we use 4 characters for file extension so we need to have some space for it.
                const int maxPathSize = 256;
                var fullFilePath = System.IO.Path.Combine(Model.ProbePath, Model.TestName + ".tstest");

                // Example: ProbePath "C:\Tests" (8 characters), a separator added by Combine, a
                // 240-character name and ".tstest" (7) give 256 and pass; a 241-character name
                // gives 257 and is rejected.
                if (fullFilePath.Length > maxPathSize)
                {
                    MessageBoxes.ShowErrorDialog($"The path '{fullFilePath}' exceeds the maximum length of '{maxPathSize}' characters!");
                    return true;
                }

                // Any non-empty Error text from the model is shown and makes the method return
                // true.
                var error = Model.Error;

                if (!string.IsNullOrEmpty(error))
                {
                    MessageBoxes.ShowErrorDialog(error);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the title of the dialog.
        /// </summary>
        public override string Title
        {
            get
            {
                return "Create new test";
            }
        }

        private void Image_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //// Check if Mouse clicked two times.
            if (e.ClickCount == 2)
            {
                var parentWindow = Window.GetWindow(this) as ModalWindowFrame;
                // On a double click, a left button down and then up is sent to the first child of
                // the frame's buttons panel, so it acts like a real click on that button.
                parentWindow.ButtonsPanel.Children[0].RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = Button.MouseLeftButtonDownEvent });
                parentWindow.ButtonsPanel.Children[0].RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = Button.MouseLeftButtonUpEvent });
            }
            // This runs on every left press, single or double, advancing an active guidance flow.
            if (GuidanceHelper.Current.HasActiveFlow)
                GuidanceHelper.Current.NextStep();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            UrlStarter.Navigate(e.Uri);
        }
    }
}
