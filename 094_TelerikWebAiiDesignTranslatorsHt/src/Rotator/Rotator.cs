/*
 * Three quick tasks read a current RadRotator setting and turn it into a verification step: scroll
 * direction, scroll duration, and whether frames wrap. Each Initialize calls the base, converts
 * ControlElement to RadRotator and stores the value in a field. DisplayMessage and GetTask then
 * read that field, so Initialize has to run first or they report the field's default value. Each
 * Initialize returns true without checking anything.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii;

using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.UI;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    /// <summary>
    /// the QuickTask that inspects the scroll direction
    /// </summary>
    public class ScrollDirectionQuickTask : RadControlQuickTask
    {
        RotatorScrollDirection direction;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("scroll direction is '{0}'.", direction);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadRotator rotator = ControlElement.As<RadRotator>();
            // The direction read here is fixed at initialization, and the verification step will
            // expect it at replay.
            direction = rotator.ScrollDirection;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ScrollDirectionVerificationDescriptor(ControlElement, direction);
        }
    }

    /// <summary>
    /// the QuickTask that inspects the scroll duration
    /// </summary>
    public class ScrollDurationQuickTask : RadControlQuickTask
    {
        int duration;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("scroll duration is '{0}' millis.", duration);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadRotator rotator = ControlElement.As<RadRotator>();
            // The scroll duration is read once here. The shared duration descriptor gets
            // RotatorDurationType.Scroll, which selects the rotator duration this number is
            // compared against.
            duration = rotator.ScrollDuration;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new DurationValuesVerificationDescriptor(
                ControlElement, RotatorDurationType.Scroll, duration
                );
        }
    }

    public class WrapFramesQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool wrap = false;

        protected override string DisplayMessage
        {
            get
            {
                // Example: with WrapFrames true the message reads "wrap frames 'is' on.", and with
                // false it reads "wrap frames 'is not' on.".
                return string.Format("wrap frames '{0}' on.", wrap ? "is" : "is not");
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadRotator rotator = ControlElement.As<RadRotator>();

            wrap = rotator.WrapFrames;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The recorded bool becomes the expected value of the WrapFrames behavior check.
            return new BehaviorVerificationDescriptor(ControlElement, RotatorBehaviorType.WrapFrames, wrap);
        }
    }
}
