// Stands in for the syntax editor of the WPF control suite, which can't be had here: a read-only
// text view over a document, with the margins list, the search panel events and tail following.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.SyntaxEditor.Core.Text;

namespace Telerik.Windows.Controls
{
	public class RadSyntaxEditor : ContentControl
	{
		private readonly TextBox view = new TextBox { IsReadOnly = true, AcceptsReturn = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
		private TextDocument document;

		public RadSyntaxEditor()
		{
			this.Content = view;
			this.Margins = new EditorMargins();
			this.Margins.ScrollableLeft.Add(new TextBlock());
			this.Document = new TextDocument();
		}

		public EditorMargins Margins { get; private set; }

		public bool IsReadOnly { get; set; }

		public bool AutoScrollToCaretOnTextChange { get; set; }

		public event EventHandler SearchPanelOpened;

		public event EventHandler SearchPanelClosed;

		public TextBox View
		{
			get { return view; }
		}

		public TextDocument Document
		{
			get { return document; }
			set
			{
				if (document != null)
					document.TextChanged -= OnTextChanged;
				document = value;
				document.TextChanged += OnTextChanged;
				OnTextChanged(document, EventArgs.Empty);
			}
		}

		public void OpenSearchPanel()
		{
			SearchPanelOpened?.Invoke(this, EventArgs.Empty);
		}

		public void CloseSearchPanel()
		{
			SearchPanelClosed?.Invoke(this, EventArgs.Empty);
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			view.Text = document.CurrentSnapshot.GetText();
			if (AutoScrollToCaretOnTextChange)
			{
				view.CaretIndex = view.Text.Length;
				view.ScrollToEnd();
			}
		}
	}

	public class EditorMargins
	{
		public EditorMargins()
		{
			this.ScrollableLeft = new Collection<UIElement>();
		}

		public Collection<UIElement> ScrollableLeft { get; private set; }
	}
}

namespace Telerik.Windows.SyntaxEditor.Core.Text
{
	public class TextDocument
	{
		private readonly System.Text.StringBuilder text = new System.Text.StringBuilder();

		public event EventHandler TextChanged;

		public TextSnapshot CurrentSnapshot
		{
			get { return new TextSnapshot(text.ToString()); }
		}

		public void Insert(int position, string value)
		{
			text.Insert(position, value);
			TextChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// The text of a document at one moment.
	/// </summary>
	public class TextSnapshot
	{
		private readonly string text;

		public TextSnapshot(string text)
		{
			this.text = text;
		}

		public int Length
		{
			get { return text.Length; }
		}

		public string GetText()
		{
			return text;
		}
	}
}
