/*
 * Locates Kendo tab strip containers on a page and serves as the parent locator for individual
 * tabs. It records no actions of its own: TranslateCommand declines every command. Its only
 * verification is the tab count.
 */
using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    public class KendoUITabStripTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // The find expressions are built on first access and cached, so each later call
                // returns the same array.
                if (this.findExpressions == null)
                {

                    // Matches an element whose data-role attribute equals "tabstrip".
                    HtmlFindExpression findTabStrip = new HtmlFindExpression(new string[] { "data-role=tabstrip" });
                    
                    this.findExpressions = new HtmlFindExpression[] { findTabStrip };
                }
                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTabStrip); }
        }

        public override Type[] ControlActionTypes
        {
            // Returns an empty list, so no recorded action types are tied to the strip itself.
            get { return new Type[0]; }
        }

        /// <summary>
        /// Every command is declined and recordedDescriptor is left null, so clicks inside the
        /// strip are handled by other translators, such as the tab translator.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }

        public Type[] GetVerifications()
        {
            // Only the count of tabs is verifiable at strip level. Per-tab checks belong to
            // KendoUITabTranslator.
            return new Type[] { typeof(KendoUITabsCountVerificationDescriptor)};
        }
    }
}
