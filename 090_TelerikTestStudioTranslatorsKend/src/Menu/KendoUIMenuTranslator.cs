/*
 * Locates the root Kendo menu element by its data-role=menu attribute and offers menu-wide
 * verifications for it. It records no actions: ControlActionTypes is empty and TranslateCommand
 * always returns false, so clicks inside the menu are left to the item and sub-item translators.
 * GetVerifications lists the count, close-on-click, open-on-click and orientation checks that
 * apply to the whole menu.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using System;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
    public class KendoUIMenuTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        #region Constructor

        #endregion //Constructor

        #region Properties

        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                // The find expression is built on first access and reused afterwards.
                if (findExpressions == null)
                {
                    // Matches any element carrying data-role=menu, with no hierarchy constraints.
                    HtmlFindExpression level0 = new HtmlFindExpression("data-role=menu");

                    findExpressions = new HtmlFindExpression[] { level0 };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(KendoMenu);
            }
        }

        public override Type[] ControlActionTypes
        {
            // An empty array means no action descriptor types are associated with the menu itself.
            get { return new Type[] { }; }
        }

        #endregion //Properties

        #region Methods

        public override bool TranslateCommand(
            Element translatorLocatorElement, 
            HtmlCapturedCommand command, 
            out ActionDescriptor recordedDescriptor)
        {
            // Every command is declined, leaving recordedDescriptor null.
            recordedDescriptor = null;
            Element element = command.Element;

            return false;
        }

        /// <summary>
        /// These checks target the whole menu, which is why the close-on-click descriptor works
        /// with KendoMenu.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { 
                typeof(KendoUIMenuItemsCountVerificationDescriptor), 
                typeof(KendoUIMenuCloseOnClickVerificationDescriptor),
                typeof(KendoUIMenuOpenOnClickVerificationDescriptor),
                typeof(KendoMenuOrientationVerificationDescriptor) };
        }

        #endregion //Methods
    }
}
