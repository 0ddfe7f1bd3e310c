/*
 * Locates RadPanelBar controls as div elements whose class partially matches "RadPanelBar
 * RadPanelBar". It records no actions and offers one verification, the items count check. The
 * locator array is built on first read and kept for later reads.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    public class PanelBarTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Locator array, built on the first read of Locators.
        /// </summary>
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    FindParam panelBarParam = new FindParam("class=~RadPanelBar RadPanelBar");
                    panelBarParam.TagName = "div";
                    findParams = new FindParam[]
                    {
                        panelBarParam
                    };
                }

                return findParams;
            }
        }

        #region IActionTranslator Members
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Declines every captured command: the descriptor is null and the result is false.
            recordedDescriptor = null;
            return false;
        }
        #endregion

        #region IVerificationProvider Members
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(PanelBarItemsCountVerificationDescriptor) };
        }
        #endregion
    }
}
