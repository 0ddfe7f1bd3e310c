/*
 * Locator and recorder for individual panels inside a Kendo panel bar. Locators finds li elements
 * with the k-item class under a ul with the k-panelbar class, and this locator is nested under
 * KendoUIPanelBarTranslator. TranslateCommand turns qualifying clicks on a panel header or arrow
 * into a KendoPanelToggleState action. GetVerifications lists the five panel checks the recorder
 * can offer.
 */
using System;
using System.Linq;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.TestingFramework.Controls.KendoUI;



namespace Telerik.TestStudio.Translators.KendoUI.PanelBar
{
    public class KendoUIPanelTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches li elements whose class attribute includes k-item.
                    HtmlFindExpression leaf = new HtmlFindExpression(new string[] { "class=~k-item", "tagname=li"});
                    HtmlFindExpression parentNode = new HtmlFindExpression(new string[] { "tagname=ul", "class=~k-panelbar" });
                    // Ties the leaf expression to the ul.k-panelbar expression through a hierarchy
                    // constraint, so k-item list items outside a panel bar are excluded.
                    leaf.AddHierarchyConstraint(new HierarchyConstraint(parentNode, -1));
                    this.findExpressions = new HtmlFindExpression[] { leaf };
                }
                return this.findExpressions;
            }   
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Panels are located only within elements found by the panel bar translator.
                return new Type[] { typeof(KendoUIPanelBarTranslator) };
            }
        }

        public override Type ControlType
        {
            get { return typeof(KendoPanel); }
        }

        public override Type[] ControlActionTypes
        {
            // KendoPanelToggleState is the only action type this translator records.
            get { return new Type[1] { typeof(KendoPanelToggleState) }; }
        }

        public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element eCommandSrc = command.Element;
            // Class list of the clicked element, which may be a child of the panel, such as its
            // header link or arrow icon.
            string cssClasses = eCommandSrc.CssClassAttributeValue;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {

                KendoPanel panelLocator = translatorLocatorElement.As<KendoPanel>();
                // The panel's CSS classes are passed to the toggle action, which treats
                // k-state-active as "close".
                string divCssClass = panelLocator.CssClass;
                KendoPanelBar pb = panelLocator.PanelBar;

                // Only clicks on a header link (k-link) or an arrow icon (k-i-arrow) count; clicks
                // on panel content are not recorded.
                if (cssClasses.Contains("k-link") || cssClasses.Contains("k-i-arrow"))
                {
                    // Clicks on a disabled panel record nothing.
                    if (!panelLocator.Disabled)
                    {
                        // In "multiple" expand mode every header click is recorded. In any other
                        // mode, a click on an already expanded panel is not recorded, for example
                        // a second click on the open panel in "single" mode.
                        if (pb.ExpandMode == "multiple" || !panelLocator.Expanded)
                        {
                            recordedDescriptor = new KendoPanelToggleState(translatorLocatorElement, panelLocator.PanelTitle, divCssClass);
                            return true;
                        }
                    }
                }
            }
            // Any other command type or target falls through with no descriptor.
            return false;
        }

        public Type[] GetVerifications()
        {
            // These five panel verifications are offered in the recorder for a located panel.
            return new Type[] 
            {
                typeof(KendoUIPanelDisabledVerificationDescriptor),
                typeof(KendoUIPanelExpandedVerificationDescriptor),
                 typeof(KendoUIPanelSelectedVerificationDescriptor),
                 typeof(KendoUIPanelTitleVerificationDescriptor),
                 typeof(KendoUIPanelIndexVerificationDescriptor)
            };
        }
    }
}
