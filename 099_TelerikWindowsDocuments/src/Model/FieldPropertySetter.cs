/*
 * Pairs a property name with a nested Field value, both exposed for XAML serialization; the
 * parameterless constructor leaves both null.
 */
using Telerik.Windows.Documents.Model.Fields;

namespace Telerik.Windows.Documents.Model
{
	public class FieldPropertySetter
	{
		[XamlSerializable]
		public string PropertyName
		{
			get;
			set;
		}

		[XamlCompositePropertySerializable]
		public Field NestedFieldValue
		{
			get;
			set;
		}

		public FieldPropertySetter()
		{
		}

		public FieldPropertySetter(string propertyName, Field value)
		{
			this.PropertyName = propertyName;
			this.NestedFieldValue = value;
		}
	}
}
