using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.JustMock.AddIn.Dialogs
{
	/// <summary>
	/// Tells the user the licence state: licensed, days left of the trial, or an expired trial and
	/// therefore a disabled profiler.
	/// </summary>
	public class LicenseInformationWindow : UserControl
	{
		public LicenseInformationWindow()
		{
			var panel = new StackPanel { Margin = new Thickness(16), Background = Brushes.White };
			panel.Children.Add(new TextBlock { Text = StateText(), TextWrapping = TextWrapping.Wrap, MaxWidth = 360 });
			var close = new Button { Content = "Close", Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right, IsCancel = true };
			close.Click += (sender, e) => Window.GetWindow(this).Close();
			panel.Children.Add(close);
			this.Content = panel;
		}

		public static string StateText()
		{
			if (TrialVersionManager.IsLicensed())
			{
				return "Your copy is licensed.";
			}

			if (TrialVersionManager.IsExpired())
			{
				return "Your trial has expired. The profiler is disabled until a licence is installed.";
			}

			return string.Format("Your trial expires in {0} day(s).", TrialVersionManager.TrialDaysLeft());
		}
	}
}
