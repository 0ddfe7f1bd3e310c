using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using EnvDTE80;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;
using Telerik.JustMock.VS.Helpers;

namespace Telerik.JustMock.VS.Dialogs
{
	/// <summary>
	/// Collects the library references of the solution's projects (one row per referenced file)
	/// and offers to replace the older ones with the installed library.
	/// </summary>
	public class UpdateReferencePresenter : IDisposable, INotifyPropertyChanged
	{
		private readonly DTE2 dte;
		private readonly IStateAddIn stateAddIn;
		private readonly ObservableCollection<JustMockReferenceInfo> items = new ObservableCollection<JustMockReferenceInfo>();
		private Window window;
		private bool updateAll;

		public UpdateReferencePresenter(DTE2 dte, IStateAddIn stateAddIn)
		{
			this.dte = dte;
			this.stateAddIn = stateAddIn;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public ObservableCollection<JustMockReferenceInfo> Items
		{
			get { return items; }
		}

		/// <summary>
		/// The user's "don't ask again" choice for this solution, kept in its user options.
		/// </summary>
		public bool DontShowAgainInSolution
		{
			get { return stateAddIn.SolutionConfiguration.DontShowUpdateReferencesAgain; }
			set { stateAddIn.SolutionConfiguration.DontShowUpdateReferencesAgain = value; }
		}

		/// <summary>
		/// True while every row is checked.
		/// </summary>
		public bool UpdateAll
		{
			get { return updateAll; }
		}

		/// <summary>
		/// Projects that reference the same file share one row.
		/// </summary>
		public void AddItem(ProjectDescription projectDescription)
		{
			var info = new JustMockReferenceInfo(projectDescription, this);
			if (!items.Contains(info))
			{
				items.Add(info);
				RefreshUpdateAll();
			}
		}

		public void RefreshUpdateAll()
		{
			updateAll = items.Count > 0 && items.All(i => i.IsChecked);
			var handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs("UpdateAll"));
		}

		/// <summary>
		/// Shown at solution load only when some reference is older than the installed library and
		/// the user did not opt out for this solution.
		/// </summary>
		public void ShowUpdateWindowUsingSolutionSettings()
		{
			if (!DontShowAgainInSolution && items.Any(i => i.CompareInstalledVersionAndReferenceVersion > 0))
			{
				ShowUpdateWindow();
			}
		}

		public void ShowUpdateWindow()
		{
			window = new WpfHostWindow<ContentControl>(dte.MainWindow.HWnd)
			{
				Title = "Update JustMock References",
				WindowStartupLocation = WindowStartupLocation.CenterOwner
			};
			((WpfHostWindow<ContentControl>)window).View.Content = CreateView();
			window.ShowDialog();
			window = null;
		}

		/// <summary>
		/// Copies the installed library over every checked, writable referenced file that is not the
		/// installed one itself. Returns the number of files replaced.
		/// </summary>
		public int UpdateCheckedReferences()
		{
			int updated = 0;
			foreach (var item in items.Where(i => i.IsChecked && !i.IsReferenceFileReadOnly))
			{
				string installed = Path.Combine(InstallPathHelper.JustMockInstallPath.Value, Path.GetFileName(item.Path));
				if (!string.Equals(Path.GetFullPath(installed), Path.GetFullPath(item.Path), StringComparison.OrdinalIgnoreCase))
				{
					File.Copy(installed, item.Path, true);
					updated++;
				}
			}
			return updated;
		}

		private FrameworkElement CreateView()
		{
			var panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = "Select the references to replace with the installed version:" });

			var row = new FrameworkElementFactory(typeof(CheckBox));
			row.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked"));
			row.SetBinding(CheckBox.ContentProperty, new Binding("Path"));
			row.SetBinding(UIElement.IsEnabledProperty, new Binding("IsReferenceFileReadOnly") { Converter = new InvertedBooleanConverter() });
			panel.Children.Add(new ItemsControl { ItemsSource = items, ItemTemplate = new DataTemplate { VisualTree = row }, Margin = new Thickness(0, 6, 0, 6) });

			var dontShow = new CheckBox { Content = "Don't show again for this solution", IsChecked = DontShowAgainInSolution };
			dontShow.Click += (sender, e) => DontShowAgainInSolution = dontShow.IsChecked == true;
			panel.Children.Add(dontShow);

			var update = new Button { Content = "Update", IsDefault = true, Width = 80, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
			update.Click += (sender, e) =>
			{
				try
				{
					UpdateCheckedReferences();
				}
				catch (Exception exp)
				{
					MessageBox.Show("Error: " + exp.Message, "Update JustMock References", MessageBoxButton.OK, MessageBoxImage.Error);
				}
				window.Close();
			};
			panel.Children.Add(update);
			return panel;
		}

		public void Dispose()
		{
			if (window != null)
			{
				window.Close();
				window = null;
			}
			items.Clear();
		}
	}
}
