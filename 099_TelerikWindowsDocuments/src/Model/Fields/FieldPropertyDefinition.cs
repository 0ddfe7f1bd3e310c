
/*
 * Names a field property; instances are kept as static definitions on field classes and handed to
 * each FieldProperty.
 */
namespace Telerik.Windows.Documents.Model.Fields
{
	public class FieldPropertyDefinition
	{
		public string PropertyName
		{
			get;
			private set;
		}

		public FieldPropertyDefinition(string propertyName)
		{
			this.PropertyName = propertyName;
		}
	}
}
