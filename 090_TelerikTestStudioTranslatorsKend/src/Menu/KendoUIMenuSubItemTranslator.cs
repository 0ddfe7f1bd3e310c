/*
 * Locates options inside a Kendo menu item's popup and turns clicks on them into recorded steps.
 * Locators matches an li whose class partly matches k-item, constrained both to a ul with
 * data-role=popup and to an element whose class partly matches k-link. ParentLocators places this
 * translator under KendoUIMenuItemTranslator. TranslateCommand records a KendoMenuOptionClick for
 * clicks and nothing for any other command. GetVerifications lists the option-level checks offered
 * for a located element.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.TestStudio.Translators.KendoUI;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
    public class KendoUIMenuSubItemTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        #region Constructor

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// Caches the locator array after the first build, so later reads of Locators return the
        /// same instance.
        /// </summary>
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // The ~ in "class=~k-item" makes this a partial class match, and the tag must
                    // be li.
                    HtmlFindExpression level0 = new HtmlFindExpression("class=~k-item",
                        "tagname=li");
                    // The -1 constraint ties the li to a popup ul in the opposite direction from
                    // the +1 constraint below.
                    level0.AddHierarchyConstraint(
                        new HierarchyConstraint(new HtmlFindExpression("tagname=ul", "data-role=popup"), -1));

                    // Also requires an element whose class partly matches k-link, through a
                    // hierarchy offset of 1.
                    level0.AddHierarchyConstraint(
                        new HierarchyConstraint(
                            new HtmlFindExpression("class=~k-link"), 1));
                    findExpressions = new HtmlFindExpression[] { level0 };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Menu options are located only within what KendoUIMenuItemTranslator matches.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(KendoUIMenuItemTranslator) };
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(KendoMenuOption);
            }
        }

        /// <summary>
        /// Click is the single action type this translator produces, matching what TranslateCommand
        /// builds.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get 
            {
                return new Type[] { typeof(KendoMenuOptionClick) };
            }
        }

        #endregion //Properties

        #region Methods

        public override bool TranslateCommand(
            Element translatorLocatorElement, 
            HtmlCapturedCommand command, 
            out ActionDescriptor recordedDescriptor)
        {
            // The out parameter starts as null, so every non-click path returns false with no
            // descriptor.
            recordedDescriptor = null;
            Element element = command.Element;
            string cssClass = element.CssClassAttributeValue;

            bool result = false;

            // Menu Item Command has occur
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Wraps the located option element, which may differ from command.Element, so the
                // step targets the li found by Locators.
                KendoMenuOption asMenuOption = translatorLocatorElement.As<KendoMenuOption>();
                KendoMenuItem parentItem = asMenuOption.MenuItem;

                // The option's title from the wrapper is passed along as the step's label.
                recordedDescriptor = new KendoMenuOptionClick(translatorLocatorElement, asMenuOption.MenuOptionTitle);
                return true;
            }

            return result;
        }

        /// <summary>
        /// These three descriptors take a KendoMenuOption element, matching ControlType.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { 
                typeof(KendoUIMenuOptionDisabledVerificationDescriptor), 
                typeof(KendoUIMenuOptionIndexVerificationDescriptor),
                typeof(KendoUIMenuOptionTitleVerificationDescriptor) };
        }

        #endregion //Methods
    }
}
