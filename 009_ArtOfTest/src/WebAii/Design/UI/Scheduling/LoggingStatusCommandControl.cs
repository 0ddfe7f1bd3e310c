using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// The logging state of an execution server (declared nowhere, written from the views that show it: the server's
    /// detail and the project's server connection), over its data context, an IExecutionServerLoggingStatusViewModel:
    /// whether the server logs, whether a log command is under way, and why the server could not be asked.
    /// </summary>
    public class LoggingStatusCommandControl : UserControl
    {
        public LoggingStatusCommandControl()
        {
            var enabled = new CheckBox { Content = "Logging enabled", IsHitTestVisible = false, Focusable = false };
            enabled.SetBinding(ToggleButton_IsCheckedProperty, new Binding("LogEnabled") { Mode = BindingMode.OneWay });
            var busy = new TextBlock { Text = "Working..." };
            busy.SetBinding(VisibilityProperty, new Binding("IsBusy") { Converter = new BooleanToVisibilityConverter() });
            var failure = new TextBlock { TextWrapping = TextWrapping.Wrap };
            failure.SetBinding(TextBlock.TextProperty, new Binding("CommunicationFailureMessage"));
            var panel = new StackPanel();
            panel.Children.Add(enabled);
            panel.Children.Add(busy);
            panel.Children.Add(failure);
            Content = panel;
        }

        private static readonly DependencyProperty ToggleButton_IsCheckedProperty = System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty;
    }
}
