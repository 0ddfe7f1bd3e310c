/*
 * Lets the recorder recognise Kendo filter menus and turn clicks on their filter icon into
 * FilterMenuToggle steps. The locator matches filterable header cells, and TranslateCommand checks
 * each captured click. When the click landed on the filter icon, it reads the menu's opened state
 * from the icon's grandparent and builds the step against the matched header cell. The group class
 * registers this translator together with the filter-menu input and button translators.
 */
using System;
using System.ComponentModel.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.FilterMenu;


namespace Telerik.TestStudio.Translators.KendoUI.FilterMenu
{

    public class KendoUIFilterMenuTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        #region IControlLocator Members

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // Built on first access and cached in findExpressions, so later reads return the
                // same array.
                if (findExpressions == null)
                {
                    // Matches th elements whose class contains k-filterable.
                    HtmlFindExpression lastTH = new HtmlFindExpression("class=~k-filterable", "tagname=th");
                    findExpressions = new HtmlFindExpression[] { lastTH };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(KendoFilterMenu);
            }
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { };
            }
        }

        #endregion IControlLocator Members

        #region IActionTranslator Members

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            ArtOfTest.WebAii.ObjectModel.Element element = command.Element;
            string cssClass = element.CssClassAttributeValue;

            // Only clicks whose class string contains the exact run "k-icon k-filter" qualify. Any
            // other click on the header returns false and leaves recordedDescriptor null.
            if (command.BrowserCommandType == BrowserCommandType.Click && element.CssClassAttributeValue.Contains("k-icon k-filter"))
            {
                // The grandparent of the clicked icon is wrapped as KendoFilterMenu only to read
                // FilterMenuOpened. The step itself is bound to translatorLocatorElement, the
                // matched header cell.
                KendoFilterMenu clickedFilterMenu = element.Parent.Parent.As<KendoFilterMenu>();
                recordedDescriptor = new Translators.KendoUI.FilterMenu.FilterMenuToggle(translatorLocatorElement, clickedFilterMenu.FilterMenuOpened);
                return true;
            }

            return false;
        }

        #endregion IActionTranslator Members

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { };
        }

        #endregion IVerificationProvider Members

    }


#pragma warning disable 1591

    public class KendoUIFilterMenuTranslatorGroup : KendoUITranslatorGroup
    {
        #region ITranslatorGroup Members

        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                return Telerik.TestStudio.Translators.KendoUI.Properties.Resources.Pager;
            }
        }

        /// <summary>
        /// Registers the three filter-menu translators with this group.
        /// </summary>
        public override void LoadLocators()
        {
            Translators.Add(new KendoUIFilterMenuTranslator());
            Translators.Add(new KendoUIFilterMenuInputTranslator());
            Translators.Add(new KendoUIFilterMenuButtonTranslator());
        }

        #endregion ITranslatorGroup Members
    }

#pragma warning restore 1591
}
