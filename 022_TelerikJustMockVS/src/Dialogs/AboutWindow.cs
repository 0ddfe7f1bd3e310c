using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.JustMock.AddIn.Dialogs
{
	/// <summary>
	/// Shows the version of the extension and the licence state.
	/// </summary>
	public class AboutWindow : UserControl
	{
		public AboutWindow()
		{
			var panel = new StackPanel { Margin = new Thickness(16), Background = Brushes.White };
			panel.Children.Add(new TextBlock { Text = "Version " + typeof(AboutWindow).Assembly.GetName().Version, FontWeight = FontWeights.Bold });
			panel.Children.Add(new TextBlock { Text = LicenseInformationWindow.StateText(), TextWrapping = TextWrapping.Wrap, MaxWidth = 360 });
			var close = new Button { Content = "Close", Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right, IsCancel = true };
			close.Click += (sender, e) => Window.GetWindow(this).Close();
			panel.Children.Add(close);
			this.Content = panel;
		}
	}
}
