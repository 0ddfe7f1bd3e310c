/*
 * Locates buttons inside a Kendo filter menu and turns recorded clicks on them into
 * KendoFilterButtonClickAction steps. Locators builds its find expression once and caches it.
 * TranslateCommand handles only click commands, and the translator offers no control actions or
 * verifications.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;


namespace Telerik.TestStudio.Translators.KendoUI.FilterMenu
{
    #region Button Translator

    /// <summary>
    /// Translator for KENDO UI filter menu button
    /// </summary>
    public class KendoUIFilterMenuButtonTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Built lazily on first access and reused on every later call.
                if (findExpressions == null)
                {
                    // Matches a button tag whose class matches k-button; the hierarchy constraint
                    // below ties it to a form whose class matches k-filter-menu, keeping buttons
                    // outside a filter menu out of this translator.
                    HtmlFindExpression parent = new HtmlFindExpression("class=~k-button", "tagname=button");
                    findExpressions = new HtmlFindExpression[] { parent };

                    HtmlFindExpression hostClass = new HtmlFindExpression("class=~k-filter-menu", "tagname=form");
                    HierarchyConstraint hc = new HierarchyConstraint(hostClass, -2);
                    parent.AddHierarchyConstraint(hc);
                    findExpressions = new HtmlFindExpression[] { parent };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(KendoFilterMenuButton); }
        }

        public override Type[] ControlActionTypes
        {
            get { return new Type[0]; }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element element = command.Element;

            // Any other command type returns false with recordedDescriptor left null.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                KendoFilterMenuButton button = element.As<KendoFilterMenuButton>();
                // The button's name is read from the page at record time and kept in the step for
                // its description.
                recordedDescriptor = new KendoFilterButtonClickAction(element, button.ButtonName);
                return true;
            }
            return false;
        }

        public System.Type[] GetVerifications()
        {
            return new Type[0];
        }
    }

    #endregion
}
