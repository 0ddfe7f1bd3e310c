/*
 * Marks the start of a field's range and owns the Field object, pointing the field's FieldStart
 * back here on every non-null assignment. Update re-parses the field's code fragment into a fresh
 * code-based field, carries over the saved state and display mode, and swaps the new field in.
 * When the factory returns null, it falls back to a NotSupportedField instead. The fieldState
 * dictionary is shared between Update and CachePaginationInformation as the store where field
 * state is saved and restored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
	[ContentProperty("Field")]
	public class FieldRangeStart : FieldRangeStartBase, IFieldRangeMarker
	{
		private Field field;

		private readonly Dictionary<string, object> fieldState;

		[XamlSerializable]
		public Field Field
		{
			get
			{
				return this.field;
			}
			set
			{
				this.field = value;
				if (this.field != null)
				{
					this.field.FieldStart = this;
				}
			}
		}

		internal StyleDefinition DefaultSpanStyle
		{
			get;
			private set;
		}

		public FieldRangeStart()
		{
			this.DefaultSpanStyle = new StyleDefinition(StyleType.Character);
			this.fieldState = new Dictionary<string, object>();
		}

		/// <summary>
		/// The new default style takes the span's local properties and is based on the span's own
		/// style, so both are kept.
		/// </summary>
		internal void UpdateDefaultSpanStyle(Span span)
		{
			this.DefaultSpanStyle = span.ExtractStyleFromLocalProperties();
			this.DefaultSpanStyle.BasedOn = span.Style;
		}

		public void Update()
		{
			if (this.Field == null)
			{
				return;
			}
			this.Field.UpdateDefaultSpanStyle();
			// The current field is passed to the factory as the second argument; a null result
			// leads to the NotSupportedField branch below.
			CodeBasedField codeBasedField = CodeBasedFieldFactory.CreateFromFieldFragment(this.Field.CodeFragment, this.Field as CodeBasedField);
			if (codeBasedField != null)
			{
				// State is saved from the old field before the swap and restored into the new one,
				// so the order save, assign, restore, then Update must be kept.
				this.Field.SaveState(this.fieldState, false);
				codeBasedField.DisplayMode = this.Field.DisplayMode;
				this.Field = codeBasedField;
				this.Field.RestoreState(this.fieldState);
				this.Field.Update();
				return;
			}
			NotSupportedField notSupportedField = new NotSupportedField();
			notSupportedField.FieldStart = this;
			notSupportedField.CopyPropertiesFrom(this.Field);
			notSupportedField.Update();
			notSupportedField.DisplayMode = this.Field.DisplayMode;
			this.Field = notSupportedField;
		}

		protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
		{
			base.CopyPropertiesFromOverride(fromElement);
			FieldRangeStart fieldRangeStart = (FieldRangeStart)fromElement;
			if (fieldRangeStart.Field != null)
			{
				// The source field is deep-copied rather than shared, and assigning it through
				// Field also points its FieldStart at this element.
				this.Field = fieldRangeStart.Field.CreateDeepCopy();
			}
			this.DefaultSpanStyle.CopyPropertiesFrom(fieldRangeStart.DefaultSpanStyle);
		}

		protected override void CopyContentFromOverride(DocumentElement fromElement)
		{
		}

		protected override DocumentElement CreateNewElementInstance()
		{
			return new FieldRangeStart();
		}

		internal void CachePaginationInformation()
		{
			// Field is dereferenced without a check, so a field must already be assigned when this
			// is called.
			this.Field.SaveState(this.fieldState, true);
		}
	}
}
