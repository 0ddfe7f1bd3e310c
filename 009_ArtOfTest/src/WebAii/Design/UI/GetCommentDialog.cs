using System.Collections.Generic;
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
			get { return "Check-in Comment"; }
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
