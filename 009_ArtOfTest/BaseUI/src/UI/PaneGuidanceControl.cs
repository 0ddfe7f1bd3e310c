using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// A step of a pane's tour: its text, the element of the pane it points at and, when there is one, the page that
    /// tells more.
    /// </summary>
    public class PaneGuidanceItem
    {
        public PaneGuidanceItem(string text, FrameworkElement target, string helpUrl = null)
        {
            Text = text;
            Target = target;
            HelpUrl = helpUrl;
        }

        public string Text { get; private set; }

        public FrameworkElement Target { get; private set; }

        public string HelpUrl { get; private set; }
    }

    /// <summary>
    /// A pane's tour: the steps the pane registers, walked in their order.
    /// </summary>
    public class PaneGuidanceViewModel : ViewModelBase
    {
        private int currentIndex = -1;

        public PaneGuidanceViewModel()
        {
            Steps = new ObservableCollection<PaneGuidanceItem>();
            NextCommand = new GuidanceCommand(o => Next());
            CloseCommand = new GuidanceCommand(o => Close());
            HelpCommand = new GuidanceCommand(o => Process.Start(CurrentStep.HelpUrl), o => CurrentStep != null && !string.IsNullOrEmpty(CurrentStep.HelpUrl));
        }

        /// <summary>
        /// The pane the steps' elements are in.
        /// </summary>
        public FrameworkElement ParentElement { get; set; }

        public ObservableCollection<PaneGuidanceItem> Steps { get; private set; }

        public GuidanceCommand NextCommand { get; private set; }

        public GuidanceCommand CloseCommand { get; private set; }

        public GuidanceCommand HelpCommand { get; private set; }

        public PaneGuidanceItem CurrentStep
        {
            get { return currentIndex >= 0 && currentIndex < Steps.Count ? Steps[currentIndex] : null; }
        }

        public bool IsOpen
        {
            get { return CurrentStep != null; }
        }

        public void RegisterStep(PaneGuidanceItem step)
        {
            Steps.Add(step);
        }

        public void Start()
        {
            MoveTo(Steps.Count > 0 ? 0 : -1);
        }

        public void Next()
        {
            MoveTo(currentIndex + 1 < Steps.Count ? currentIndex + 1 : -1);
        }

        public void Close()
        {
            MoveTo(-1);
        }

        private void MoveTo(int index)
        {
            currentIndex = index;
            OnPropertyChanged("CurrentStep");
            OnPropertyChanged("IsOpen");
            HelpCommand.InvalidateCanExecute();
        }
    }

    /// <summary>
    /// Shows the current step of a pane's tour over the pane (its text, the way on, to its help page and out);
    /// hidden while the tour is not open.
    /// </summary>
    public class PaneGuidanceControl : UserControl
    {
        public PaneGuidanceControl()
        {
            ViewModel = new PaneGuidanceViewModel();
            DataContext = ViewModel;

            var text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4) };
            text.SetBinding(TextBlock.TextProperty, new Binding("CurrentStep.Text"));
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(new Button { Content = "Learn more", Command = ViewModel.HelpCommand, Margin = new Thickness(2) });
            buttons.Children.Add(new Button { Content = "Next", Command = ViewModel.NextCommand, Margin = new Thickness(2) });
            buttons.Children.Add(new Button { Content = "Close", Command = ViewModel.CloseCommand, Margin = new Thickness(2) });
            var panel = new StackPanel();
            panel.Children.Add(text);
            panel.Children.Add(buttons);
            Content = new Border { Child = panel, Background = SystemColors.InfoBrush, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), VerticalAlignment = VerticalAlignment.Bottom };
            SetBinding(VisibilityProperty, new Binding("IsOpen") { Converter = new BooleanToVisibilityConverter() });
        }

        public PaneGuidanceViewModel ViewModel { get; private set; }
    }

    /// <summary>
    /// A button's command of the tour's panel.
    /// </summary>
    public class GuidanceCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public GuidanceCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        public void InvalidateCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
