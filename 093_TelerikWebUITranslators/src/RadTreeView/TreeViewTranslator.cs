using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    /// <summary>
    /// This translator is the WebAii translator for RadTreeView controls.
    /// It returns a list of default verifications which can be applied to the control.
    /// </summary>
    public class TreeViewTranslator : RadControlLocator, IVerificationProvider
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
                // Locators are built on first use and cached; nothing resets them afterwards.
                if (findParams == null)
                {
                    // Matches a div whose class attribute contains "RadTreeView RadTreeView"; it
                    // relies on the class appearing twice in that order.
                    findParams = new[] { new FindParam(new[] { "class=~RadTreeView RadTreeView" }) { TagName = "div" } };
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
            // Only the nodes-count check is offered for the whole tree; node-level checks come
            // from the node translator.
            return new Type[]
			{
				typeof(TreeViewNodesCountVerificationDescriptor)
			};
        }
    }
}
