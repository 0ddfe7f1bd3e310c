/*
 * Edits a Test's Silverlight out-of-browser settings inside a modal host: whether the test targets
 * a Silverlight app, and whether it records from a web URL or from a local application directory.
 * The constructor copies the Test's values into the controls, and the change handlers keep the
 * group boxes and browser or Silverlight images in step with what is entered. OnPrePrompt
 * validates the entries when OK is pressed, showing a message and returning true on a problem.
 * OnPostPrompt then writes the controls back to the Test and reads the origin URI from the app
 * folder's metadata file. The directory can be filled from an sllauncher.exe shortcut, and the
 * static LocateAppDirectory searches the out-of-browser roots for a folder whose metadata origin
 * matches the test.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.UI;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DialogResult = System.Windows.Forms.DialogResult;
using ArtOfTest.WebAii.Silverlight;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace Telerik.TestStudio.Web
{
	internal partial class SilverlightOptions : UserControl, IModalUIContent
	{
		/// <summary>
		/// The Test being edited; it is read in the constructor and written only by OnPostPrompt
		/// after OK, so cancelling leaves it as it was.
		/// </summary>
		private Test _test;

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public SilverlightOptions(Test test)
		{
			InitializeComponent();

			_test = test;

			// radioButton1 stands for web URL mode and radioButton2 for local directory mode; the
			// single flag sets exactly one of them.
			this.radioButton1.IsChecked = !_test.SilverlightAppRecordLocal;
			this.radioButton2.IsChecked = _test.SilverlightAppRecordLocal;
			this.textBox1.Text = _test.SilverlightAppWebUrl;
			this.textBox2.Text = _test.SilverlightAppLocalDirectory;
			this.checkBox1.IsChecked = _test.IsSilverlightApp;

			// The settings groups start hidden for non-Silverlight tests; checkBox1_Checked shows
			// them again when the box is ticked.
			if (!_test.IsSilverlightApp)
			{
				this.groupBox1.Visibility = Visibility.Collapsed;
				this.groupBox3.Visibility = Visibility.Collapsed;
			}

			// Both handlers ignore their arguments, so calling them with nulls sets the initial
			// image visibility from the loaded text.
			webUrl_TextChanged(null, null);
			localDir_TextChanged(null, null);
		}

		#endregion

		#region Event Handlers

		private void browse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.DefaultExt = ".lnk";
			dlg.Filter = "Out-Of-Browser Shortcuts (.lnk)|*.lnk";

			// Any failure reading the shortcut, such as a wrong extension or a target other than
			// sllauncher.exe, is swallowed and leaves textBox2 unchanged.
			if (dlg.ShowDialog() == true)
			{
				string FilePath = dlg.FileName;
				try
				{
					this.textBox2.Text = ExtractArgumentsFromLink(FilePath);
				}
				catch { }
			}
		}

		private void checkBox1_Checked(object sender, RoutedEventArgs e)
		{
			this.groupBox1.Visibility = this.checkBox1.IsChecked == true ?
				Visibility.Visible : Visibility.Collapsed;

			this.groupBox3.Visibility = this.checkBox1.IsChecked == true ?
				Visibility.Visible : Visibility.Collapsed;

			// The URL is only offered when the box is being ticked, the URL field is empty and web
			// URL mode is selected.
			if (this.checkBox1.IsChecked == true &&
				string.IsNullOrEmpty(this.textBox1.Text) &&
				this.radioButton1.IsChecked == true)
			{
				try
				{
					// The first navigate step in the test supplies the suggested URL; with no such
					// step, or an empty URL, nothing is asked.
					var navStep = this._test.Steps.FirstOrDefault(s => 
						s.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateToActionDescriptor );
					if (navStep == null)
						return;

					var nav = navStep.AutoStep as ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.NavigateToActionDescriptor;
					if (string.IsNullOrEmpty(nav.NavigateUrl))
						return;

					DialogResult res = MessageBoxes.ShowDialog(
						"Would you like to set the Web Url property to '" + 
						nav.NavigateUrl + "'?", System.Windows.Forms.MessageBoxButtons.OKCancel, 
						System.Windows.Forms.MessageBoxIcon.Question);

					if (res == System.Windows.Forms.DialogResult.OK)
						this.textBox1.Text = nav.NavigateUrl;
				}
				catch { }
			}
		}

		private void RecordingOptions_Drag(object sender, DragEventArgs e)
		{
			// Advertising a Link effect is what allows the drop to be accepted.
			e.Effects = DragDropEffects.Link;
			e.Handled = true;
		}

		private void RecordingOptions_Drop(object sender, DragEventArgs e)
		{
			try
			{
				if (!e.Data.GetDataPresent(DataFormats.FileDrop))
					return;

				// Only the first dropped file is used; a non-shortcut or invalid shortcut throws
				// and is written to the recording trace instead.
				string FilePath = (e.Data.GetData(DataFormats.FileDrop) as string[])[0];
				this.textBox2.Text = ExtractArgumentsFromLink(FilePath);
				e.Handled = true;
			}
			catch
			{
                ArtOfTest.Common.TraceInfo.Recording.WriteLine("Drag & Drop of Silverlight Application Link was unsuccessful.");
			}
		}

		private void webUrl_TextChanged(object sender, TextChangedEventArgs e)
		{
			bool isSet = !string.IsNullOrEmpty(this.textBox1.Text);

			// Hidden rather than Collapsed keeps the images' layout space. The IE image needs only
			// a URL, while the Firefox and Safari logos also require that browser to be installed.
			this.ieImage.Visibility = isSet ? Visibility.Visible : Visibility.Hidden;
			this.ffLogo.Visibility = (isSet && ArtOfTest.WebAii.Design.Execution.InstalledBrowsers.IsFireFoxInstalled) ?
				Visibility.Visible : Visibility.Hidden;

			this.safariLogo.Visibility = (isSet && ArtOfTest.WebAii.Design.Execution.InstalledBrowsers.IsSafariInstalled) ?
				Visibility.Visible : Visibility.Hidden;
		}

		private void localDir_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.slImage.Visibility = !string.IsNullOrEmpty(this.textBox2.Text) ? Visibility.Visible : Visibility.Hidden;
		}

		#endregion

		#region IModalUIContent Members

		public bool CanResize
		{
			get { return false; }
		}

		public System.Windows.Forms.DialogResult[] GetButtons()
		{
			return null;
		}

		public string OverrideButtonText(System.Windows.Forms.DialogResult button)
		{
			return String.Empty;
		}

		public event ArtOfTest.Common.Design.UI.ButtonStateChangedEventHandler ButtonStateChanged;

		public void InitializeButtonStates() { }

		public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
		{
			// Validation applies only when the Silverlight box is ticked and OK was pressed; any
			// other case returns false.
			if (this.checkBox1.IsChecked == true &&
				prompt == System.Windows.Forms.DialogResult.OK)
			{
				if (this.radioButton1.IsChecked == true && string.IsNullOrEmpty(this.textBox1.Text))
				{
					MessageBoxes.ShowErrorDialog(
						"You have not specified a Web Url to run this Silverlight application.",
						MessageBoxButtons.OK);

					return true;
				}

				if (this.radioButton2.IsChecked == true)
				{
					if (string.IsNullOrEmpty(this.textBox2.Text))
					{
						MessageBoxes.ShowErrorDialog(
							"You have not specified a Local Application Directory to run this Silverlight application.",
							MessageBoxButtons.OK);

						return true;
					}

					string appPath = null;
					bool isAbsolute;
					// A directory that does not resolve only warns: OK proceeds, and Cancel
					// returns true.
					if (!SilverlightUtils.GetAbsoluteAppPath(this.textBox2.Text, out appPath, out isAbsolute))
					{
						var res = MessageBoxes.ShowWarningDialog(
							"You have specified a Local Application Directory which does not exist. Do you want to proceed?", 
							MessageBoxButtons.OKCancel);

						if (res == System.Windows.Forms.DialogResult.Cancel)
							return true;
					}
				}
			}
			return false;
		}

		public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
		{
			if (prompt == System.Windows.Forms.DialogResult.OK && !closeCancelled)
			{
				// All fields are saved whichever mode is selected, so both the URL and the
				// directory are kept.
				this._test.SilverlightAppWebUrl = this.textBox1.Text;
				this._test.SilverlightAppRecordLocal = this.radioButton2.IsChecked == true;
				this._test.IsSilverlightApp = this.checkBox1.IsChecked == true;

				this._test.SilverlightAppLocalDirectory = this.textBox2.Text;

				string appPath;
				bool isAbsolute;
				// The origin URI is refreshed only when the directory resolves and its UTF-16
				// metadata matches the regex; otherwise, or if reading fails, the previous value
				// stays.
				if (SilverlightUtils.GetAbsoluteAppPath(this._test.SilverlightAppLocalDirectory,
					out appPath, out isAbsolute))
				{
					try
					{
						string metadata = File.ReadAllText(Path.Combine(appPath, "metadata"), Encoding.Unicode);
						var match = SilverlightUtils.OriginalSourceUriRegex.Match(metadata);
						if (match.Success)
							this._test.SilverlightAppOriginUri = match.Groups[1].Value;
					}
					catch { }
				}
			}
		}

		public string Title
		{
			get { return "Configure Silverlight Out-Of-Browser Options"; }
		}

		/// <summary>
		/// Locates and sets the SilverlightAppLocalDirectory property for the given Test if
		/// the SilverlightAppOriginUri is specified.
		/// </summary>
		public static void LocateAppDirectory(Test test)
		{
			string appPath;
			bool isAbsolute;
			// The search is offered only when a directory is set, it no longer resolves, and an
			// origin URI is known to match against.
			if (!string.IsNullOrEmpty(test.SilverlightAppLocalDirectory) && 
				!SilverlightUtils.GetAbsoluteAppPath(test.SilverlightAppLocalDirectory, 
				out appPath, out isAbsolute) &&
				!string.IsNullOrEmpty(test.SilverlightAppOriginUri))
			{
				var res = MessageBoxes.ShowWarningDialog(
					"The test '" + test.Name + "' refers to a Silverlight Local Application Directory which does " +
					"not exist. Would you like Test Studio to attempt to locate the correct application directory?",
					MessageBoxButtons.OKCancel);

				if (res == System.Windows.Forms.DialogResult.OK)
				{
					string result = "Unable to locate application directory. " +
						"Please install the Silverlight Desktop Application associated with this test.";

					// Both OutOfBrowserDirectory(true) and (false) roots are searched, the true
					// root first, each only where it exists; a metadata file that can't be read is
					// passed over. The first folder whose metadata origin matches exactly wins.
					foreach (var dir in new[] { SilverlightUtils.OutOfBrowserDirectory(true), SilverlightUtils.OutOfBrowserDirectory(false) }
						.Where(d => Directory.Exists(d)).SelectMany(d => Directory.GetDirectories(d)))
					{
						string metaPath = Path.Combine(dir, "metadata");
						if (File.Exists(metaPath))
						{
							string metadata;
							try { metadata = File.ReadAllText(metaPath, Encoding.Unicode); }
							catch (IOException) { continue; }
							catch (UnauthorizedAccessException) { continue; }
							var match = SilverlightUtils.OriginalSourceUriRegex.Match(metadata);

							if (match.Success && match.Groups[1].Value == test.SilverlightAppOriginUri)
							{
								// Only the last path segment is stored; for a folder path "a\b\c"
								// the property becomes "c".
								var split = dir.Split('\\');
								test.SilverlightAppLocalDirectory = split[split.Length - 1];
								result = "Successfully located application directory '" +
									test.SilverlightAppLocalDirectory + "'";
								break;
							}
						}
					}

					// The message is shown whether or not a match was found, with the failure text
					// as the default.
					MessageBoxes.ShowDialog(result, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		private static string ExtractArgumentsFromLink(string linkFilePath)
		{
			// The comparison is case-sensitive, so a path ending in ".LNK" is rejected.
			if (Path.GetExtension(linkFilePath) != ".lnk")
			{
				throw new FileFormatException("Only .lnk files are supported");
			}

			// The Shell is late-bound through its ProgID (Windows' Shell32 interop library can't be
			// had here), and NameSpace is invoked by reflection to reach the shortcut's folder item.
			Type shell = Type.GetTypeFromProgID("Shell.Application");
			object shellApp = Activator.CreateInstance(shell);

			dynamic folder = shell.InvokeMember(
				"NameSpace", System.Reflection.BindingFlags.InvokeMethod, null, shellApp, 
				new object[] { Path.GetDirectoryName(linkFilePath) });
			
			dynamic folderItem = folder.Items().Item(Path.GetFileName(linkFilePath));

			dynamic link = folderItem.GetLink;

			// The target's file name is compared case-insensitively; the shortcut's arguments are
			// what the callers place in textBox2.
			if (Path.GetFileName(link.Path).ToLowerInvariant() != "sllauncher.exe"
				|| string.IsNullOrEmpty(link.Arguments))
			{
				throw new Exception("Link must point to sllauncher.exe, and have arguments.");
			}

			return link.Arguments;
		}

		#endregion
	}
}
