using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using DialogResult = System.Windows.Forms.DialogResult;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Asks for the run result (of the project's results) that the result of a manual test run is added to: the runs
    /// listed by name, Yes with the selected one (enabled once one is selected), No keeps the result out of all runs.
    /// </summary>
    public class RunResultSelector : UserControl, IModalUIContent
    {
        private readonly bool _manualResult;
        private readonly ListBox _runs = new ListBox();

        public RunResultSelector(bool manualResult)
        {
            _manualResult = manualResult;
            _runs.DisplayMemberPath = "FriendlyName";
            _runs.SelectionChanged += delegate
            {
                if (ButtonStateChanged != null)
                {
                    ButtonStateChanged(this, new ButtonStateChangedEventArgs(DialogResult.Yes, _runs.SelectedItem != null));
                }
            };

            DockPanel panel = new DockPanel { Margin = new Thickness(8) };
            TextBlock header = new TextBlock { Text = "Add the result to this run of its test lists:", Margin = new Thickness(0, 0, 0, 8) };
            DockPanel.SetDock(header, Dock.Top);
            panel.Children.Add(header);
            panel.Children.Add(_runs);
            Content = panel;
        }

        /// <summary>
        /// The runs to choose from.
        /// </summary>
        public void Load(List<RunResultNode> resultNodes)
        {
            _runs.ItemsSource = resultNodes;
        }

        public RunResultNode SelectedResultNode
        {
            get { return _runs.SelectedItem as RunResultNode; }
        }

        public RunResult SelectedResult
        {
            get { return SelectedResultNode == null ? null : SelectedResultNode.RunResult; }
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
            get { return _manualResult ? "Store the Manual Test's Result" : "Select a Run Result"; }
        }

        public bool CanResize
        {
            get { return true; }
        }

        public DialogResult[] GetButtons()
        {
            return new DialogResult[] { DialogResult.No, DialogResult.Yes };
        }

        public string OverrideButtonText(DialogResult button)
        {
            return button == DialogResult.Yes ? "Add to Run" : button == DialogResult.No ? "Don't Add" : string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
            if (ButtonStateChanged != null)
            {
                ButtonStateChanged(this, new ButtonStateChangedEventArgs(DialogResult.Yes, false));
            }
        }

        #endregion
    }
}
