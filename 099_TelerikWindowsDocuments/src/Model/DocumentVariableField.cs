/*
 * Implements a DOCVARIABLE field that shows the value of a named document variable. The name is
 * held in a FieldProperty, so it may be plain text or a nested field. It is filled from the field
 * argument when the code is parsed and written back as the argument when the code is built. On
 * evaluation, the value from the document's DocumentVariables is used directly if it is a
 * DocumentFragment, wrapped if it is a RadDocument, and otherwise turned into text.
 */
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
	public class DocumentVariableField : CodeBasedField
	{
		public static readonly string FieldType = "DOCVARIABLE";

		public static readonly FieldPropertyDefinition VariableNameProperty = new FieldPropertyDefinition("VariableName");

		private readonly FieldProperty variableName;

		[XamlSerializable]
		public string VariableName
		{
			get
			{
				return this.variableName.GetValue();
			}
			set
			{
				// A nested-field name always counts as changed, so assigning a string replaces the
				// nested field even when its current result text is equal.
				if (this.variableName.IsNestedField || this.variableName.GetValue() != value)
				{
					this.variableName.SetValue(value);
					this.InvalidateCode();
				}
			}
		}

		public override string FieldTypeName
		{
			get
			{
				return FieldType;
			}
		}

		public DocumentVariableField()
		{
			this.variableName = new FieldProperty(this, DocumentVariableField.VariableNameProperty);
		}

		public override void CopyPropertiesFrom(Field fromField)
		{
			base.CopyPropertiesFrom(fromField);
			DocumentVariableField documentVariableField = (DocumentVariableField)fromField;
			this.variableName.CopyPropertiesFrom(documentVariableField.variableName);
		}

		public override Field CreateInstance()
		{
			return new DocumentVariableField();
		}

		protected override void BuildCodeOverride()
		{
			base.CodeBuilder.SetFieldArgument(this.variableName);
		}

		protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
		{
			this.variableName.SetValue(fieldCodeExpression.FieldArgumentNode);
		}

		/// <summary>
		/// Null becomes an empty string; any other value uses its own ToString.
		/// </summary>
		public static string ConvertValueToString(object value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			return value.ToString();
		}

		protected override DocumentFragment GetResultFragment()
		{
			// Without an owning document or a variable name there is nothing to look up, so the
			// result is empty text.
			if (base.Document == null || this.VariableName == null)
			{
				return this.CreateFragmentFromText(string.Empty);
			}
			object variableValue = base.Document.DocumentVariables.EvaluateVariableValue(this.VariableName);
			DocumentFragment documentFragment = variableValue as DocumentFragment;
			if (documentFragment != null)
			{
				return documentFragment;
			}
			RadDocument radDocument = variableValue as RadDocument;
			if (radDocument != null)
			{
				return new DocumentFragment(radDocument);
			}
			return this.CreateFragmentFromText(DocumentVariableField.ConvertValueToString(variableValue));
		}
	}
}
