/*
 * Identifies RadDock command buttons in the page and turns recorded clicks on them into dock
 * command actions. Locators builds one find expression for anchor elements placed under a dock's
 * command list and caches it. ParentLocators ties this locator to DockTranslator, and
 * GetVerifications offers only the command AutoPostBack check.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class DockCommandTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Holds the locator array built on the first Locators read; later reads return this same
        /// array.
        /// </summary>
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Matches anchors only, then narrows the match with the two hierarchy
                    // constraints below.
                    var findExpression = new HtmlFindExpression("TagName=a");

                    // Requires a ul with class rdCommands at hierarchy offset -2 from the anchor,
                    // which ties matches to a dock's command list.
                    var constraint = new HtmlFindExpression("class=rdCommands", "TagName=ul");
                    var constraintInfo = new HierarchyConstraint(constraint, -2);
                    findExpression.AddHierarchyConstraint(constraintInfo);

                    // Adds a second constraint, a span at hierarchy offset 1, so an anchor must
                    // satisfy both relations to match.
                    constraint = new HtmlFindExpression("TagName=span");
                    constraintInfo = new HierarchyConstraint(constraint, 1);
                    findExpression.AddHierarchyConstraint(constraintInfo);

                    findExpressions = new IFindExpression[] { findExpression };
                }

                return findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Names DockTranslator as the parent locator, placing commands inside docks.
                return new Type[] { typeof(DockTranslator) };
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadDockCommand); }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // Only a browser Click becomes a DockCommandAction of type Click and returns true. Any
            // other command leaves recordedDescriptor null and returns false.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                recordedDescriptor = new DockCommandAction(translatorLocatorElement, DockCommandActionType.Click);
                return true;
            }

            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(CommandAutoPostBackVerificationDescriptor) };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { typeof(DockCommandAction) };
            }
        }
    }
}
