/*
 * Offers an is or is not check on a RadTreeList's scrolling and static headers. Initialize reads
 * both flags from the live control and reports whether scrolling is on. DisplayMessage and GetTask
 * reuse the two stored flags.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    ///  Represents TreeList Scrolling is enabled quick task
    /// </summary>
    public class TreeListScrollingQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields

        private bool scrollingEnabled;
        private bool staticHeadersEnabled;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // The static headers phrase appears only when that flag is true.
                string staticHeaders = staticHeadersEnabled ? "with static headers" : string.Empty;
                // Example: both flags true give scrolling with static headers is enabled.
                return string.Format("scrolling {0} {1} enabled.",
                    staticHeaders, scrollingEnabled ? "is" : "is not");
            }
        }

        /// <summary>
        /// Initializes the task
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // This is the overload that takes only the element, with no control name.
            base.Initialize(currentElement);

            RadTreeList treeList = ControlElement.As<RadTreeList>();          
            scrollingEnabled = treeList.IsScrollingEnabled;
            // Static headers are read even when scrolling is off.
            staticHeadersEnabled = treeList.StaticHeadersEnabled;
            // With no scrolling the result is false.
            return scrollingEnabled;
        }

        /// <summary>
        /// Creates TreeListScrollingVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new TreeListScrollingVerificationDescriptor(ControlElement,
                scrollingEnabled, staticHeadersEnabled);
        }
        #endregion       
    }
}
