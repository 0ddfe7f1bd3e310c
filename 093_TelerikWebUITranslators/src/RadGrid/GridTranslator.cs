using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// This translator is the WebAii translator for RadGrid controls.
    /// It returns a list of default verifications which can be applied to the control.
    /// </summary>
    public class GridTranslator : RadControlLocator, IVerificationProvider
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
                if (findParams == null)
                {
                    // The "RadGrid_" suffix requires a skin-suffixed class next to "RadGrid" in
                    // the class attribute.
                    findParams = new[] { new FindParam(new[] { "class=~RadGrid RadGrid_" }) { TagName = "div" } };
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
            // Grid-level checks only; page count belongs to table views.
            return new Type[]
			{
				typeof(AllowRowSelectionVerificationDescriptor),
				typeof(DetailTablesCountVerificationDescriptor)
			};
        }
    }
}
