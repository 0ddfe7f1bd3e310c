/*
 * Maps clicks on Kendo menu items to recorded steps. Its locator matches li elements whose class
 * contains k-item and ties them to a data-role=menu parent, and it names the menu translator as
 * its parent locator. A click becomes a KendoMenuItemClick carrying the item's title. Four menu
 * verifications are offered for a located item.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Menu;
using Telerik.TestStudio.Translators.KendoUI.Properties;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
    public class KendoUIMenuItemTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions = null;
        public override IFindExpression[] Locators
        {
            get
            {
                // Built once on first access and then cached for this instance.
                if (findExpressions == null)
                {
                    // Both conditions must hold: the tag is li and the class attribute contains
                    // k-item.
                    HtmlFindExpression element = new HtmlFindExpression(new string[] { "class=~k-item", "tagname=li"});
                    HtmlFindExpression parent = new HtmlFindExpression(new string[] { "data-role=menu" });
                    HierarchyConstraint constraint = new HierarchyConstraint(parent, -1);
                    // Ties the item expression to the data-role=menu parent expression.
                    element.AddHierarchyConstraint(constraint);

                    findExpressions = new HtmlFindExpression[] { element };
                }
                return findExpressions;
            }
        }
        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(KendoUIMenuTranslator) }; }
        }
        public override Type ControlType
        {
            get { return typeof(KendoMenuItem); }
        }
        public override Type[] ControlActionTypes
        {
            // KendoMenuItemClick is the one action type declared, and it is the type
            // TranslateCommand produces.
            get { return new Type[] { typeof(KendoMenuItemClick) }; }
        }
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element el = command.Element;
            string classValue = el.CssClassAttributeValue;
            // Only click commands are translated; any other command returns false with a null
            // descriptor.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                KendoMenuItem candidateControl = translatorLocatorElement.As<KendoMenuItem>();
                KendoMenu menuItem = candidateControl.Menu;
                // The title comes from the located menu item element, not from command.Element.
                recordedDescriptor = new KendoMenuItemClick(translatorLocatorElement, candidateControl.MenuItemTitle);
                return true; //we handled him
            }
            return false;
        }
        public Type[] GetVerifications()
        {
            // These four verifications are available for a located menu item.
            return new Type[] { 
                typeof(KendoUIMenuItemDisabledVerificationDescriptor),
                typeof(KendoUIMenuOptionsCountVerificationDescriptor),
                typeof(KendoUIMenuItemIndexVerificationDescriptor),
                typeof(KendoUIMenuItemTitleVerificationDescriptor)
            };
        }
    }
}
