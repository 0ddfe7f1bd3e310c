using System.Windows;
using System.Windows.Controls;
using Telerik.JustMock.VS;

namespace Telerik.JustMock.AddIn.Dialogs
{
	/// <summary>
	/// Asks where the library should come from: the install folder, or a copy in SpecificPath. The
	/// callback checks the folder (Validate) and adds the reference.
	/// </summary>
	public class AddReferenceControl : UserControl
	{
		public interface IAddReferenceControlCallback
		{
			bool AddJustMockReferences(ProjectDescription projectDescription, string destinationDir, bool copyFile);

			string Validate(ProjectDescription projectDescription, string destinationDir, out bool copyFile);
		}

		private readonly RadioButton copyOption = new RadioButton { Content = "Copy the library to this folder and reference the copy:", IsChecked = true };
		private readonly RadioButton installedOption = new RadioButton { Content = "Reference the library in the install folder" };
		private readonly TextBox pathBox = new TextBox { Margin = new Thickness(18, 2, 0, 6) };
		private readonly TextBlock warning = new TextBlock { TextWrapping = TextWrapping.Wrap };

		public AddReferenceControl()
		{
			var panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(copyOption);
			panel.Children.Add(pathBox);
			panel.Children.Add(installedOption);
			panel.Children.Add(warning);
			var ok = new Button { Content = "Add", IsDefault = true, Width = 80, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
			ok.Click += (sender, e) => this.AddReference();
			panel.Children.Add(ok);
			pathBox.TextChanged += (sender, e) => this.ValidateDestination();
			copyOption.Checked += (sender, e) => this.ValidateDestination();
			installedOption.Checked += (sender, e) => this.ValidateDestination();
			this.Content = panel;
		}

		public IAddReferenceControlCallback AddReferenceControlCallback { get; set; }

		public ProjectDescription ProjectDescription { get; set; }

		public string SpecificPath
		{
			get { return pathBox.Text; }
			set { pathBox.Text = value; }
		}

		/// <summary>
		/// Null when the install folder is chosen.
		/// </summary>
		public string DestinationDir
		{
			get { return copyOption.IsChecked == true ? SpecificPath : null; }
		}

		private bool ValidateDestination()
		{
			bool copyFile = true;
			warning.Text = DestinationDir != null && AddReferenceControlCallback != null && ProjectDescription != null
				? AddReferenceControlCallback.Validate(ProjectDescription, DestinationDir, out copyFile)
				: string.Empty;
			return copyFile;
		}

		private void AddReference()
		{
			bool copyFile = ValidateDestination();
			AddReferenceControlCallback.AddJustMockReferences(ProjectDescription, DestinationDir, copyFile);
			var window = Window.GetWindow(this);
			if (window != null)
			{
				window.Close();
			}
		}
	}
}
