/*
 * Implements a HYPERLINK field whose URI, in-document location and target are FieldProperty values
 * that may be nested fields. Parsing reads the URI from the field argument and the location and
 * target from the \l and \t switches, and building writes them back the same way. Each property
 * setter calls InvalidateCode on a change. HyperlinkInfo bridges these properties to the rest of
 * the model, and the result reuses the existing result fragment when one exists, refreshing its
 * hyperlink info.
 */
using System;
using System.Linq;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;

namespace Telerik.Windows.Documents.Model
{
	public class HyperlinkField : CodeBasedField
	{
		public static readonly string FieldType = "HYPERLINK";

		public static readonly FieldPropertyDefinition NavigateUriProperty = new FieldPropertyDefinition("NavigateUri");

		public static readonly FieldPropertyDefinition LocationInFileProperty = new FieldPropertyDefinition("LocationInFile");

		public static readonly FieldPropertyDefinition TargetProperty = new FieldPropertyDefinition("Target");

		private static readonly string SelfTarget = "_self";

		private static readonly string BlankTarget = "_blank";

		private static readonly string HyperlinkNotValidError = "Hyperlink reference not valid.";

		private static readonly string LocationInFileSwitch = "\\l";

		private static readonly string NewWindowSwitch = "\\n";

		private static readonly string TargetSwitch = "\\t";

		private readonly FieldProperty navigateUri;

		private readonly FieldProperty locationInFile;

		private readonly FieldProperty target;

		public override string FieldTypeName
		{
			get
			{
				return FieldType;
			}
		}

		[XamlSerializable]
		public string NavigateUri
		{
			get
			{
				return this.navigateUri.GetValue();
			}
			set
			{
				// A nested value always counts as changed, so a plain string replaces it even when
				// the text matches.
				if (this.navigateUri.IsNestedField || this.navigateUri.GetValue() != value)
				{
					this.navigateUri.SetValue(value);
					this.InvalidateCode();
				}
			}
		}

		[XamlSerializable]
		public string LocationInFile
		{
			get
			{
				return this.locationInFile.GetValue();
			}
			set
			{
				if (this.locationInFile.IsNestedField || this.locationInFile.GetValue() != value)
				{
					this.locationInFile.SetValue(value);
					this.InvalidateCode();
				}
			}
		}

		[XamlSerializable]
		public string Target
		{
			get
			{
				return this.target.GetValue();
			}
			set
			{
				if (this.target.IsNestedField || this.target.GetValue() != value)
				{
					this.target.SetValue(value);
					this.InvalidateCode();
				}
			}
		}

		internal override bool PreserveFieldOnUpdate
		{
			get
			{
				return true;
			}
		}

