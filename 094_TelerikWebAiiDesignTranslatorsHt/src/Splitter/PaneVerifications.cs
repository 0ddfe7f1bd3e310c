namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using Descriptors = ArtOfTest.Common.Design.Extensibility.Descriptors;

    #region ContentUrl
    /// <summary>
    /// Handles verification of the "content url" of a RadPane.
    /// </summary>
    public class ContentUrlQuickTask : RadControlQuickTask
    {
        private string contentUrl;

        protected override string DisplayMessage
        {
            get
            {
                // A null and an empty address both display as "empty", so the message does not
                // tell them apart.
                if (!string.IsNullOrEmpty(this.contentUrl))
                    return string.Format("contentUrl is '{0}'.", this.contentUrl);
                else
                    return "contentUrl is empty.";
            }
        }

        /// <summary>
        /// Initializes the RadPane content url take.
        /// </summary>
        /// <param name="currentElement">The current element on which the quick task operates.</param>
        /// <returns>True if successfully initialized, false otherwise.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The base call's result is ignored, so this method always reports success; the pane
            // is read right after, and that read depends on the base setting ControlElement.
            base.Initialize(currentElement, "RadSplitterPane");

            RadPane item = this.ControlElement.As<RadPane>();
            // The value is captured once, when the task is set up; later changes on the page are
            // not seen by DisplayMessage or GetTask.
            this.contentUrl = item.ContentUrl;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            // The descriptor gets the address captured at set-up, not a fresh read, so the step
            // expects what the page showed when the task was offered.
            return new ContentUrlVerificationDescriptor(this.ControlElement, this.contentUrl);
        }
    }
    #endregion

    #region EnabledScrolling
    /// <summary>
    /// Handles verification of the "enabled scrolling" of a RadPane.
    /// </summary>
    public class EnabledScrollingQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isEnabledScrolling;

        protected override string DisplayMessage
        {
            // The boolean picks the wording only; whether the step checks "is" or "is not" is
            // decided by the descriptor built from it.
            get { return string.Format("scrolling {0} enabled.", this.isEnabledScrolling ? "is" : "is not"); }
        }

        /// <summary>
        /// Initializes the RadPane EnabledScrolling task.
        /// </summary>
        /// <param name="currentElement">The current element on which the quick task operates.</param>
        /// <returns>True if successfully initialized, false otherwise.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitterPane");

            RadPane item = this.ControlElement.As<RadPane>();
            // Read once at set-up; the descriptor built in GetTask expects this snapshot.
            this.isEnabledScrolling = item.ScrollingEnabled;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new EnabledScrollingVerificationDescriptor(this.ControlElement, this.isEnabledScrolling);
        }
    }
    #endregion

    #region PaneHeight
    /// <summary>
    /// Handles verification of the "height" of a RadPane.
    /// </summary>
    public class PaneHeightQuickTask : RadControlQuickTask
    {
        private int height;

        protected override string DisplayMessage
        {
            get { return string.Format("height is '{0}'.", this.height.ToString()); }
        }

        /// <summary>
        /// Initializes the RadPane height take.
        /// </summary>
        /// <param name="currentElement">The current element on which the quick task operates.</param>
        /// <returns>True if successfully initialized, false otherwise.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitterPane");

            RadPane item = this.ControlElement.As<RadPane>();
            // The pane height is taken as an int at set-up and used unchanged as the expected
            // value.
            this.height = item.Height;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            // Height, max height and max width share one descriptor type, told apart only by the
            // dimension type passed here.
            return new PaneDimensionsVerificationDescriptor(this.ControlElement, RadPaneDimensionType.Height, this.height);
        }
    }
    #endregion

    #region IsExternalContent
    /// <summary>
    /// Handles verification of the "is external content" of a RadPane.
    /// </summary>
    public class IsExternalContentQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isExternalContent;

        protected override string DisplayMessage
        {
            // "has" or "has no" is chosen from the value read at set-up.
            get { return string.Format("{0} external content.", this.isExternalContent ? "has" : "has no"); }
        }

        /// <summary>
        /// Initializes the RadPane IsExternalContent task.
        /// </summary>
        /// <param name="currentElement">The current element on which the quick task operates.</param>
        /// <returns>True if successfully initialized, false otherwise.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitterPane");
            
            RadPane item = this.ControlElement.As<RadPane>();
            // Read once at set-up, like the other pane tasks.
            this.isExternalContent = item.IsExternalContent;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new IsExternalContentVerificationDescriptor(this.ControlElement, this.isExternalContent);
        }
    }
    #endregion

    #region IsLocked
    /// <summary>
    /// Handles verification of the "is locked" of a RadPane.
    /// </summary>
    public class IsLockedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isLocked;

        protected override string DisplayMessage
        {
            get { return string.Format("{0} locked.", this.isLocked ? "is" : "is not"); }
        }

        /// <summary>
        /// Initializes the RadPane IsLocked task.
        /// </summary>
        /// <param name="currentElement">The current element on which the quick task operates.</param>
        /// <returns>True if successfully initialized, false otherwise.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitterPane");

            RadPane item = this.ControlElement.As<RadPane>();
            // The pane's Locked property backs the "is locked" check.
            this.isLocked = item.Locked;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new IsLockedVerificationDescriptor(this.ControlElement, this.isLocked);
        }
    }
    #endregion

    #region PaneMaxHeight
    /// <summary>
    /// Handles verification of the "max height" of a RadPane.
    /// </summary>
    public class PaneMaxHeightQuickTask : RadControlQuickTask
    {
        private int maxHeight;

        protected override string DisplayMessage
        {
            get { return string.Format("max height is '{0}'.", this.maxHeight.ToString()); }
        }

        /// <summary>
        /// Initializes the RadPane max height take.
        /// </summary>
        /// <param name="currentElement">The current element on which the quick task operates.</param>
        /// <returns>True if successfully initialized, false otherwise.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitterPane");

            RadPane item = this.ControlElement.As<RadPane>();
            // Max height is read once at set-up and becomes the expected value.
            this.maxHeight = item.MaxHeight;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            // Same descriptor as the height task; only the dimension type differs.
            return new PaneDimensionsVerificationDescriptor(this.ControlElement, RadPaneDimensionType.MaxHeight, this.maxHeight);
        }
    }
    #endregion

    #region PaneMaxWidth
    /// <summary>
    /// Handles verification of the "max width" of a RadPane.
    /// </summary>
    public class PaneMaxWidthQuickTask : RadControlQuickTask
    {
        private int maxWidth;

        protected override string DisplayMessage
        {
            get { return string.Format("max width is '{0}'.", this.maxWidth.ToString()); }
        }

        /// <summary>
        /// Initializes the RadPane max width take.
        /// </summary>
        /// <param name="currentElement">The current element on which the quick task operates.</param>
        /// <returns>True if successfully initialized, false otherwise.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitterPane");

            RadPane item = this.ControlElement.As<RadPane>();
            // Max width is read once at set-up and becomes the expected value.
            this.maxWidth = item.MaxWidth;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            // Same descriptor as the height task; only the dimension type differs.
            return new PaneDimensionsVerificationDescriptor(this.ControlElement, RadPaneDimensionType.MaxWidth, this.maxWidth);
        }
    }
    #endregion
}
