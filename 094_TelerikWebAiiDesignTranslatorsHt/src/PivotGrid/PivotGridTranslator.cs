namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
	using System;

	using ArtOfTest.Common.Design.Extensibility;
	using ArtOfTest.Common.Design.Extensibility.Descriptors;
	using ArtOfTest.WebAii.Design;
	using ArtOfTest.WebAii.Design.Translation;
	using ArtOfTest.WebAii.ObjectModel;

	using Telerik.WebAii.Controls.Html;
	using Translators.Html.Common;

	/// <summary>
	/// Translator of the RadPivotGrid itself: the parent locator of its zone, pager, field and configuration panel
	/// translators, offering the verifications that target the whole grid. The grid's parts record their own actions.
	/// </summary>
	public class PivotGridTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
	{
		private ArtOfTest.Common.IFindExpression[] findExpressions;

		public override ArtOfTest.Common.IFindExpression[] Locators
		{
			get
			{
				if (this.findExpressions == null)
				{
					// The grid's outer div, as RadPivotGrid locates itself; the fields container carries the same
					// class and is left out.
					var locatorAttributes = new ArtOfTest.WebAii.Core.HtmlFindExpression(
						"class=~RadPivotGrid",
						"class=!rpgFieldsContainer",
						"tagname=div");
					this.findExpressions = new[] { locatorAttributes };
				}

				return this.findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadPivotGrid); }
		}

		public Type[] GetVerifications()
		{
			return new[] {
				typeof(LayoutVerificationDescriptor),
				typeof(VerticalScrollVerificationDescriptor),
				typeof(ZoneContextMenuVerificationDescriptor),
				typeof(AllowFieldsReorderingVerificationDescriptor),
				typeof(FieldsCountVerificationDescriptor) };
		}

		public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;
			return false;
		}
	}
}
