/*
 * Locates and records ribbon bar menus. Locators matches a menu by its anchor and a related span,
 * and RibbonBarGroupTranslator is declared as the parent locator. When a click is captured,
 * TranslateCommand wraps the located menu element and reads the menu's item index and quick access
 * state from it. For a menu that is not in quick access, it also reads the parent group and tab
 * indices. The result is a RibbonBarMenuOpenActionDescriptor. GetVerifications and
 * ControlActionTypes list the descriptor types offered for menus.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;


namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
	/// <summary>
	/// The translator provider for the ribbon bar menu
	/// </summary>
	public class RibbonBarMenuTranslator : RadControlLocator, IVerificationProvider
	{
		#region Fields

		/// <summary>
		/// Created on the first read of Locators and reused afterwards.
		/// </summary>
		private IFindExpression[] findExpressions;

		#endregion
		
		#region ControlTranslatorBase Members
		
		public override IFindExpression[] Locators
		{
			get
			{
				if (findExpressions == null)
				{
                    // The anchor's class only has to contain rrbButtonOut.
                    HtmlFindExpression element = new HtmlFindExpression(
                        "class=~rrbButtonOut",
                        "tagname=a");
                    // This span's class is compared as the exact string "rrbButtonMid
                    // rrbMenuButton". The span is attached to the anchor as a level-1 hierarchy
                    // constraint, which is what singles out menu buttons among anchors carrying
                    // rrbButtonOut.
                    HtmlFindExpression itemText = new HtmlFindExpression(
                        "class=rrbButtonMid rrbMenuButton",
                        "tagname=span");
                    element.AddHierarchyConstraint(new HierarchyConstraint(itemText, 1));
					findExpressions =
                        new HtmlFindExpression[] { element };
				}

				return findExpressions;
			}
		}
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(RibbonBarGroupTranslator) };
            }
        }
		public override Type ControlType
		{
			get { return typeof(RadRibbonBarMenu); }
		}

		public override Boolean TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;

			// Parameters generally passed to all translators
			Element element = command.Element;
			string cssClass = element.CssClassAttributeValue;
			// A click qualifies when the target's class contains "rrb" anywhere, for example
			// "rrbButtonMid rrbMenuButton". The check is case-sensitive.
			if (command.BrowserCommandType == BrowserCommandType.Click && cssClass.Contains("rrb"))
                
			{

                // The wrapper is built from the located menu element, not from the clicked inner
                // element, so the indices describe the menu itself.
                RadRibbonBarMenu control = translatorLocatorElement.As<RadRibbonBarMenu>();

                // A quick access menu records only its item index. The tab and group indices stay
                // at 0 in the descriptor.
                if (control.QuickAccessEnabled)
                {
                    recordedDescriptor = new RibbonBarMenuOpenActionDescriptor(
                    translatorLocatorElement, control.ItemIndex);
                }
                else
                {
                    // Arguments go in the order item, group, tab. ParentGroup and ParentTab are
                    // read from the page as it is at record time.
                    recordedDescriptor = new RibbonBarMenuOpenActionDescriptor(
                       translatorLocatorElement, control.ItemIndex, control.ParentGroup.GroupIndex, control.ParentTab.TabIndex);
                }
				return true;
			}
			
			// Non-click commands, and clicks whose class lacks "rrb", return false with a null
			// descriptor.
			return false;
		}

        #endregion

        #region IVerificationProvider Members

        /// <summary>
        /// Verifications offered for a menu cover item text, image URL, enabled state, opened state
        /// and item count.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] {
                typeof(RibbonBarItemTextVerificationDescriptor),
                typeof(RibbonBarItemImageUrlVerificationDescriptor), 
				typeof(ItemEnabledVerificationDescriptor),
				typeof(MenuOpenedVerificationDescriptor),
                typeof(RibbonBarMenuItemsCountVerificationDescriptor)};
        }

        #endregion

        #region IActionProvider Members

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] {    
                    typeof(RibbonBarMenuOpenActionDescriptor)
                    };
            }
        }

        #endregion

	}
}
