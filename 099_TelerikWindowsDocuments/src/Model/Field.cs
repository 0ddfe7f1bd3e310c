using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model.Fields;

namespace Telerik.Windows.Documents.Model
{
	/// <summary>
	/// A field: it keeps a result, and (for some fields) a display name, and shows the fragment of its
	/// display mode between its range start and end.
	/// </summary>
	public abstract class Field
	{
		/// <summary>
		/// The display name of a field, such as a merge field's «PropertyPath».
		/// </summary>
		public static readonly string DisplayNameFragmentFormat = "«{0}»";

		private readonly List<FieldProperty> properties = new List<FieldProperty>();

		private RadDocument document;

		private EvaluationContext evaluationContext;

		private DocumentFragment resultFragment;

		private DocumentFragment displayNameFragment;

		public abstract string FieldTypeName
		{
			get;
		}

		[XamlSerializable(FieldDisplayMode.Result)]
		public FieldDisplayMode DisplayMode
		{
			get;
			set;
		}

		/// <summary>
		/// The range start that holds the field; null for a nested field.
		/// </summary>
		public FieldRangeStart FieldStart
		{
			get;
			internal set;
		}

		/// <summary>
		/// The document the field is evaluated in: the one it was given, else the one of its range start.
		/// </summary>
		public RadDocument Document
		{
			get
			{
				if (this.document == null && this.FieldStart != null)
				{
					return this.FieldStart.GetRootDocument();
				}
				return this.document;
			}
			set
			{
				this.document = value;
			}
		}

		internal EvaluationContext EvaluationContext
		{
			get
			{
				return this.evaluationContext ?? new EvaluationContext(this.Document);
			}
			set
			{
				this.evaluationContext = value;
			}
		}

		public DocumentFragment ResultFragment
		{
			get
			{
				if (this.resultFragment == null)
				{
					this.resultFragment = this.GetResultFragment();
				}
				return this.resultFragment;
			}
			protected internal set
			{
				this.resultFragment = value;
			}
		}

		/// <summary>
		/// The field's code: its type name, unless a restyled copy was given (restyling the field's fragments gives
		/// one).
		/// </summary>
		public virtual DocumentFragment CodeFragment
		{
			get
			{
				return this.assignedCodeFragment ?? this.CreateFragmentFromText(this.FieldTypeName);
			}
			protected internal set
			{
				this.assignedCodeFragment = value;
			}
		}

		private DocumentFragment assignedCodeFragment;

		public virtual bool HasDisplayNameFragment
		{
			get
			{
				return false;
			}
		}

		public DocumentFragment DisplayNameFragment
		{
			get
			{
				if (this.displayNameFragment == null)
				{
					this.displayNameFragment = this.HasDisplayNameFragment ? this.GetDisplayNameFragment() : this.ResultFragment;
				}
				return this.displayNameFragment;
			}
			set
			{
				this.displayNameFragment = value;
			}
		}

		public bool HasNestedFields
		{
			get
			{
				return this.properties.Any(p => p.IsNestedField);
			}
		}

		internal virtual HeaderFooterFieldUpdateBehavior HeaderFooterUpdateBehavior
		{
			get
			{
				return HeaderFooterFieldUpdateBehavior.OnShowing;
			}
		}

		internal virtual bool PreserveFieldOnUpdate
		{
			get
			{
				return false;
			}
		}

		internal void RegisterProperty(FieldProperty property)
		{
			this.properties.Add(property);
		}

		public DocumentFragment GetFragmentByDisplayMode(FieldDisplayMode displayMode)
		{
			switch (displayMode)
			{
				case FieldDisplayMode.Code:
					return this.CodeFragment;
				case FieldDisplayMode.DisplayName:
					return this.DisplayNameFragment;
				default:
					return this.ResultFragment;
			}
		}

		internal virtual void SetFragmentByDisplayMode(FieldDisplayMode displayMode, DocumentFragment fragment)
		{
			if (displayMode == FieldDisplayMode.DisplayName)
			{
				this.DisplayNameFragment = fragment;
			}
			else if (displayMode == FieldDisplayMode.Result)
			{
				this.ResultFragment = fragment;
			}
		}

		/// <summary>
		/// Evaluates the field again: a new result, and a new display name where the field has one.
		/// </summary>
		public virtual void Update()
		{
			this.ResultFragment = this.GetResultFragment();
			if (this.HasDisplayNameFragment)
			{
				this.DisplayNameFragment = this.GetDisplayNameFragment();
			}
		}

		/// <summary>
		/// The look of the field's first span becomes the default of the text the field creates.
		/// </summary>
		internal void UpdateDefaultSpanStyle()
		{
			if (this.FieldStart == null)
			{
				return;
			}
			for (DocumentElement element = this.FieldStart.NextSibling; element != null && element != this.FieldStart.End; element = element.NextSibling)
			{
				Span span = element as Span;
				if (span != null)
				{
					this.FieldStart.UpdateDefaultSpanStyle(span);
					return;
				}
			}
		}

		internal virtual void SaveState(Dictionary<string, object> state, bool savePaginationInformation)
		{
		}

		internal virtual void RestoreState(Dictionary<string, object> state)
		{
		}

		protected abstract DocumentFragment GetResultFragment();

		protected virtual DocumentFragment GetDisplayNameFragment()
		{
			return this.ResultFragment;
		}

		public abstract Field CreateInstance();

		public Field CreateDeepCopy()
		{
			Field copy = this.CreateInstance();
			copy.CopyPropertiesFrom(this);
			return copy;
		}

		public virtual void CopyPropertiesFrom(Field fromField)
		{
			this.DisplayMode = fromField.DisplayMode;
			this.document = fromField.document;
			this.evaluationContext = fromField.evaluationContext;
			this.resultFragment = fromField.resultFragment == null ? null : fromField.resultFragment.CreateDeepCopy();
			this.displayNameFragment = fromField.displayNameFragment == null ? null : fromField.displayNameFragment.CreateDeepCopy();
		}

		internal bool IsResultFragmentEmpty()
		{
			return this.resultFragment == null || this.resultFragment.IsEmpty;
		}

		/// <summary>
		/// A fragment of one span with the text, in the field start's default span style; empty for no text.
		/// </summary>
		protected internal DocumentFragment CreateFragmentFromText(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return new DocumentFragment();
			}
			Span span = new Span(text);
			if (this.FieldStart != null && this.FieldStart.DefaultSpanStyle != null)
			{
				span.CopyPropertiesFromStyle(this.FieldStart.DefaultSpanStyle);
			}
			return DocumentFragment.CreateFromInline(span);
		}

		/// <summary>
		/// The fragment's elements put between a new hyperlink start and end.
		/// </summary>
		protected internal DocumentFragment MakeHyperlinkFragment(DocumentFragment fragment, HyperlinkInfo info)
		{
			HyperlinkRangeStart start = new HyperlinkRangeStart();
			start.HyperlinkInfo = info;
			HyperlinkRangeEnd end = new HyperlinkRangeEnd();
			end.PairWithStart(start);
			DocumentFragment result = new DocumentFragment();
			result.Add(start);
			foreach (DocumentElement element in fragment.DocumentElementsList)
			{
				result.Add(element);
			}
			result.Add(end);
			return result;
		}
	}
}
