/*
 * Locates text boxes inside a Kendo filter menu and turns recorded typing into
 * KendoFilterInputTypeAction steps. The find expression is built once and cached. Only SetText
 * commands are translated, and the translator offers no control actions or verifications.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design;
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
    #region Input Translator

    /// <summary>
    /// Translator for KENDO UI filter menu INPUT type
    /// </summary>
    public class KendoUIFilterMenuInputTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Built lazily on first access and reused on every later call.
                if (findExpressions == null)
                {
                    // Matches an input tag whose class matches k-textbox, constrained below to sit
                    // under a form whose class matches k-filter-menu.
                    HtmlFindExpression parent = new HtmlFindExpression("class=~k-textbox", "tagname=input");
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
            get { return typeof(KendoFilterMenuInput); }
        }

        public override Type[] ControlActionTypes
        {
            get { return new Type[0]; }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element element = command.Element;


            // Other commands, including clicks on the input, return false with no descriptor.
            if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                // For SetText the command data is a TextTypingInfo holding the typed text; the
                // step targets the element the translator located, and consecutive steps are later
                // merged by the action's InterceptTranslation.
                recordedDescriptor = new KendoFilterInputTypeAction(translatorLocatorElement, ((TextTypingInfo)command.Data).TypedText);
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
