using System;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Control = ArtOfTest.WebAii.Controls.Control;
using HtmlControl = ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl;
using System.Windows.Forms;

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    /// <summary>
    /// Recognition and translation class used by the KestrelWGA IDE in recording and testing controls
    /// </summary>
    public class TabStripTranslator : RadControlLocator, IVerificationProvider
    {
        /// <summary>
        /// Built lazily on first read of Locators and then reused for every later read.
        /// </summary>
        private FindParam[] findParams;

        /// <summary>
        /// Gets the Find expression of the current RadControl
        /// </summary>
        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // "=~" is a partial match, so any div whose class contains the "RadTabStrip
                    // RadTabStrip_" prefix is recognised, whatever the skin suffix after it.
                    FindParam fp1 = new FindParam(new string[] {
				        "class=~RadTabStrip RadTabStrip_"
			        });
                    fp1.TagName = "div";

                    findParams = new FindParam[] { fp1 };
                }

                return findParams;
            }
        }

        /// <summary>
        /// Gets an array of Types that represent the VerificationDescriptors that are supported by this recognizer.
        /// VerificationDescriptors are classes which verify the state and the behavior of the control based on user input.
        /// </summary>
        /// <returns>An array of Types of VerificationDescriptors</returns>
        public System.Type[] GetVerifications()
        {
            // Only these two verification types are offered for a tab strip; a new descriptor must
            // be added here before it can be chosen.
            return new Type[] { typeof(TabsCountVerificationDescriptor), typeof(HasMultiPageVerificationDescriptor) };
        }
    }
}
