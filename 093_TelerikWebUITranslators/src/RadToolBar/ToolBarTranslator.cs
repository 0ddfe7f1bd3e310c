/*
 * Locates RadToolBar controls as div elements whose class partially matches "RadToolBar
 * RadToolBar_". It offers two verifications, items count and orientation, and translates no
 * actions. The locator array is built on first read and then kept.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    public class ToolBarTranslator : RadControlLocator, IVerificationProvider
    {
        /// <summary>
        /// Locator array, built once by Locators.
        /// </summary>
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    FindParam toolBarParam = new FindParam("class=~RadToolBar RadToolBar_");
                    toolBarParam.TagName = "div";
                    findParams = new FindParam[]
                    {
                        toolBarParam
                    };
                }

                return findParams;
            }
        }

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(ToolBarItemsCountVerificationDescriptor), typeof(ToolBarOrientationVerificationDescriptor) };
        }
        #endregion
    }
}
