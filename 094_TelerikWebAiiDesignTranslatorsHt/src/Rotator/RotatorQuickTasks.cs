/*
 * Snapshot quick tasks for a RadRotator element. Each Initialize calls the base Initialize, reads
 * the element as a RadRotator and copies one live property into a private field. DisplayMessage
 * then formats that copy for display, and GetTask builds a verification descriptor pre-filled with
 * the same value. Because the field is only set in Initialize, Initialize has to run before
 * DisplayMessage or GetTask, or they show and verify the default value (0, false or the default
 * enum value).
 */
namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Win32;

    using Telerik.WebAii.Controls;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Captures CurrentItemIndex and hands it to ItemIndexVerificationDescriptor with
    /// ItemIndexType.Current, so the step re-reads CurrentItemIndex at run time and compares it
    /// with the captured index.
    /// </summary>
    public class CurrentItemIndexQuickTask : RadControlQuickTask
    {
        // Fields
        private int index;

        // Properties
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("current item index is '{0}'.", index);
            }
        }

        // Methods
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call runs before ControlElement is read on the next line.
            base.Initialize(currentElement);
            RadRotator control = ControlElement.As<RadRotator>();
            this.index = control.CurrentItemIndex;
            // Returns true once the property has been read.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor is built from the captured index, so a step made from this task
            // expects the index the rotator had at capture time.
            return new ItemIndexVerificationDescriptor(ControlElement, ItemIndexType.Current, index);
        }
    }

    /// <summary>
    /// Captures FrameDuration and passes it with RotatorDurationType.Frame, so the descriptor reads
    /// FrameDuration again rather than ScrollDuration.
    /// </summary>
    public class FrameDurationQuickTask : RadControlQuickTask
    {
        // Fields
        private int duration;

        // Properties
        protected override string DisplayMessage
        {
            get
            {
                // The number is shown as milliseconds, the same unit the duration descriptor's
                // Description uses.
                return string.Format("frame duration is '{0}' millis.", duration);
            }
        }

        // Methods
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadRotator control = ControlElement.As<RadRotator>();
            this.duration = control.FrameDuration;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new DurationValuesVerificationDescriptor(ControlElement, RotatorDurationType.Frame, duration);
        }
    }

    /// <summary>
    /// Same pattern as the current-index task, but it reads InitialItemIndex and tags the
    /// descriptor with ItemIndexType.Initial.
    /// </summary>
    public class InitialItemIndexQuickTask : RadControlQuickTask
    {
        // Fields
        private int index;

        // Properties
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("initial item index is '{0}'.", index);
            }
        }

        // Methods
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadRotator control = ControlElement.As<RadRotator>();
            this.index = control.InitialItemIndex;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemIndexVerificationDescriptor(ControlElement, ItemIndexType.Initial, index);
        }
    }

    /// <summary>
    /// Captures ItemCount; the count descriptor takes no type selector because it only ever reads
    /// ItemCount.
    /// </summary>
    public class RotatorItemCountQuickTask : RadControlQuickTask
    {
        // Fields
        private int count;

        // Properties
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item count is '{0}'.", count);
            }
        }

        // Methods
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadRotator control = ControlElement.As<RadRotator>();
            this.count = control.ItemCount;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new RotatorItemCountVerificationDescriptor(ControlElement, count);
        }
    }

    /// <summary>
    /// Derives from RadControlIsOrIsNotQuickTask rather than RadControlQuickTask, because the
    /// captured value is a yes/no flag.
    /// </summary>
    public class PauseOnMouseOverQuickTask : RadControlIsOrIsNotQuickTask
    {
        // Fields
        private bool pause;

        // Properties
        protected override string DisplayMessage
        {
            get
            {
                // For example, with pause true the message reads "pause on mouse over 'is' on.",
                // and with false "pause on mouse over 'is not' on.".
                return string.Format("pause on mouse over '{0}' on.", pause ? "is" : "is not");
            }
        }

        // Methods
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadRotator control = ControlElement.As<RadRotator>();
            this.pause = control.PauseOnMouseOver;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The captured flag becomes the expected value of a PauseOnMouseOver behavior check.
            return new BehaviorVerificationDescriptor(ControlElement, RotatorBehaviorType.PauseOnMouseOver, pause);
        }
    }

    /// <summary>
    /// Captures the RotatorType enum value; DisplayMessage prints it through the enum's ToString.
    /// </summary>
    public class RotatorTypeQuickTask : RadControlQuickTask
    {
        // Fields
        private RotatorType type;

        // Properties
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("type is '{0}'.", this.type);
            }
        }

        // Methods
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadRotator control = ControlElement.As<RadRotator>();
            this.type = control.RotatorType;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new RotatorTypeVerificationDescriptor(ControlElement, type);
        }
    }
}
