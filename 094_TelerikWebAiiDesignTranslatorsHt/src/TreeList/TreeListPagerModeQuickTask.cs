/*
 * Reads a RadTreeList pager's mode and offers it as the expected value for a mode check. It does
 * so only when the pager has the wrapper layout checked in Initialize. DisplayMessage and GetTask
 * reuse the stored mode string.
 */
using System;
using System.Linq;

using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents verification descriptor for RadTreeList's mode property
    /// </summary>
    public class TreeListPagerModeQuickTask : RadControlQuickTask
    {
        #region Fields

        private string mode;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("mode is '{0}'.", mode);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes TreeListPager's PagerMode
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadTreeListPager");

            TreeListPager pager = ControlElement.As<TreeListPager>();

            // Looks at the first child of the pager's first child node.
            Element modeWrap = pager.ChildNodes[0].Children[0];
            // Both tests must hold: the class attribute must contain rtlWrap as a case-sensitive
            // substring, and the tag name must equal div exactly.
            if (modeWrap.CssClassAttributeValue.Contains("rtlWrap")
                && modeWrap.TagName == "div")
            {
                mode = pager.Mode;
                return true;
            }
            // Otherwise the result is false, and mode stays null on a new instance.
            return false;
        }

        /// <summary>
        /// Creates TreeListPagerModeVerificationLescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new TreeListPagerModeVerificationDescriptor(ControlElement, mode);
        }
        #endregion        
    }
}
