using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ArtOfTest.WebAii.Design.UI.SourceControl;
using System.Collections.ObjectModel;

using Forms = System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
	internal partial class GetCommentDialog : UserControl, ArtOfTest.Common.Design.UI.IModalUIContent
	{
		/// <summary>
		/// Every file starts checked (true); the caller reads FilesToCheckIn afterwards to see
		/// which ones the user kept.
		/// </summary>
		ObservableCollection<CheckinItem> _files = new ObservableCollection<CheckinItem>();
		bool _cancelled = false;
		string _comment = null;

		public GetCommentDialog()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The files to check in, all checked; the command's text (check-in, commit) titles the dialog.
		/// </summary>
		public GetCommentDialog(string commandText, List<string> files)
			: this()
		{
			_commandText = commandText;
			InitializeFiles(files);
		}

		/// <summary>
		/// The pending changes to check in: each change's local file, checked as the dictionary says.
		/// </summary>
		public GetCommentDialog(string commandText, Dictionary<ArtOfTest.Common.SourceControl.PendingChangeInfo, bool> pendingChanges)
			: this()
		{
			_commandText = commandText;
			_files.Clear();
			foreach (var change in pendingChanges)
			{
				_files.Add(new CheckinItem(change.Value, change.Key.LocalPath));
			}
			lbCheckinFiles.ItemsSource = _files;
		}

		string _commandText = null;

		/// <summary>
		/// All the files the dialog lists, checked or not.
		/// </summary>
		public ObservableCollection<CheckinItem> AllItemsToCheckIn
		{
			get { return _files; }
		}

		/// <summary>
		/// The paths of the files the user left checked.
		/// </summary>
		public List<string> SelectedFilePathsToCheckIn
		{
			get { return _files.Where(f => f.ShouldCheckIn).Select(f => f.FilePath).ToList(); }
		}

		public bool Cancelled
		{
			get { return _cancelled; }
		}

		public string Comment
		{
			get { return _comment; }
		}

		/// <summary>
		/// Clear first so that calling this again replaces the list instead of appending
		/// duplicates.
		/// </summary>
		internal void InitializeFiles(List<string> files)
		{
			_files.Clear();
		foreach (var file in files)
			{
				_files.Add(new CheckinItem(true, file));
			}
			lbCheckinFiles.ItemsSource = _files;
		}

		public ObservableCollection<CheckinItem> FilesToCheckIn
		{
			get
			{
				return _files;
			}
		}

		/// <summary>
		/// Returning false never blocks the dialog from closing; cancellation is only recorded.
		/// </summary>
		public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
		{
			_cancelled = (prompt == Forms.DialogResult.Cancel);
			return false;
		}

		public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
		{
			_cancelled = (prompt == Forms.DialogResult.Cancel);
			// The comment is captured even on Cancel, so callers must check Cancelled before using
			// it.
			_comment = tbComment.Text;
		}

		public string Title
		{
			get { return string.IsNullOrEmpty(_commandText) ? "Check-in Comment" : _commandText + " Comment"; }
		}

		public bool CanResize
		{
			get { return true; }
		}

		public Forms.DialogResult[] GetButtons()
		{
			return null;
		}

		public string OverrideButtonText(Forms.DialogResult button)
		{
			return string.Empty;
		}

		public event ArtOfTest.Common.Design.UI.ButtonStateChangedEventHandler ButtonStateChanged;

		public void InitializeButtonStates()
		{
		}
	}
}
