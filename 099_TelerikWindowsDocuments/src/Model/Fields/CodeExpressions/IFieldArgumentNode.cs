namespace Telerik.Windows.Documents.Model.Fields.CodeExpressions
{
	/// <summary>
	/// An argument in a field's code: a piece of text, or a nested field.
	/// </summary>
	public interface IFieldArgumentNode
	{
		string Text
		{
			get;
		}
	}
}
