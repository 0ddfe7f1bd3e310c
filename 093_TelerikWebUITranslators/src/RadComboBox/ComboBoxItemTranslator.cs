/*
 * Recognizes combo box list items during recording and turns clicks on them into item-selection
 * actions. Locators describes the items as li elements whose class contains "rcb".
 * TranslateCommand applies the same test to the clicked element. GetVerifications lists the item
 * state and item index checks.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    public class ComboBoxItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Fields
        /// <summary>
        /// Built the first time Locators is read and reused after that.
        /// </summary>
        private FindParam[] findParams;
        #endregion

        #region Properties
        public override FindParam[] Locators
        {
            get
            {
                if (this.findParams == null)
                {
                    // The =~ form matches a class attribute that contains "rcb" rather than one
                    // equal to it.
                    FindParam itemParam = new FindParam(new string[] { "class=~rcb" });

                    itemParam.TagName = "li";

                    this.findParams = new FindParam[1] { itemParam };
                }
                return this.findParams;
            }
        }
        #endregion

        #region Methods

        public bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.CapturedCommand command, out ArtOfTest.WebAii.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {

            // An out parameter must be assigned on every path, so it starts as null for the false
            // returns.
            recordedDescriptor = null;

            if (command.CommandType.BrowserCommandType == (BrowserCommandType.Click))
            {
                Element element = command.Element;

                // The clicked element must itself be an li with "rcb" in its class. Its inner text
                // is what the selection action records.
                if (element.TagName == "li" && element.GetAttributeValueOrEmpty("class").Contains("rcb"))
                {
                    recordedDescriptor = new ComboBoxItemSelection(translatorLocatorElement, element.InnerText);

                    return true;
                }
            }

            // Other clicks and non-click commands are left for other translators.
            return false;
        }
        #endregion //Methods

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(ComboBoxItemStateVerificationDescriptor), typeof(ComboBoxItemIndexVerificationDescriptor) };
        }

        #endregion
    }
}
