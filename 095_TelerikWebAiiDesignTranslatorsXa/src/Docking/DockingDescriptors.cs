/*
 * Supplies test-recording helpers for the docking controls. There is one verification descriptor
 * that reads integer counts from a split container, and quick tasks for split containers,
 * auto-hide areas, grid resizers, pane groups, pane headers and panes. Each task's Initialize
 * casts the target to a Silverlight FrameworkElement, reads one property through an element
 * interface, and passes a control tag, the element and that value to the base Initialize. GetTask
 * then wraps ControlElement and Value in a verification descriptor, together with a property path
 * naming the same property. Pane tasks keep the pane's ItemText in a field so their wording can
 * quote the pane. A few tasks decline by returning false when the value read is -1 or 0.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    #region RadDockingSplitContainerIntegerPropertyVerification Descriptor
    /// <summary>
    /// The DataContract Name sets the serialized contract name apart from the class name, so
    /// renaming the class leaves the contract unchanged while editing Name does not. The Sentence
    /// template builds the step text from the PropertyDescription, Comparison and Value parameters.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadDockingSplitContainerPropertyVerification")]
    [Sentence("SplitContainer Number", "{PropertyDescription}{Comparison}{Value}")]
    public class SplitContainerIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor
        /// <summary>
        /// Both constructors pass the same "radsplitcontainer" tag and IRadSplitContainer type. The
        /// split container quick tasks at the end of the file tag their elements with that same
        /// string.
        /// </summary>
        public SplitContainerIntegerPropertyVerification()
            : base("radsplitcontainer", typeof(IRadSplitContainer))
        {
        }

        /// <summary>
        /// Called by PaneGroupCountQuickTask and SubSplitContainerCountQuickTask with
        /// "PaneGroups.Count" or "SplitContainers.Count" as propertyName. Those are the two paths
        /// GetValueByProperty knows how to read.
        /// </summary>
        public SplitContainerIntegerPropertyVerification(FrameworkElement element, object value, string propertyName,
            string propertyDescription)
            : base("radsplitcontainer", element, value, typeof(IRadSplitContainer), propertyName, propertyDescription)
        {
        }
        #endregion

        #region IQuickTasks Methods
        /// <summary>
        /// Builds a fresh pair on each call: index 0 checks the nested split container count and
        /// index 1 the pane group count. Both tasks create this same descriptor type in their
        /// GetTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            var tasks = new IQuickTask[2];
            tasks[0] = new SubSplitContainerCountQuickTask();
            tasks[1] = new PaneGroupCountQuickTask();
            return tasks;
        }
        #endregion

        #region RadControlIntegerPropertyVerificationDescriptor Methods
        /// <summary>
        /// Maps description text to a property path. The paths here must match the case labels in
        /// GetValueByProperty; a path missing from that switch ends in its exception.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["pane group count"] = "PaneGroups.Count";
            DescriptionPropertyReference["split container count"] = "SplitContainers.Count";
        }
        /// <summary>
        /// With no description chosen, the step starts as "pane group count", which the map above
        /// pairs with PaneGroups.Count.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "pane group count";
        }
        /// <summary>
        /// Reads the live value for a path from the control and returns it boxed. For example,
        /// "PaneGroups.Count" on a container holding three pane groups returns 3. Any other path
        /// falls out of the switch to the exception.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadSplitContainer container = ControlElement.CastAs<IRadSplitContainer>();
            switch (name)
            {
                case "SplitContainers.Count": return container.SplitContainers.Count;
                case "PaneGroups.Count": return container.PaneGroups.Count;
            }
            // The message quotes the unrecognised path, so a path that reached here without a case
            // label is named in the error.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
        #endregion
    }
    #endregion RadDockingSplitContainerIntegerPropertyVerification Descriptor


    #region AutoHideArea Quick Tasks
    /// <summary>
    /// Checks how many panes an auto-hide area holds. The count is read once in Initialize and
    /// handed to the base as the task's value.
    /// </summary>
    public class AutoHideAreaPaneCountQuickTask : RadControlPropertyQuickTask
    {
        #region Properties
        protected override string PropertyDescription
        {
            get { return "pane count"; }
        }
        #endregion

        #region RadControlPropertyQuickTask Methods
        public override AutomationDescriptor GetTask()
        {
            // Pairs the "Panes.Count" path with the "pane count" text, so the integer descriptor
            // gets both the property to read and the wording to show.
            return new AutoHideAreaIntegerPropertyVerification(ControlElement, Value, "Panes.Count", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The explicit cast throws InvalidCastException if the target is not an
            // ArtOfTest.WebAii.Silverlight.FrameworkElement. Every Initialize in this file starts
            // with the same cast.
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            int iPaneCount = element.CastAs<IAutoHideArea>().Panes.Count;
            Initialize("autohidearea", element, iPaneCount);
            // Always accepts the element. The selected-index task further down can decline
            // instead.
            return true;
        }
        #endregion
    }

    /// <summary>
    /// A yes/no task on the auto-hide popup. DescriptionStart "popup" and PropertyDescription
    /// "open" are also passed to the verification descriptor, so the task and the descriptor carry
    /// the same words.
    /// </summary>
    public class IsAutoHideAreaPopupOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Properties
        protected override string DescriptionStart
        {
            get { return "popup"; }
        }

        protected override string PropertyDescription
        {
            get { return "open"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new AutoHideAreaIsOrIsNotVerification(ControlElement, Value, "IsPopupOpen", DescriptionStart, PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            bool isOpen = element.CastAs<IAutoHideArea>().IsPopupOpen;
            // The popup state at the moment Initialize runs is the bool handed to the base.
            // GetTask later passes the task's Value on to the descriptor.
            Initialize("autohidearea", element, isOpen);
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Unlike the integer tasks, GetTask here passes no description text. The orientation
    /// descriptor gets only the element, the value and the "TabOrientation" path.
    /// </summary>
    public class AutoHideAreaPaneOrientationQuickTask : RadControlPropertyQuickTask
    {
        #region RadControlPropertyQuickTask Methods
        protected override string PropertyDescription
        {
            get { return "pane orientation"; }
        }
        public override AutomationDescriptor GetTask()
        {
            return new AutoHideAreaOrientationPropertyVerification(ControlElement, Value, "TabOrientation");
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // The value is an Orientation enum rather than an int or bool, and it goes to the same
            // base Initialize overload.
            Orientation orientation = element.CastAs<IAutoHideArea>().TabOrientation;
            Initialize("autohidearea", element, orientation);
            return true;
        }
        #endregion
    }
    /// <summary>
    /// Checks the auto-hide area's SelectedIndex through the same integer descriptor as the pane
    /// count task, using the "SelectedIndex" path.
    /// </summary>
    public class AutoHideAreaSelectedPaneIndexQuickTask : RadControlPropertyQuickTask
    {
        #region RadControlPropertyQuickTask Methods
        protected override string PropertyDescription
        {
            get { return "selected pane index"; }
        }
        public override AutomationDescriptor GetTask()
        {
            return new AutoHideAreaIntegerPropertyVerification(ControlElement, Value, "SelectedIndex", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            int index = element.CastAs<IAutoHideArea>().SelectedIndex;
            // A SelectedIndex of -1 makes the task return false before the base Initialize runs.
            // Any other value, 0 included, is accepted and recorded.
            if (index == -1) return false;

            Initialize("autohidearea", element, index);
            return true;
        }
        #endregion
    }
    #endregion


    #region GridResizer Quick Tasks
    /// <summary>
    /// Same shape as the orientation tasks above, but casts to IRadGridResizer and tags the element
    /// "radgridresizer".
    /// </summary>
    public class GridResizerOrientationQuickTask : RadControlPropertyQuickTask
    {
        #region RadControlPropertyQuickTask Methods
        protected override string PropertyDescription
        {
            get { return "orientation"; }
        }
        public override AutomationDescriptor GetTask()
        {
            return new GridResizerOrientationPropertyVerification(ControlElement, Value, "Orientation");
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadGridResizer resizer = element.CastAs<IRadGridResizer>();
            Orientation orientation = resizer.Orientation;
            Initialize("radgridresizer", element, orientation);
            return true;
        }
        #endregion
    }

    public class GridResizerShowsPreviewQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Properties
        /// <summary>
        /// Replaces the whole Description rather than supplying DescriptionStart and
        /// PropertyDescription. With IsPositiveValue true it reads "shows preview.", and otherwise
        /// "doesn't show preview.".
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("{0} preview.", IsPositiveValue ? "shows" : "doesn't show");
            }
        }
        #endregion

        #region Overriden methods
        public override AutomationDescriptor GetTask()
        {
            // Passes only the "ShowsPreview" path. The text built in Description is not handed to
            // the descriptor.
            return new GridResizerShowsPreviewVerification(ControlElement, Value, "ShowsPreview");
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement resizerElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadGridResizer resizer = resizerElement.CastAs<IRadGridResizer>();
            // The ShowsPreview flag read here is the bool value given to the base under the
            // "radgridresizer" tag.
            bool showPreview = resizer.ShowsPreview;
            Initialize("radgridresizer", resizerElement, showPreview);
            return true;
        }
        #endregion
    }
    #endregion

    #region PaneGroup Quick Tasks
    /// <summary>
    /// Unlike AutoHideAreaSelectedPaneIndexQuickTask, this accepts any SelectedIndex, -1 included,
    /// and records it unchanged.
    /// </summary>
    public class SelectedPaneIndexQuickTask : RadControlPropertyQuickTask
    {
        #region Properties
        protected override string PropertyDescription
        {
            get { return "selected pane index"; }
        }
        #endregion

        #region RadControlPropertyQuickTask Methods
        public override AutomationDescriptor GetTask()
        {
            return new PaneGroupIntegerPropertyVerification(ControlElement, Value, "SelectedIndex", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            int iSelectedPaneIndex = element.CastAs<IRadPaneGroup>().SelectedIndex;
            Initialize("radpanegroup", element, iSelectedPaneIndex);
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Reads TabOrientation from a pane group. GetTask passes only the path, with no description
    /// text, like the auto-hide orientation task.
    /// </summary>
    public class PaneOrientationQuickTask : RadControlPropertyQuickTask
    {
        #region RadControlPropertyQuickTask Methods
        protected override string PropertyDescription
        {
            get { return "pane orientation"; }
        }
        public override AutomationDescriptor GetTask()
        {
            return new PaneGroupOrientationPropertyVerification(ControlElement, Value, "TabOrientation");
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            Orientation orientation = element.CastAs<IRadPaneGroup>().TabOrientation;
            Initialize("radpanegroup", element, orientation);
            return true;
        }
        #endregion
    }
    #endregion

    #region PaneHeader Quick Tasks
    /// <summary>
    /// A yes/no task on a pane header's command button. The words "command button" and "checked" go
    /// both to the base wording and to the descriptor.
    /// </summary>
    public class IsCommandButtonCheckedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Properties
        protected override string DescriptionStart
        {
            get { return "command button"; }
        }

        protected override string PropertyDescription
        {
            get { return "checked"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new PaneHeaderIsOrIsNotVerification(ControlElement, Value, "IsCommandButtonChecked", DescriptionStart, PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // Reads IsCommandButtonChecked through IPaneHeader and records it under the
            // "paneheader" tag.
            bool isChecked = element.CastAs<IPaneHeader>().IsCommandButtonChecked;
            Initialize("paneheader", element, isChecked);
            return true;
        }
        #endregion
    }
    #endregion

    #region Pane Quick Tasks
    public class PaneCanFloatQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        /// <summary>
        /// Set in Initialize. Until then it is null, and string.Format renders a null argument as
        /// empty, so DescriptionStart would read just ''.
        /// </summary>
        private string paneText;
        #endregion

        #region Properties
        /// <summary>
        /// Builds can/cannot wording in place of the base text. For a pane whose ItemText is
        /// Toolbox, IsPositiveValue true gives "'Toolbox' can float." and false gives "'Toolbox'
        /// cannot float.".
        /// </summary>
        protected override string Description
        {
            get
            {
                string isOrIsNotText = IsPositiveValue ? "can" : "cannot";
                return string.Format("{0} {1} {2}.", DescriptionStart, isOrIsNotText, PropertyDescription);
            }
        }
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", paneText); }
        }

        protected override string PropertyDescription
        {
            get { return "float"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            // DescriptionStart and PropertyDescription are evaluated at this call, so the
            // descriptor receives the pane text that Initialize stored.
            return new PaneCanPropertyVerification(ControlElement, Value, "CanFloat", DescriptionStart, PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadPane pane = element.CastAs<IRadPane>();
            bool bCanFloat = pane.CanFloat;
            // ItemText is stored before the base Initialize runs, so any description read from
            // then on quotes this pane.
            paneText = pane.ItemText;
            Initialize("radpane", element, bCanFloat);
            return true;
        }
        #endregion
    }
    /// <summary>
    /// Follows the PaneCanFloatQuickTask pattern for the CanDockInDocumentHost flag; for example
    /// "'Toolbox' cannot dock in document host.".
    /// </summary>
    public class PaneCanDockInDocumentHostQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private string paneText;
        #endregion

        #region Properties
        protected override string Description
        {
            get
            {
                string isOrIsNotText = IsPositiveValue ? "can" : "cannot";
                return string.Format("{0} {1} {2}.", DescriptionStart, isOrIsNotText, PropertyDescription);
            }
        }
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", paneText); }
        }

        protected override string PropertyDescription
        {
            get { return "dock in document host"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new PaneCanPropertyVerification(ControlElement, Value, "CanDockInDocumentHost", DescriptionStart, PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadPane pane = element.CastAs<IRadPane>();
            bool bCanDock = pane.CanDockInDocumentHost;
            paneText = pane.ItemText;
            Initialize("radpane", element, bCanDock);
            return true;
        }
        #endregion
    }

    public class PaneAutoHideWidthQuickTask : RadControlPropertyQuickTask
    {
        #region Fields
        private string paneText;
        #endregion

        #region RadControlPropertyQuickTask Methods
        /// <summary>
        /// Quotes the pane, for example "'Toolbox' auto hide width". This text goes to the double
        /// verification together with the "AutoHideWidth" path.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' auto hide width", paneText); }
        }
        public override AutomationDescriptor GetTask()
        {
            return new PaneDoublePropertyVerification(ControlElement, Value, "AutoHideWidth", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadPane pane = element.CastAs<IRadPane>();

            double iPaneHeight = pane.AutoHideWidth;
            // A width of exactly 0 makes the task return false before paneText or the base state
            // is set. Any other double is accepted, negative values and NaN included, since NaN ==
            // 0 is false.
            if (iPaneHeight == 0) return false;

            paneText = pane.ItemText;
            Initialize("radpane", element, iPaneHeight);
            return true;
        }
        #endregion
    }
    /// <summary>
    /// Mirrors PaneAutoHideWidthQuickTask for the "AutoHideHeight" path, with wording such as
    /// "'Toolbox' auto hide height".
    /// </summary>
    public class PaneAutoHideHeightQuickTask : RadControlPropertyQuickTask
    {
        #region Fields
        private string paneText;
        #endregion

        #region RadControlPropertyQuickTask Methods
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' auto hide height", paneText); }
        }
        public override AutomationDescriptor GetTask()
        {
            return new PaneDoublePropertyVerification(ControlElement, Value, "AutoHideHeight", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadPane pane = element.CastAs<IRadPane>();

            double iPaneHeight = pane.AutoHideHeight;
            // As with the width task, a height of exactly 0 makes the task decline before anything
            // is stored.
            if (iPaneHeight == 0) return false;

            paneText = pane.ItemText;
            Initialize("radpane", element, iPaneHeight);
            return true;
        }
        #endregion
    }

    /// <summary>
    /// The "IsLastInGroup" path, together with the quoted pane text and "last in group", goes to
    /// PaneIsOrIsNotVerification.
    /// </summary>
    public class IsPaneLastInGroupQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private string paneText;
        #endregion

        #region Properties
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", paneText); }
        }

        protected override string PropertyDescription
        {
            get { return "last in group"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new PaneIsOrIsNotVerification(ControlElement, Value, "IsLastInGroup", DescriptionStart, PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadPane pane = element.CastAs<IRadPane>();
                        
            // IsLastInGroup is read once here, and this value is what the base Initialize
            // receives.
            bool isFloating = pane.IsLastInGroup;

            paneText = pane.ItemText;
            Initialize("radpane", element, isFloating);
            return true;
        }
        #endregion
    }
    /// <summary>
    /// A yes/no check on the pane's IsPinned flag, quoting the pane by its ItemText in the same way
    /// as the other pane tasks.
    /// </summary>
    public class IsPanePinnedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private string paneText;
        #endregion

        #region Properties
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", paneText); }
        }

        protected override string PropertyDescription
        {
            get { return "pinned"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new PaneIsOrIsNotVerification(ControlElement, Value, "IsPinned", DescriptionStart, PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadPane pane = element.CastAs<IRadPane>();

            // The pinned state at Initialize time becomes the bool value handed to the base under
            // the "radpane" tag.
            bool isPinned = pane.IsPinned;

            paneText = pane.ItemText;
            Initialize("radpane", element, isPinned);
            return true;
        }
        #endregion
    }
    /// <summary>
    /// A yes/no check on IsInDocumentHost, with the pane text and "in document host" passed to
    /// PaneIsOrIsNotVerification.
    /// </summary>
    public class IsPaneInDocumentHostQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private string paneText;
        #endregion

        #region Properties
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", paneText); }
        }

        protected override string PropertyDescription
        {
            get { return "in document host"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new PaneIsOrIsNotVerification(ControlElement, Value, "IsInDocumentHost", DescriptionStart, PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadPane pane = element.CastAs<IRadPane>();

            bool isInDocumentHost = pane.IsInDocumentHost;

            paneText = pane.ItemText;
            Initialize("radpane", element, isInDocumentHost);
            return true;
        }
        #endregion
    }
    #endregion


    #region PaneHeader Quick Tasks
    /// <summary>
    /// Checks a pane header's close button visibility. The Visibility type here is the one from
    /// ArtOfTest.WebAii.Silverlight.UI, written with its full name.
    /// </summary>
    public class CloseButtonVisibilityQuickTask : RadControlPropertyQuickTask
    {
        #region Properties
        protected override string PropertyDescription
        {
            get { return "close button visibility"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            // Passes the "CloseButtonVisibility" path with the description, so the visibility
            // descriptor gets both the property and the wording.
            return new PaneHeaderVisibilityPropertyVerification(ControlElement, Value, "CloseButtonVisibility", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            ArtOfTest.WebAii.Silverlight.UI.Visibility visibility = element.CastAs<IPaneHeader>().CloseButtonVisibility;
            Initialize("paneheader", element, visibility);
            return true;
        }
        #endregion
    }
    /// <summary>
    /// Same pattern as the close button task, but for the "PinButtonVisibility" path.
    /// </summary>
    public class PinButtonVisibilityQuickTask : RadControlPropertyQuickTask
    {
        #region Properties
        protected override string PropertyDescription
        {
            get { return "pin button visibility"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new PaneHeaderVisibilityPropertyVerification(ControlElement, Value, "PinButtonVisibility", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            ArtOfTest.WebAii.Silverlight.UI.Visibility visibility = element.CastAs<IPaneHeader>().PinButtonVisibility;
            Initialize("paneheader", element, visibility);
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Checks the pane header's Title through the string descriptor.
    /// </summary>
    public class PaneHeaderTitleQuickTask : RadControlPropertyQuickTask
    {
        #region RadControlPropertyQuickTask Methods
        protected override string PropertyDescription
        {
            get { return "title"; }
        }
        public override AutomationDescriptor GetTask()
        {
            return new PaneHeaderStringPropertyVerification(ControlElement, Value, "Title", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // Title is recorded as read, with no check for null or empty, so this task always
            // accepts.
            string title = element.CastAs<IPaneHeader>().Title;
            Initialize("paneheader", element, title);
            return true;
        }
        #endregion
    }
    #endregion 

    #region Pane Quick Tasks
    /// <summary>
    /// Records the pane's ItemIndex through the integer descriptor. The description quotes the
    /// pane, for example "'Toolbox' index".
    /// </summary>
    public class PaneIndexQuickTask : RadControlPropertyQuickTask
    {
        #region Fields
        private string paneText;
        #endregion

        #region RadControlPropertyQuickTask Methods
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' index", paneText); }
        }
        public override AutomationDescriptor GetTask()
        {
            return new PaneIntegerPropertyVerification(ControlElement, Value, "ItemIndex", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadPane pane = element.CastAs<IRadPane>();

            // The index is taken as read, with no -1 or range check, unlike the auto-hide
            // selected-index task.
            int iPaneHeight = pane.ItemIndex;

            paneText = pane.ItemText;
            Initialize("radpane", element, iPaneHeight);
            return true;
        }
        #endregion
    }
    /// <summary>
    /// A yes/no check on IsSelected. DescriptionStart quotes the pane text captured in Initialize.
    /// </summary>
    public class IsPaneSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private string paneText;
        #endregion

        #region Properties
        protected override string PropertyDescription
        {
            get { return "selected"; }
        }
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", paneText); }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new PaneIsOrIsNotVerification(ControlElement, Value, "IsSelected", DescriptionStart, PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            IRadPane pane = element.CastAs<IRadPane>();

            bool isSelected = pane.IsSelected;

            paneText = pane.ItemText;
            Initialize("radpane", element, isSelected);
            return true;
        }
        #endregion
    }
    /// <summary>
    /// Unlike the other pane tasks it keeps no paneText field, because the pane's ItemText is
    /// itself the value checked.
    /// </summary>
    public class PaneTextQuickTask : RadControlPropertyQuickTask
    {
        #region RadControlPropertyQuickTask Methods
        protected override string PropertyDescription
        {
            get { return "text"; }
        }
        public override AutomationDescriptor GetTask()
        {
            return new PaneStringPropertyVerification(ControlElement, Value, "ItemText", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            string text = element.CastAs<IRadPane>().ItemText;
            Initialize("radpane", element, text);
            return true;
        }
        #endregion
    }
    #endregion

    #region Quick Tasks
    #region PaneGroup Quick Tasks
    /// <summary>
    /// Creates the split container descriptor from the top of the file. Its "PaneGroups.Count" path
    /// is read by that class's GetValueByProperty switch.
    /// </summary>
    public class PaneGroupCountQuickTask : RadControlPropertyQuickTask
    {
        #region Properties
        protected override string PropertyDescription
        {
            get { return "pane group count"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new SplitContainerIntegerPropertyVerification(ControlElement, Value, "PaneGroups.Count", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            int iPaneCount = element.CastAs<IRadSplitContainer>().PaneGroups.Count;
            // The "radsplitcontainer" tag matches the one both descriptor constructors pass.
            Initialize("radsplitcontainer", element, iPaneCount);
            return true;
        }
        #endregion
    }
    #endregion

    #region SplitContainer Quick Tasks
    /// <summary>
    /// Counts nested split containers. It passes "SplitContainers.Count", the other path the
    /// descriptor's switch handles, with the text "sub container count".
    /// </summary>
    public class SubSplitContainerCountQuickTask : RadControlPropertyQuickTask
    {
        #region Properties
        protected override string PropertyDescription
        {
            get { return "sub container count"; }
        }
        #endregion

        #region Overriden Methods
        public override AutomationDescriptor GetTask()
        {
            return new SplitContainerIntegerPropertyVerification(ControlElement, Value, "SplitContainers.Count", PropertyDescription);
        }
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // The count read here goes to the base as an int, in the same way as the pane group
            // count task.
            int iPaneCount = element.CastAs<IRadSplitContainer>().SplitContainers.Count;
            Initialize("radsplitcontainer", element, iPaneCount);
            return true;
        }
        #endregion
    }
    #endregion
    #endregion
}
