using System.Collections.Generic;
using System.Text;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model.Fields.CodeExpressions
{
	/// <summary>
	/// Writes a field's code from its properties: the field type, the field argument, then the switches
	/// with their arguments. Text with spaces or quotes is quoted; a nested field is put in as its range.
	/// </summary>
	public class FieldCodeBuilder
	{
		private readonly List<object> parts = new List<object>();

		private string fieldType;

		private object fieldArgument;

		public void Clear()
		{
			this.parts.Clear();
			this.fieldType = null;
			this.fieldArgument = null;
		}

		public void SetFieldType(string fieldType)
		{
			this.fieldType = fieldType;
		}

		public void SetFieldArgument(FieldProperty property)
		{
			this.fieldArgument = FieldCodeBuilder.GetArgument(property);
		}

		public void AddSwitch(string switchName)
		{
			this.parts.Add(switchName);
		}

		/// <summary>
		/// Adds the switch with the property as its argument; nothing when the property has no value.
		/// </summary>
		public void AddSwitch(string switchName, FieldProperty property)
		{
			object argument = FieldCodeBuilder.GetArgument(property);
			if (argument == null)
			{
				return;
			}
			this.parts.Add(switchName);
			this.parts.Add(argument);
		}

		private static object GetArgument(FieldProperty property)
		{
			if (property.IsNestedField)
			{
				return property.Field;
			}
			string value = property.GetValue();
			if (string.IsNullOrEmpty(value))
			{
				return null;
			}
			return FieldCodeBuilder.Quote(value);
		}

		private static string Quote(string value)
		{
			if (value.IndexOf(' ') < 0 && value.IndexOf('"') < 0 && value.IndexOf('\t') < 0)
			{
				return value;
			}
			return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		/// <summary>
		/// The code as a fragment of spans (in the given style) and nested field ranges.
		/// </summary>
		public DocumentFragment ToFragment(StyleDefinition spanStyle)
		{
			DocumentFragment fragment = new DocumentFragment();
			StringBuilder text = new StringBuilder(" ").Append(this.fieldType).Append(" ");
			List<object> all = new List<object>();
			if (this.fieldArgument != null)
			{
				all.Add(this.fieldArgument);
			}
			all.AddRange(this.parts);
			foreach (object part in all)
			{
				Field nested = part as Field;
				if (nested == null)
				{
					text.Append((string)part).Append(" ");
					continue;
				}
				FieldCodeBuilder.AddSpan(fragment, text.ToString(), spanStyle);
				text.Clear();
				FieldRangeStart start = new FieldRangeStart();
				start.Field = nested.CreateDeepCopy();
				FieldRangeEnd end = new FieldRangeEnd();
				end.PairWithStart(start);
				fragment.Add(start);
				foreach (DocumentElement element in start.Field.GetFragmentByDisplayMode(start.Field.DisplayMode).CreateDeepCopy().DocumentElementsList)
				{
					fragment.Add(element);
				}
				fragment.Add(end);
				text.Append(" ");
			}
			FieldCodeBuilder.AddSpan(fragment, text.ToString(), spanStyle);
			return fragment;
		}

		private static void AddSpan(DocumentFragment fragment, string text, StyleDefinition spanStyle)
		{
			if (text.Length == 0)
			{
				return;
			}
			Span span = new Span(text);
			if (spanStyle != null)
			{
				span.CopyPropertiesFromStyle(spanStyle);
			}
			fragment.Add(span);
		}
	}
}
