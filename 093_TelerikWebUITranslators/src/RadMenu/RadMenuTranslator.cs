using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
    /// <summary>
    /// This translator is the WebAii translator for RadMenu controls.
    /// It returns a list of default verifications which can be applied to the control.
    /// </summary>
    public class RadMenuTranslator : RadControlLocator, IVerificationProvider
    {
        private FindParam[] findParams;

        /// <summary>
        /// The set of locators that this object will use to identify elements.
        /// </summary>
        /// <value></value>
        public override FindParam[] Locators
        {
            get
            {
                // Locators are built on first request and cached.
                if (findParams == null)
                {
                    // Matches a div whose class contains "RadMenu RadMenu", i.e. the class
                    // repeated in that order.
                    findParams = new[] { new FindParam(new[] { "class=~RadMenu RadMenu" }) { TagName = "div" } };
                }
                return findParams;
            }
        }

        /// <summary>
        /// Returns a list of supported verification descriptors.
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            // Only the menu items count check is offered at menu level.
            return new Type[]
			{
				typeof(MenuItemsCountVerificationDescriptor)
			};
        }
    }
}
