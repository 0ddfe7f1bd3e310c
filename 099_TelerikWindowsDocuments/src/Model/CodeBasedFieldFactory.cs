using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Model.BibliographicReferences;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;

namespace Telerik.Windows.Documents.Model
{
	/// <summary>
	/// Makes the field that a field code names (by its field type, case-insensitively) and gives it the
	/// properties written in the code.
	/// </summary>
	internal static class CodeBasedFieldFactory
	{
		private static readonly Dictionary<string, Func<CodeBasedField>> FieldCreators = new Dictionary<string, Func<CodeBasedField>>(StringComparer.OrdinalIgnoreCase)
		{
			{ BibliographyField.FieldType, () => new BibliographyField() },
			{ CitationField.FieldType, () => new CitationField() },
			{ DateField.FieldType, () => new DateField() },
			{ DocumentVariableField.FieldType, () => new DocumentVariableField() },
			{ HyperlinkField.FieldType, () => new HyperlinkField() },
			{ IncludePictureField.FieldType, () => new IncludePictureField() },
			{ MergeField.FieldType, () => new MergeField() },
			{ NumPagesField.FieldType, () => new NumPagesField() },
			{ PageField.FieldType, () => new PageField() },
			{ PageReferenceField.FieldType, () => new PageReferenceField() },
			{ ReferenceField.FieldType, () => new ReferenceField() },
			{ SequentialField.FieldType, () => new SequentialField() },
			{ StyleReferenceField.FieldType, () => new StyleReferenceField() },
			{ TableOfContentsField.FieldType, () => new TableOfContentsField() },
			{ TCField.FieldType, () => new TCField() },
		};

		/// <summary>
		/// The field the code fragment describes, or null when the code names no known field type. A
		/// field of the same type as the original one starts as a copy of it, so what the code does not
		/// say is kept.
		/// </summary>
		public static CodeBasedField CreateFromFieldFragment(DocumentFragment codeFragment, CodeBasedField originalField)
		{
			if (codeFragment == null)
			{
				return null;
			}
			FieldCodeExpression expression = FieldCodeExpression.Parse(codeFragment);
			Func<CodeBasedField> creator;
			if (expression == null || !CodeBasedFieldFactory.FieldCreators.TryGetValue(expression.FieldTypeName, out creator))
			{
				return null;
			}
			CodeBasedField field = creator();
			if (originalField != null && originalField.GetType() == field.GetType())
			{
				field.CopyPropertiesFrom(originalField);
			}
			field.CopyPropertiesFromCode(expression);
			return field;
		}
	}
}
