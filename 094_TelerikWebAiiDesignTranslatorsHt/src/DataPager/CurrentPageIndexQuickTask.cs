namespace Telerik.WebAii.Design.Translators.Html.DataPager
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Represents a current page index verification quick task for RadDataPager.
    /// </summary>
    public class CurrentPageIndexQuickTask : RadControlQuickTask
    {
        #region Fields

        private int pageIndex;

        #endregion 

        #region Props

        /// <summary>
        /// Gets the quick task display message for this specific context.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("current page index is '{0}'.", this.pageIndex); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the quick task with the currently targeted automation element.
        /// </summary>
        /// <param name="currentElement">The currently targeted automation element.</param>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Binds the task to the targeted element as a RadDataPager before ControlElement is
            // read below.
            base.Initialize(currentElement, "RadDataPager");

            RadDataPager dataPager = base.ControlElement.As<RadDataPager>();
            this.pageIndex = dataPager.CurrentPageIndex;

            // -1 means the pager reports no current page, and then the task is not offered. The
            // index is captured now and reused by DisplayMessage and GetTask.
            return pageIndex != -1;
        }

        /// <summary>
        /// Creates an auotmation descriptor for this specific scenario.
        /// </summary>
        /// <returns>A fully initialized automation descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The verification expects the index captured in Initialize, not a value read at this
            // point.
            return new CurrentPageIndexVerificationDescriptor(base.ControlElement, this.pageIndex);
        }

        #endregion
    }
}
