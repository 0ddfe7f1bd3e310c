/*
 * Locator for the Kendo panel bar container itself. It finds elements marked data-role=panelbar,
 * maps them to KendoPanelBar and offers only the panel-count verification. It declares no action
 * types and records no commands. Child panels are handled by KendoUIPanelTranslator, which names
 * this class as its parent locator.
 */
using System;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Properties;



namespace Telerik.TestStudio.Translators.KendoUI.PanelBar
{
    public class KendoUIPanelBarTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built once on first read of Locators and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {

                if (this.findExpressions == null)
                {
                    // Matches any element whose data-role attribute equals panelbar.
                    HtmlFindExpression leaf = new HtmlFindExpression("data-role=panelbar");
                    this.findExpressions = new HtmlFindExpression[] { leaf };
                }
                return this.findExpressions;
            }   
        }

        public override Type ControlType
        {
            get { return typeof(KendoPanelBar); }
        }

        public override Type[] ControlActionTypes
        {
            // An empty array means no recorded actions target the panel bar itself.
            get { return new Type[0]; }
        }

        public override bool TranslateCommand( Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element eCommandSrc = command.Element;

            // Every captured command is declined, so clicks are left to other translators such as
            // the panel translator.
            return false;
        }

        public Type[] GetVerifications()
        {
           // Only the panel count check is offered for the panel bar.
           return new Type[] 
           {
               typeof(KendoUIPanelCountVerificationDescriptor)
           };
        }
    } 
}
