/*
 * Reads the current page index from a RadTreeList pager and offers it as the expected value for a
 * page index check. Initialize stores the index, and DisplayMessage and GetTask reuse it.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents verification descriptor for RadTreeList's CurrentPageIndex property
    /// </summary>
    public class TreeListCurrentPageIndexQuickTask : RadControlQuickTask
    {
        #region Fields

        /// <summary>
        /// Defaults to 0 before Initialize.
        /// </summary>
        private int pageIndex;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("current page index is '{0}'.", pageIndex);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes an instance of TreeListCurrentPageIndexQuickTask
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The lines after this call read ControlElement, so this call comes first.
            base.Initialize(currentElement, "RadTreeListPager");

            TreeListPager pager = ControlElement.As<TreeListPager>();

            pageIndex = pager.CurrentPageIndex;            
            // A reported index of -1 gives false, and any other value, 0 included, gives true.
            // Example: index 2 shows current page index is '2'.
            return pageIndex != -1;
        }

        /// <summary>
        /// Creates TreeListCurrentPageIndexVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The stored index becomes the expected page index.
            return new TreeListCurrentPageIndexVerificationDescriptor(ControlElement, pageIndex);
        }
        #endregion        
    }
}
