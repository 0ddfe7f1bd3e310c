using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.Design.UI;
using DialogResult = System.Windows.Forms.DialogResult;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The updates a run of the test found for its steps (a step's new verification, element or wait): each listed by its
    /// test, step and kind; Apply makes them in the tests, and those that could not be made show why.
    /// </summary>
    public class ExecutionUpdates : UserControl, IModalUIContent
    {
        private readonly TestUpdatePackage _package;
        private readonly ListBox _updatesList = new ListBox();

        public ExecutionUpdates(TestUpdatePackage package)
        {
            _package = package;

            Button apply = new Button { Content = "Apply updates", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            apply.Click += delegate
            {
                foreach (UpdateInfo update in _package.Updates.Where(u => u.Initialized))
                {
                    update.ApplyUpdate();
                }
                apply.IsEnabled = false;
                ShowUpdates();
            };

            DockPanel panel = new DockPanel { Margin = new Thickness(8) };
            TextBlock header = new TextBlock { Text = "The run found these updates for the test's steps:", Margin = new Thickness(0, 0, 0, 8) };
            DockPanel.SetDock(header, Dock.Top);
            DockPanel.SetDock(apply, Dock.Bottom);
            panel.Children.Add(header);
            panel.Children.Add(apply);
            panel.Children.Add(_updatesList);
            Content = panel;

            ShowUpdates();
        }

        private void ShowUpdates()
        {
            _updatesList.ItemsSource = _package.Updates.Select(u => string.Format("{0}, step {1}: {2}{3}",
                u.TargetTest != null ? u.TargetTest.Name : u.TestId.ToString(), u.StepOrder, u.UpdateTypeDescription,
                string.IsNullOrEmpty(u.ApplyError) ? string.Empty : " (" + u.ApplyError + ")")).ToList();
        }

        #region IModalUIContent Members

        public bool OnPrePrompt(DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get { return "Execution Updates"; }
        }

        public bool CanResize
        {
            get { return true; }
        }

        public DialogResult[] GetButtons()
        {
            return new DialogResult[] { DialogResult.OK };
        }

        public string OverrideButtonText(DialogResult button)
        {
            return string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
        }

        #endregion
    }
}
