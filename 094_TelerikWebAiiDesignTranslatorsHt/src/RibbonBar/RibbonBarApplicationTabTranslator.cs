/*
 * Locates and records ribbon bar application tabs. Locators matches li elements whose class
 * includes rrbApplicationTab, and RibbonBarTranslator is declared as the parent locator. When a
 * click is captured, TranslateCommand checks the clicked element's tag and class. On a match it
 * records a RibbonBarApplicationTabClickActionDescriptor bound to the tab element rather than to
 * the inner span or anchor. GetVerifications and ControlActionTypes list the verification and
 * action descriptor types offered for this control.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
	/// <summary>
	/// The translator provider for the ribbon bar application tab
	/// </summary>
    public class RibbonBarApplicationTabTranslator : RadControlLocator, IVerificationProvider
	{
		#region Fields

		/// <summary>
		/// Built lazily on the first read of Locators and then reused for the life of the
		/// translator.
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
					// The ~ form is a partial match, so an li whose class list holds
					// rrbApplicationTab alongside other classes still matches.
					HtmlFindExpression element = new HtmlFindExpression(
						"class=~rrbApplicationTab",
						"tagname=li");

					findExpressions =
						new HtmlFindExpression[]
                        { element };
				}

				return findExpressions;
			}
		}
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(RibbonBarTranslator) };
            }
        }
		public override Type ControlType
		{
			get { return typeof(RadRibbonBarApplicationTab); }
		}

		public override Boolean TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;

			// Parameters generally passed to all translators
			Element element = command.Element;
			ElementType elemType = (element as Element).ElementType;
			string cssClass = (element as Element).CssClassAttributeValue;
			if (command.BrowserCommandType == BrowserCommandType.Click)
			{
                // Three click targets qualify: a span whose class starts with rrbTablabel, a span
                // whose class starts with rrbTabText, or an anchor whose class starts with
                // rrbApplicationTab. StartsWith is ordinal, so case must match exactly. A class
                // list such as "x rrbTabText", where the name is not first, does not match.
                if (elemType == ElementType.Span && cssClass.StartsWith("rrbTablabel", StringComparison.Ordinal) || elemType == ElementType.Span && cssClass.StartsWith("rrbTabText", StringComparison.Ordinal) || elemType == ElementType.Anchor && cssClass.StartsWith("rrbApplicationTab", StringComparison.Ordinal))
                {
                    // The descriptor is bound to the locator element, which is the tab itself.
                    // Replay therefore clicks the tab, while the text comes from the element that
                    // was actually clicked.
                    Element parent = translatorLocatorElement;
                    RadRibbonBarApplicationTab control = parent.As<RadRibbonBarApplicationTab>();
                    recordedDescriptor = new RibbonBarApplicationTabClickActionDescriptor(
                        parent, element.GetPreservedInnerText(true));
                    return true;
                }    
			}
			
			// Any non-click command, or a click on an element that fails the checks above, returns
			// false and leaves the descriptor null.
			return false;
		}
		#endregion

        #region IVerificationProvider Members

        /// <summary>
        /// Verifications offered for an application tab cover its text and whether it is opened.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] {
               typeof(ApplicationTabTextVerificationDescriptor),
                typeof(ApplicationTabOpenedVerificationDescriptor)};
        }

        #endregion
        
        #region IActionProvider Members

        /// <summary>
        /// The click descriptor is the only action type offered for this control.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] {    
                    typeof(RibbonBarApplicationTabClickActionDescriptor)
                    };
            }
        }

        #endregion

	}
}
