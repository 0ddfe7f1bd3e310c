namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
	using System;
	using System.Linq;

	using ArtOfTest.Common.Design.Extensibility;
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Design;
	using ArtOfTest.WebAii.Design.Translation;
	using ArtOfTest.WebAii.ObjectModel;

	using Telerik.WebAii.Controls.Html;
	using Translators.Html.Common;

	/// <summary>
	/// Translator for telerik RadPivotGrid Pager control.
	/// </summary>
	public class PivotGridPagerTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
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
					// The pager is a table row, so the advanced part below searches that row for
					// its numeric text boxes.
					var locatorAttributes = new ArtOfTest.WebAii.Core.HtmlFindExpression(
						"class=~rpgPager",
						"tagname=tr");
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
			get { return typeof(PivotGridPager); }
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
		public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;
			Element commandElement = command.Element;

			if (command.BrowserCommandType == BrowserCommandType.Click)
			{
				PivotGridPagingActionType actionType;

				// The pager area the click landed in decides how the clicked element is read.
				var translatorActionType = GetActionType(commandElement);
				switch (translatorActionType)
				{
					case PivotGridPagerTranslatorActionType.NextPrev:
						actionType = PivotGridPagingActionType.None;
						// The class must match exactly; an element with extra classes stays
						// Unknown and nothing is recorded.
						switch (commandElement.CssClassAttributeValue)
						{
							case "rpgPageFirst":
								actionType = PivotGridPagingActionType.FirstPage;
								break;
							case "rpgPagePrev":
								actionType = PivotGridPagingActionType.PreviousPage;
								break;
							case "rpgPageNext":
								actionType = PivotGridPagingActionType.NextPage;
								break;
							case "rpgPageLast":
								actionType = PivotGridPagingActionType.LastPage;
								break;
						}

						if (actionType != PivotGridPagingActionType.None)
						{
							recordedDescriptor = new PivotGridPagingAction(translatorLocatorElement, actionType);
							return true;
						}

						break;
					case PivotGridPagerTranslatorActionType.NumberPart:
						int page;
						// A numbered link records a jump to that exact page number.
						if (int.TryParse(commandElement.InnerText, out page))
						{
							recordedDescriptor = new PivotGridPagingAction(translatorLocatorElement, page);
							return true;
						}
						else if ("...".Equals(commandElement.InnerText))
						{
							// An ellipsis link moves a block of pages, and which way depends on
							// its position among the links.
							var nextPrevPagesType = GetNextPreviousPagesType(commandElement);
							recordedDescriptor = new PivotGridPagingAction(translatorLocatorElement, nextPrevPagesType);
							return true;
						}

						break;
					case PivotGridPagerTranslatorActionType.Advanced:

						// we should click on the btn to enter the page or set page size
						string targetId = commandElement.IdAttributeValue;
						string controlId = string.Empty;
						// This default is only used when a known button id sets controlId; an
						// unknown id returns false below.
						PivotGridAdvancedPagerActionType actionTypeInternal = PivotGridAdvancedPagerActionType.GoToPage;
						if (targetId.Contains("_GoToPageLinkButton"))
						{
							actionTypeInternal = PivotGridAdvancedPagerActionType.GoToPage;
							controlId = "_GoToPage";
						}
						else if (targetId.Contains("_ChangePageSizeLinkButton"))
						{
							actionTypeInternal = PivotGridAdvancedPagerActionType.ChangePageSize;
							controlId = "_ChangePageSize";
						}

						if (string.IsNullOrEmpty(controlId))
						{
							return false;
						}

						// Reads the value shown in the matching numeric box at record time, so the
						// step replays that number; for example, 5 in the GoToPage box records
						// going to page 5.
						int valueFromNumTbx = int.Parse(translatorLocatorElement.As<HtmlTableRow>().Find.ByAttributes<RadNumericTextBox>("id=~" + controlId + "TextBox").DisplayValue);
						recordedDescriptor = new PivotGridAdvancedPagerAction(translatorLocatorElement, actionTypeInternal, valueFromNumTbx);
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the verifications.
		/// </summary>
		public Type[] GetVerifications()
		{
			// The pager offers no checks of its own.
			return new Type[0];
		}
		
		/// <summary>
		/// Gets a list of control actions that this translator can record.
		/// </summary>
		public override Type[] ControlActionTypes
		{
			get
			{
				// Both kinds of paging steps that TranslateCommand can produce must be listed
				// here.
				return new Type[]
					   {
						   typeof(PivotGridAdvancedPagerAction), 
						   typeof(PivotGridPagingAction)
					   };
			}
		}

		/// <summary>
		/// Gets the type of the pivot grid pager type action.
		/// </summary>
		/// <param name="commandElement">The command element.</param>
		private static PivotGridPagerTranslatorActionType GetActionType(Element commandElement)
		{
			// Get the very parent div since the commandElement's immediate parent may be "rpgPrecedingSeparator.
			HtmlDiv parentDiv = CommonHelper.GetControl(commandElement).Parent<HtmlDiv>();

			// Get the nums, btn or other parts.
			if (!parentDiv.CssClass.StartsWith("rpgWrap", StringComparison.Ordinal) && parentDiv.Parent<HtmlDiv>().CssClass.EndsWith("rpgNumPart", StringComparison.Ordinal))
			{
				// An element whose parent div is not the wrapper but whose grandparent ends with
				// rpgNumPart is a page number nested one level deeper, for example inside a
				// separator.
				return PivotGridPagerTranslatorActionType.NumberPart;
			}

			// Get the existing css classes.
			string allCssClasses = parentDiv.CssClass.Replace("rpgWrap", string.Empty).Trim();
			// Contains rather than Equals, so the arrow part is recognised even when it carries
			// extra classes.
			if (allCssClasses.Contains("rpgArrPart"))
			{
				return PivotGridPagerTranslatorActionType.NextPrev;
			}

			if (allCssClasses.Equals("rpgAdvPart"))
			{
				return PivotGridPagerTranslatorActionType.Advanced;
			}
			
			if (allCssClasses.Equals("rpgNumPart"))
			{
				return PivotGridPagerTranslatorActionType.NumberPart;
			}

			// None makes TranslateCommand record nothing for this click.
			return PivotGridPagerTranslatorActionType.None;
		}

		/// <summary>
		/// Gets the type of the next previous pages.
		/// </summary>
		/// <param name="element">The element.</param>
		private static PivotGridPagingActionType GetNextPreviousPagesType(Element element)
		{
			// The last anchor among the page links is the trailing ellipsis; any other ellipsis is
			// treated as the leading one.
			HtmlAnchor lastLinkButton = CommonHelper.GetControl(element).Parent<HtmlDiv>().Find.AllControls<HtmlAnchor>().Last();
			if (element.ElementType == ElementType.Span)
			{
				// A click on the text span inside the anchor is moved up to the anchor so it can
				// be compared with the link element.
				element = element.Parent;
			}

			if (!element.Equals(lastLinkButton.BaseElement))
			{
				return PivotGridPagingActionType.PreviousPages;
			}

			return PivotGridPagingActionType.NextPages;
		}
	}
}
