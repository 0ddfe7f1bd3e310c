/*
 * Holds one field parameter either as a literal string or as a nested Field; each SetValue
 * overload clears the other form. It registers itself with its owning field on construction.
 * Reading a nested value first moves the nested field into the owner's document, updating it when
 * the document differed, and then returns the text of its Result fragment.
 */
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;

namespace Telerik.Windows.Documents.Model.Fields
{
	public class FieldProperty
	{
		private readonly Field owner;

		private readonly FieldPropertyDefinition propertyDefinition;

		private string value;

		private Field field;

		public FieldPropertyDefinition PropertyDefinition
		{
			get
			{
				return this.propertyDefinition;
			}
		}

		public Field Field
		{
			get
			{
				return this.field;
			}
		}

		public bool IsNestedField
		{
			get
			{
				return this.field != null;
			}
		}

		public FieldProperty(Field owner, FieldPropertyDefinition propertyDefinition)
		{
			this.owner = owner;
			this.propertyDefinition = propertyDefinition;
			this.owner.RegisterProperty(this);
		}

		public string GetValue()
		{
			if (this.field != null)
			{
				if (this.field.Document != this.owner.Document)
				{
					this.field.Document = this.owner.Document;
					this.field.Update();
				}
				DocumentFragment fragmentByDisplayMode = this.field.GetFragmentByDisplayMode(FieldDisplayMode.Result);
				string text = fragmentByDisplayMode.GetText();
				return text;
			}
			return this.value;
		}

		public void SetValue(string value)
		{
			this.field = null;
			this.value = value;
		}

		/// <summary>
		/// fieldValue must not be null, since its Document is assigned straight away.
		/// </summary>
		public void SetValue(Field fieldValue)
		{
			this.field = fieldValue;
			this.field.Document = this.owner.Document;
			this.value = null;
		}

		/// <summary>
		/// A null node gives an empty string, a nested-field node becomes a nested field, and any
		/// other node contributes its Text.
		/// </summary>
		public void SetValue(IFieldArgumentNode node)
		{
			if (node == null)
			{
				this.SetValue(string.Empty);
				return;
			}
			NestedFieldArgumentNode nestedFieldArgumentNode = node as NestedFieldArgumentNode;
			if (nestedFieldArgumentNode != null)
			{
				this.SetValue(nestedFieldArgumentNode.Field);
				return;
			}
			this.SetValue(node.Text);
		}

		/// <summary>
		/// The literal value is always copied; a nested field is deep-copied only when the source
		/// has one, otherwise this property's own field is left as it is.
		/// </summary>
		public void CopyPropertiesFrom(FieldProperty other)
		{
			this.value = other.value;
			if (other.field != null)
			{
				this.field = other.field.CreateDeepCopy();
			}
		}
	}
}