		public HyperlinkInfo HyperlinkInfo
		{
			get
			{
				HyperlinkInfo hyperlinkInfo = new HyperlinkInfo();
				hyperlinkInfo.NavigateUri = this.NavigateUri;
				// A non-empty location overrides the URI: the link becomes an anchor pointing at
				// that location.
				if (!string.IsNullOrEmpty(this.LocationInFile))
				{
					hyperlinkInfo.IsAnchor = true;
					hyperlinkInfo.NavigateUri = this.LocationInFile;
				}
				hyperlinkInfo.Target = HyperlinkTargets.Blank;
				// The comparison ignores case, so "_SELF" also gives Self; a null or any other
				// target stays Blank.
				if (string.Compare(this.Target, HyperlinkField.SelfTarget, StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					hyperlinkInfo.Target = HyperlinkTargets.Self;
				}
				return hyperlinkInfo;
			}
			set
			{
				// One of LocationInFile and NavigateUri is always set to empty here, so the getter
				// reads the link back the same way.
				if (value.IsAnchor)
				{
					this.LocationInFile = value.NavigateUri;
					this.NavigateUri = string.Empty;
				}
				else
				{
					this.LocationInFile = string.Empty;
					this.NavigateUri = value.NavigateUri;
				}
				// Only Blank maps to "_blank"; every other target value maps to "_self".
				this.Target = (value.Target == HyperlinkTargets.Blank ? HyperlinkField.BlankTarget : HyperlinkField.SelfTarget);
			}
		}

		public HyperlinkField()
		{
			this.navigateUri = new FieldProperty(this, HyperlinkField.NavigateUriProperty);
			this.locationInFile = new FieldProperty(this, HyperlinkField.LocationInFileProperty);
			this.target = new FieldProperty(this, HyperlinkField.TargetProperty);
		}

		public HyperlinkField(HyperlinkInfo info, string hyperlinkText)
		: this()
		{
			this.HyperlinkInfo = info;
			// HyperlinkInfo is set first so the result fragment is built from the same info the
			// properties now hold.
			base.ResultFragment = this.MakeHyperlinkFragmentFromText(hyperlinkText, info);
		}

		public HyperlinkField(HyperlinkInfo info, DocumentFragment fragment)
		: this()
		{
			this.HyperlinkInfo = info;
			base.ResultFragment = this.MakeHyperlinkFragment(fragment, info);
		}

		protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
		{
			this.navigateUri.SetValue(fieldCodeExpression.FieldArgumentNode);
			this.locationInFile.SetValue(fieldCodeExpression.GetSwitchArgument(HyperlinkField.LocationInFileSwitch));
			// The \t argument is assigned right after this, so it replaces the value set here.
			if (fieldCodeExpression.ContainsSwitch(HyperlinkField.NewWindowSwitch))
			{
				this.Target = "_blank";
			}
			this.target.SetValue(fieldCodeExpression.GetSwitchArgument(HyperlinkField.TargetSwitch));
		}

		protected override void BuildCodeOverride()
		{
			base.CodeBuilder.SetFieldArgument(this.navigateUri);
			// The \n switch is not written back; the target travels only through the \t argument.
			base.CodeBuilder.AddSwitch(HyperlinkField.LocationInFileSwitch, this.locationInFile);
			base.CodeBuilder.AddSwitch(HyperlinkField.TargetSwitch, this.target);
		}

		public override void CopyPropertiesFrom(Field fromField)
		{
			base.CopyPropertiesFrom(fromField);
			HyperlinkField hyperlinkField = (HyperlinkField)fromField;
			this.navigateUri.CopyPropertiesFrom(hyperlinkField.navigateUri);
			this.locationInFile.CopyPropertiesFrom(hyperlinkField.locationInFile);
			this.target.CopyPropertiesFrom(hyperlinkField.target);
		}

		protected override DocumentFragment GetResultFragment()
		{
			HyperlinkInfo hyperlinkInfo = this.HyperlinkInfo;
			string navigateUri = hyperlinkInfo.NavigateUri;
			// With neither a URI nor a location, the result is error text instead of a link.
			if (string.IsNullOrEmpty(navigateUri))
			{
				return this.CreateFragmentFromText(HyperlinkField.HyperlinkNotValidError);
			}
			// With no existing result, the URI or location itself becomes the link text.
			if (this.IsResultFragmentEmpty())
			{
				return this.MakeHyperlinkFragmentFromText(navigateUri, hyperlinkInfo);
			}
			// The stored result is deep-copied so it is not changed; its first hyperlink start
			// gets the current info, or the whole copy is wrapped when it has none.
			DocumentFragment documentFragment = base.ResultFragment.CreateDeepCopy();
			HyperlinkRangeStart hyperlinkRangeStart = documentFragment.EnumerateChildrenOfType<HyperlinkRangeStart>().FirstOrDefault<HyperlinkRangeStart>();
			if (hyperlinkRangeStart == null)
			{
				return this.MakeHyperlinkFragment(documentFragment, hyperlinkInfo);
			}
			hyperlinkRangeStart.HyperlinkInfo = hyperlinkInfo;
			return documentFragment;
		}

		public override Field CreateInstance()
		{
			return new HyperlinkField();
		}

		internal DocumentFragment MakeHyperlinkFragmentFromText(string hyperlinkText, HyperlinkInfo info)
		{
			Span span = new Span(hyperlinkText);
			// The span gets the default hyperlink style before being wrapped into a hyperlink
			// range.
			span.StyleName = RadDocumentDefaultStyles.HyperlinkStyleName;
			DocumentFragment documentFragment = DocumentFragment.CreateFromInline(span);
			documentFragment = this.MakeHyperlinkFragment(documentFragment, info);
			return documentFragment;
		}
	}
}
