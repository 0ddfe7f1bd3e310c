/*
 * Locates individual Kendo tabs as li items inside a tab strip list, and records clicks on a tab's
 * link as a KendoTabSelect step. KendoUITabStripTranslator is declared as its parent locator, and
 * GetVerifications lists the four tab-level checks: selected, disabled, index and title.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    public class KendoUITabTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // The find expressions are built on first access and cached for later calls.
                if (this.findExpressions == null)
                {
                    // Matches li elements whose class contains "k-item". The "=~" operator is a
                    // partial match, not an exact one.
                    HtmlFindExpression childHand = new HtmlFindExpression(new string[] { "class=~k-item", "tagname=li" });
                    

                    // Describes the enclosing list: a ul whose class contains "k-tabstrip".
                    HtmlFindExpression parentHand = new HtmlFindExpression(new string[] { "tagname=ul", "class=~k-tabstrip" });
          


                    // The li match is tied to the tab strip ul through a hierarchy constraint, so
                    // k-item list items outside a tab strip list are not matched.
                    childHand.AddHierarchyConstraint(new HierarchyConstraint(parentHand, new int[] { -1 }));

                    this.findExpressions = new HtmlFindExpression[] { childHand };
                }
                return this.findExpressions;


            }
        }
        public override Type ControlType
        {
            get { return typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab); }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[]{typeof(KendoUITabStripTranslator)};
            }
        }

        public override Type[] ControlActionTypes
        {
            get { return new Type[0]; }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element element = command.Element;
            if (command.BrowserCommandType == ArtOfTest.WebAii.Design.BrowserCommandType.Click)
            {
                // Only clicks whose target class contains "k-link" are recorded. The substring
                // test also matches any longer class name containing that text.
                if (element.CssClassAttributeValue.Contains("k-link"))

                {
                    // The step is bound to the located tab element rather than the clicked link.
                    // Its label is the link's trimmed text, for example "  Home " becomes "Home".
                    recordedDescriptor = new KendoTabSelect(translatorLocatorElement, element.GetPreservedInnerText(true).Trim());
                    return true;
                }
            }
            // Non-click commands, and clicks elsewhere in the tab, leave recordedDescriptor null
            // and return false.
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[]{ typeof(KendoUITabSelectedVerificationDescriptor),
                typeof(KendoUITabDisabledVerificationDescriptor),
            typeof(KendoUITabIndexVerificationDescriptor),
                typeof(KendoUITabTitleVerificationDescriptor)
            };
        }
    }
}
