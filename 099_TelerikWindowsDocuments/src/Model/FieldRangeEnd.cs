/*
 * Marks the end of a field's range. It reaches the field through its paired FieldRangeStart, which
 * it creates as its start instance, and it borrows that start's default span style.
 */
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
	public class FieldRangeEnd : FieldRangeEndBase, IFieldRangeMarker
	{
		public FieldRangeStart FieldRangeStart
		{
			get
			{
				return (FieldRangeStart)this.Start;
			}
		}

		internal StyleDefinition DefaultSpanStyle
		{
			get
			{
				return this.FieldRangeStart.DefaultSpanStyle;
			}
		}

		public FieldRangeEnd()
		{
		}

		protected override AnnotationRangeStart CreateRangeStartInstance()
		{
			return new FieldRangeStart();
		}

		/// <summary>
		/// The end marker carries no content, so nothing is copied.
		/// </summary>
		protected override void CopyContentFromOverride(DocumentElement fromElement)
		{
		}

		protected override DocumentElement CreateNewElementInstance()
		{
			return new FieldRangeEnd();
		}
	}
}
