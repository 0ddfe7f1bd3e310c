using Telerik.Windows.Documents.Model.Fields.CodeExpressions;

namespace Telerik.Windows.Documents.Model
{
	/// <summary>
	/// A field whose properties are written in its code (field type, argument and switches) and read back
	/// from it. The code is built again from the properties after each change of them.
	/// </summary>
	public abstract partial class CodeBasedField : Field
	{
		private readonly FieldCodeBuilder codeBuilder = new FieldCodeBuilder();

		private DocumentFragment codeFragment;

		protected FieldCodeBuilder CodeBuilder
		{
			get
			{
				return this.codeBuilder;
			}
		}

		public override DocumentFragment CodeFragment
		{
			get
			{
				if (this.codeFragment == null)
				{
					this.codeFragment = this.GetCodeFragment();
				}
				return this.codeFragment;
			}
			protected internal set
			{
				this.codeFragment = value;
			}
		}

		/// <summary>
		/// The properties changed: the code is built again when next asked for.
		/// </summary>
		protected void InvalidateCode()
		{
			this.codeFragment = null;
		}

		internal override void SetFragmentByDisplayMode(FieldDisplayMode displayMode, DocumentFragment fragment)
		{
			if (displayMode == FieldDisplayMode.Code)
			{
				this.codeFragment = fragment;
				return;
			}
			base.SetFragmentByDisplayMode(displayMode, fragment);
		}

		/// <summary>
		/// The code built from the properties: the field type, then what BuildCodeOverride adds.
		/// </summary>
		protected virtual DocumentFragment GetCodeFragment()
		{
			this.codeBuilder.Clear();
			this.codeBuilder.SetFieldType(this.FieldTypeName);
			this.BuildCodeOverride();
			this.AddFormattingSwitches();
			return this.codeBuilder.ToFragment(this.FieldStart != null ? this.FieldStart.DefaultSpanStyle : null);
		}

		protected virtual void BuildCodeOverride()
		{
		}

		protected virtual void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
		{
		}

		internal void CopyPropertiesFromCode(FieldCodeExpression fieldCodeExpression)
		{
			this.CopyPropertiesFromCodeExpression(fieldCodeExpression);
			this.CopyFormattingFromCodeExpression(fieldCodeExpression);
			this.InvalidateCode();
		}

		public override void CopyPropertiesFrom(Field fromField)
		{
			base.CopyPropertiesFrom(fromField);
			CodeBasedField codeBasedField = fromField as CodeBasedField;
			if (codeBasedField != null)
			{
				this.CopyFormattingFrom(codeBasedField);
			}

			if (codeBasedField != null && codeBasedField.codeFragment != null && codeBasedField.GetType() == this.GetType())
			{
				this.codeFragment = codeBasedField.codeFragment.CreateDeepCopy();
			}
		}
	}
}
