namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using Descriptors = ArtOfTest.Common.Design.Extensibility.Descriptors;

    /// <summary>
    /// Handles verification of the "width" of a RadPane:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class PaneWidthQuickTask : RadControlQuickTask
    {
        private int width;

        protected override string DisplayMessage
        {
            get { return string.Format("width is '{0}'.", this.width); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitterPane");

            RadPane item = this.ControlElement.As<RadPane>();
            this.width = item.Width;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new PaneDimensionsVerificationDescriptor(this.ControlElement, RadPaneDimensionType.Width, this.width);
        }
    }

    /// <summary>
    /// Handles verification of the "min width" of a RadPane:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class PaneMinWidthQuickTask : RadControlQuickTask
    {
        private int minWidth;

        protected override string DisplayMessage
        {
            get { return string.Format("min width is '{0}'.", this.minWidth); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitterPane");

            RadPane item = this.ControlElement.As<RadPane>();
            this.minWidth = item.MinWidth;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new PaneDimensionsVerificationDescriptor(this.ControlElement, RadPaneDimensionType.MinWidth, this.minWidth);
        }
    }

    /// <summary>
    /// Handles verification of the "min height" of a RadPane:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class PaneMinHeightQuickTask : RadControlQuickTask
    {
        private int minHeight;

        protected override string DisplayMessage
        {
            get { return string.Format("min height is '{0}'.", this.minHeight); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitterPane");

            RadPane item = this.ControlElement.As<RadPane>();
            this.minHeight = item.MinHeight;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new PaneDimensionsVerificationDescriptor(this.ControlElement, RadPaneDimensionType.MinHeight, this.minHeight);
        }
    }

    /// <summary>
    /// Handles verification of the "collapse mode" of a RadSplitBar:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class CollapseModeQuickTask : RadControlIsOrIsNotQuickTask
    {
        private SplitBarCollapseDirection collapseMode;

        protected override string DisplayMessage
        {
            get { return string.Format("collapse mode is '{0}'.", this.collapseMode); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitBar");

            RadSplitBar item = this.ControlElement.As<RadSplitBar>();
            this.collapseMode = item.CollapseMode;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new CollapseModeVerificationDescriptor(this.ControlElement, this.collapseMode);
        }
    }

    /// <summary>
    /// Handles verification of the "enabled resize" of a RadSplitBar:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class EnabledResizeQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool enabledResize;

        protected override string DisplayMessage
        {
            get { return string.Format("resize {0} enabled.", this.enabledResize ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitBar");

            RadSplitBar item = this.ControlElement.As<RadSplitBar>();
            this.enabledResize = item.EnabledResize;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new EnabledResizeVerificationDescriptor(this.ControlElement, this.enabledResize);
        }
    }

    /// <summary>
    /// Handles verification of the "is collapsed" of a RadSplitBar:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class IsCollapsedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool collapsed;

        protected override string DisplayMessage
        {
            get { return string.Format("{0} collapsed.", this.collapsed ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitBar");

            RadSplitBar item = this.ControlElement.As<RadSplitBar>();
            this.collapsed = item.Collapsed;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new IsCollapsedVerificationDescriptor(this.ControlElement, this.collapsed);
        }
    }

    /// <summary>
    /// Handles verification of the "width" of a RadSplitter:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class SplitterWidthQuickTask : RadControlQuickTask
    {
        private int width;

        protected override string DisplayMessage
        {
            get { return string.Format("width is '{0}'.", this.width); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitter");

            RadSplitter item = this.ControlElement.As<RadSplitter>();
            this.width = item.Width;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new SplitterDimensionsVerificationDescriptor(this.ControlElement, SplitterDimensionType.Width, this.width);
        }
    }

    /// <summary>
    /// Handles verification of the "height" of a RadSplitter:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class SplitterHeightQuickTask : RadControlQuickTask
    {
        private int height;

        protected override string DisplayMessage
        {
            get { return string.Format("height is '{0}'.", this.height); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitter");

            RadSplitter item = this.ControlElement.As<RadSplitter>();
            this.height = item.Height;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new SplitterDimensionsVerificationDescriptor(this.ControlElement, SplitterDimensionType.Height, this.height);
        }
    }

    /// <summary>
    /// Handles verification of the "is nested" of a RadSplitter:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class IsNestedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isNested;

        protected override string DisplayMessage
        {
            get { return string.Format("{0} nested.", this.isNested ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitter");

            RadSplitter item = this.ControlElement.As<RadSplitter>();
            this.isNested = item.IsNested;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new IsNestedVerificationDescriptor(this.ControlElement, this.isNested);
        }
    }

    /// <summary>
    /// Handles verification of the "orientation" of a RadSplitter:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class SplitterOrientationQuickTask : RadControlQuickTask
    {
        private SplitterOrientation orientation;

        protected override string DisplayMessage
        {
            get { return string.Format("orientation is '{0}'.", this.orientation); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitter");

            RadSplitter item = this.ControlElement.As<RadSplitter>();
            this.orientation = item.Orientation;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new SplitterOrientationVerificationDescriptor(this.ControlElement, this.orientation);
        }
    }

    /// <summary>
    /// Handles verification of the "pane count" of a RadSplitter:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class PaneCountQuickTask : RadControlQuickTask
    {
        private int paneCount;

        protected override string DisplayMessage
        {
            get { return string.Format("pane count is '{0}'.", this.paneCount); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitter");

            RadSplitter item = this.ControlElement.As<RadSplitter>();
            this.paneCount = item.PaneCount;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new PaneCountVerificationDescriptor(this.ControlElement, this.paneCount);
        }
    }

    /// <summary>
    /// Handles verification of the "split bar count" of a RadSplitter:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class SplitBarCountQuickTask : RadControlQuickTask
    {
        private int splitBarCount;

        protected override string DisplayMessage
        {
            get { return string.Format("split bar count is '{0}'.", this.splitBarCount); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSplitter");

            RadSplitter item = this.ControlElement.As<RadSplitter>();
            this.splitBarCount = item.SplitBarCount;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new SplitBarCountVerificationDescriptor(this.ControlElement, this.splitBarCount);
        }
    }

    /// <summary>
    /// Handles verification of the "slide direction" of a RadSlidingZone:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class SlideDirectionQuickTask : RadControlQuickTask
    {
        private SplitterSlideDirection slideDirection;

        protected override string DisplayMessage
        {
            get { return string.Format("slide direction is '{0}'.", this.slideDirection); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSlidingZone");

            RadSlidingZone item = this.ControlElement.As<RadSlidingZone>();
            this.slideDirection = item.SlideDirection;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new SlideDirectionVerificationDescriptor(this.ControlElement, this.slideDirection);
        }
    }

    /// <summary>
    /// Handles verification of the "sliding pane count" of a RadSlidingZone:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class SlidingPaneCountQuickTask : RadControlQuickTask
    {
        private int paneCount;

        protected override string DisplayMessage
        {
            get { return string.Format("sliding pane count is '{0}'.", this.paneCount); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSlidingZone");

            RadSlidingZone item = this.ControlElement.As<RadSlidingZone>();
            this.paneCount = item.PaneCount;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new SlidingPaneCountVerificationDescriptor(this.ControlElement, this.paneCount);
        }
    }

    /// <summary>
    /// Handles verification of the "docked" of a RadSlidingPane:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class SlidingPaneDockedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool docked;

        protected override string DisplayMessage
        {
            get { return string.Format("{0} docked.", this.docked ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSlidingPane");

            RadSlidingPane item = this.ControlElement.As<RadSlidingPane>();
            this.docked = item.Docked;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new SlidingPaneDockedVerificationDescriptor(this.ControlElement, this.docked);
        }
    }

    /// <summary>
    /// Handles verification of the "enabled scrolling" of a RadSlidingPane:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class EnabledSlidingPaneScrollingQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool scrollingEnabled;

        protected override string DisplayMessage
        {
            get { return string.Format("scrolling {0} enabled.", this.scrollingEnabled ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSlidingPane");

            RadSlidingPane item = this.ControlElement.As<RadSlidingPane>();
            this.scrollingEnabled = item.ScrollingEnabled;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new EnabledSlidingPaneScrollingVerificationDescriptor(this.ControlElement, this.scrollingEnabled);
        }
    }

    /// <summary>
    /// Handles verification of the "click to open" of a RadSlidingZone:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class ClickToOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool clickToOpen;

        protected override string DisplayMessage
        {
            get { return string.Format("click to open {0} enabled.", this.clickToOpen ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSlidingZone");

            RadSlidingZone item = this.ControlElement.As<RadSlidingZone>();
            this.clickToOpen = item.ClickToOpen;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new ClickToOpenVerificationDescriptor(this.ControlElement, this.clickToOpen);
        }
    }

    /// <summary>
    /// Handles verification of the "expanded" of a RadSlidingPane:
    /// its value when the task is offered becomes the expected one.
    /// </summary>
    public class ExpandedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool expanded;

        protected override string DisplayMessage
        {
            get { return string.Format("{0} expanded.", this.expanded ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadSlidingPane");

            RadSlidingPane item = this.ControlElement.As<RadSlidingPane>();
            this.expanded = item.Expanded;

            return true;
        }

        public override Descriptors.AutomationDescriptor GetTask()
        {
            return new ExpandedVerificationDescriptor(this.ControlElement, this.expanded);
        }
    }
}
