namespace Telerik.Windows.Documents.Model.Fields.CodeExpressions
{
	/// <summary>
	/// A switch in a field's code (such as \h), with the argument that follows it, if any.
	/// </summary>
	public class FieldSwitchNode
	{
		public string SwitchName
		{
			get;
			private set;
		}

		public IFieldArgumentNode FieldArgumentNode
		{
			get;
			internal set;
		}

		public FieldSwitchNode(string switchName)
		{
			this.SwitchName = switchName;
		}
	}
}
