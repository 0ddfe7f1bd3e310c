namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
	using System;

	using ArtOfTest.Common.Design.Extensibility;
	using ArtOfTest.Common.Design.Extensibility.Descriptors;
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Design;
	using ArtOfTest.WebAii.Design.Translation;
	using ArtOfTest.WebAii.ObjectModel;

	using Telerik.WebAii.Controls.Html;
	using Translators.Html.Common;

	/// <summary>
	/// Translator for telerik RadPivotGrid FilterZone control.
	/// </summary>
	public class PivotGridFilterZoneTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
	{
		private ArtOfTest.Common.IFindExpression[] findExpressions;

		/// <summary>
		/// Gets the locators that find this control on an Element root object or below.
		/// </summary>
		public override ArtOfTest.Common.IFindExpression[] Locators
		{
			get
			{
				if (this.findExpressions == null)
				{
					// Matches any td whose class contains rpgFilterZone; PivotGridTranslator as
					// parent keeps the search inside a pivot grid.
					var locatorAttributes = new ArtOfTest.WebAii.Core.HtmlFindExpression(
						"class=~rpgFilterZone", 
						"tagname=td");
					this.findExpressions = new[] { locatorAttributes };
				}

				return this.findExpressions;
			}
		}

		/// <summary>
		/// Gets the types of the parent locators.
		/// </summary>
		public override Type[] ParentLocators
		{
			get
			{
				return new[] { typeof(PivotGridTranslator) };
			}
		}

		/// <summary>
		/// Gets the control type.
		/// </summary>
		public override Type ControlType
		{
			get { return typeof(PivotGridFilterZone); }
		}

		/// <summary>
		/// Gets the verifications.
		/// </summary>
		public Type[] GetVerifications()
		{
			return new[] { typeof(FilterZoneFieldsCountVerificationDescriptor) };
		}

		/// <summary>
		/// Translates the command.
		/// </summary>
		/// <param name="translatorLocatorElement">The translator locator element.</param>
		/// <param name="command">The command.</param>
		/// <param name="recordedDescriptor">The translated action descriptor.</param>
		/// <returns>
		/// <c>true</c> if this translator can translate the specified action; otherwise,
		/// <c>false</c>.
		/// </returns>
		public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;

			Element commandElement = command.Element;
            // The locator element is expected to be the zone td, since the locator only matches td
            // elements.
            HtmlTableCell zoneTableCell = translatorLocatorElement.As<HtmlTableCell>();

            // Gets the PivotGrid control by parent.
            RadPivotGrid PivotGridControl = zoneTableCell.Parent<RadPivotGrid>();

            // A right click is recorded only while the grid has zone context menus enabled;
            // otherwise no menu opens, so there is no step to record.
            if (command.BrowserCommandType == BrowserCommandType.RightClick &&
                 PivotGridControl.EnableZoneContextMenu)
            {
                // The zone type tells the recorded step which zone's menu to open on playback.
                recordedDescriptor = new ShowZoneContextMenu(translatorLocatorElement,
                                                PivotGridFieldZoneType.Filter);
                return true;
            }

			// Left clicks and other commands on the filter zone produce no step here.
			return false;
		}
	}
}
