using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model.Fields
{
	/// <summary>
	/// Where a field is evaluated: its document and, for a header or footer, the main document and the
	/// layout box there that the header or footer is shown for.
	/// </summary>
	internal class EvaluationContext
	{
		public RadDocument Document
		{
			get;
			private set;
		}

		public RadDocument MainDocument
		{
			get;
			private set;
		}

		public LayoutBox AssociatedLayoutBoxInMainDocument
		{
			get;
			private set;
		}

		public EvaluationContext(RadDocument document)
			: this(document, document != null ? document.MainDocument : null, document != null ? document.AssociatedLayoutBoxInMainDocument : null)
		{
		}

		public EvaluationContext(RadDocument document, RadDocument mainDocument, LayoutBox associatedLayoutBoxInMainDocument)
		{
			this.Document = document;
			this.MainDocument = mainDocument;
			this.AssociatedLayoutBoxInMainDocument = associatedLayoutBoxInMainDocument;
		}
	}
}
