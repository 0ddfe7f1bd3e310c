// DataPane is declared in no file of the first commit (neither code nor page): written from its caller, the project
// explorer's controller (ShowDataSources: the View Data Sources command), which shows it over the project's view model
// with itself as the controller of the data sources' commands.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ArtOfTest.Common.Design.UI;
using RibbonCommands = ArtOfTest.Common.Design.UI.RibbonCommands;
using Forms = System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The project's data sources (the project view model's DataItems, its SelectedDataItem the chosen one), with the
    /// commands that add a data source and edit or delete the chosen one, which the controller carries out.
    /// </summary>
    internal class DataPane : UserControl, IModalUIContent
    {
        private readonly ListBox list = new ListBox { DisplayMemberPath = "FriendlyName", Margin = new Thickness(5) };

        public DataPane()
        {
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DataItems"));
            list.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedDataItem") { Mode = BindingMode.TwoWay });

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(5) };
            foreach (RoutedUICommand command in new RoutedUICommand[] { RibbonCommands.DataAdd, RibbonCommands.DataEdit, RibbonCommands.DataDelete })
            {
                var button = new Button { Content = command.Text, Command = command, MinWidth = 80, Margin = new Thickness(0, 0, 5, 0) };
                button.SetBinding(ButtonBase.CommandParameterProperty, new Binding("SelectedItem") { Source = list });
                buttons.Children.Add(button);
                CommandBindings.Add(new CommandBinding(command, OnExecuted, OnCanExecute));
            }

            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(list);
            Content = panel;
        }

        /// <summary>
        /// Carries out the data sources' commands.
        /// </summary>
        public ProjectExplorerController Controller { get; set; }

        /// <summary>
        /// Unselects the data source (the IDE's project view, when another of its panes gets the focus).
        /// </summary>
        public void ClearSelection()
        {
            list.SelectedItem = null;
        }

        private void OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Controller != null)
            {
                Controller.HandleCommand(e.Command, e);
            }
        }

        private void OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Controller != null && (e.Command == RibbonCommands.DataAdd || e.Parameter != null);
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public bool OnPrePrompt(Forms.DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(Forms.DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get { return "Data Sources"; }
        }

        public bool CanResize
        {
            get { return true; }
        }

        public Forms.DialogResult[] GetButtons()
        {
            return new[] { Forms.DialogResult.OK };
        }

        public string OverrideButtonText(Forms.DialogResult button)
        {
            return "Close";
        }

        public void InitializeButtonStates()
        {
        }
    }
}
