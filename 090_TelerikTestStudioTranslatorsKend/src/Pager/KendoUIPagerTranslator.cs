/*
 * Recognises Kendo pagers on a page and turns clicks on their page links into select-page actions.
 * Locators finds elements that carry data-role=pager. TranslateCommand then receives each captured
 * command together with that pager element and the clicked element. It records a
 * KendoPagerSelectPage only for clicks whose target has a k-link class. GetVerifications lists the
 * pager checks offered for the control.
 */
using System;
using System.Linq;

using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestingFramework.Controls.KendoUI;

using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Pager
{
    public class KendoUIPagerTranslator: KendoUILocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Cached locator array, built on the first read of Locators and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets an array of locators for this translator
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null) // only build it once
                {
                    // Matches elements whose data-role attribute equals pager.
                    HtmlFindExpression divFindExpression = new HtmlFindExpression(new string[] { "data-role=pager" } ); 
                    findExpressions = new HtmlFindExpression[] { divFindExpression};
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// Gets the control Type for this translator
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(KendoPager); }
        }

		public override Type[] ControlActionTypes
		{
			// KendoPagerSelectPage is the only action type this translator records.
			get { return new Type[] {typeof(KendoPagerSelectPage)}; }
		}

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Set first so the out value is null whenever the method returns false.
            recordedDescriptor = null;
            ArtOfTest.WebAii.ObjectModel.Element element = command.Element;
            string cssClass = element.CssClassAttributeValue;

			if (BrowserCommandType.Click == command.BrowserCommandType)
			{
				KendoPager pager = translatorLocatorElement.As<KendoPager>();
				string cssPager = pager.CssClass;
				// This is a substring test on the class list. A clicked link with the class
				// "k-link" and the text "3" records a select-page action for "3"; all other clicks
				// fall through and return false.
				if (cssClass.Contains("k-link"))
				{
					// The action targets the pager element rather than the clicked link, and
					// stores the link's inner text as the page title.
					recordedDescriptor = new KendoPagerSelectPage(translatorLocatorElement, element.InnerText);

					return true;
				}
			}

            return false;
        }

		public Type[] GetVerifications()
		{
			return new Type[] { typeof(KendoUIPageSelectedVerificationDescriptor), typeof(KendoUIPagesCountVerificationDescriptor) };
		}


    }
}
