namespace Telerik.Windows.Documents.Model.Fields.CodeExpressions
{
	/// <summary>
	/// An argument given by a field nested in the code; its text is the nested field's result.
	/// </summary>
	public class NestedFieldArgumentNode : IFieldArgumentNode
	{
		public Field Field
		{
			get;
			private set;
		}

		public string Text
		{
			get
			{
				return this.Field.GetFragmentByDisplayMode(FieldDisplayMode.Result).GetText();
			}
		}

		public NestedFieldArgumentNode(Field field)
		{
			this.Field = field;
		}
	}
}
