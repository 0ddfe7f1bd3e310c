namespace Telerik.Windows.Documents.Model.Fields.CodeExpressions
{
	/// <summary>
	/// A plain-text argument, with the quotes of a quoted argument taken off.
	/// </summary>
	public class LiteralFieldArgumentNode : IFieldArgumentNode
	{
		public string Text
		{
			get;
			private set;
		}

		public LiteralFieldArgumentNode(string text)
		{
			this.Text = text;
		}
	}
}
