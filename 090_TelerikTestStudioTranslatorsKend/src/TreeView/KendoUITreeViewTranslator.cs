using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.TreeView
{
    /// <summary>
    /// Recognises a whole tree view by its data-role attribute; it records no actions itself and
    /// supplies tree-level count verifications.
    /// </summary>
    public class KendoUITreeViewTranslator:KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Matches any element with data-role="treeview".
                    var kendoTreeViewExpression = new HtmlFindExpression("data-role=treeview");
                    findExpressions = new HtmlFindExpression[] { kendoTreeViewExpression };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// The type of the control that this locator knows how to translate.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(KendoTreeView);
            }
        }

        /// <summary>
        /// A list of actions that this locator knows how to translate.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { };
            }
        }


        /// <summary>
        /// Translates a captured command into control-specific actions.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned even though nothing is translated.
            recordedDescriptor = null;
            var element = command.Element;

            // Always false, so clicks inside the tree are left to the node translator or default
            // recording.
            return false;
        }

        /// <summary>
        /// This method returns the list of verifications that you wish to translate to when i-locating
        /// an element of this control type from the browser. Only verification types provided here will be
        /// shown for this control.
        /// </summary>
        public Type[] GetVerifications()
        {
            // Only tree-wide counts are offered here; state checks on single nodes come from the
            // node translator.
            return new Type[] { typeof(KendoUITreeNodesCountVerificationDescriptor), 
                                typeof(KendoUIRootNodesCountVerificationDescriptor) 
            };
        }
    }
}
