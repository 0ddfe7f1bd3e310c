/*
 * Defines the quick tasks for the masked text box. Each Initialize casts the element to
 * IRadMaskedTextBox, reads one property and stores the tag, element and value in the base. GetTask
 * then wraps ControlElement and Value in a verification descriptor together with the matching
 * property name. The boolean states go to MaskedIsOrIsNotVerification. Mask and Text go to the
 * string verification, and the selection values go to the integer verification. Initialize's
 * return value decides whether a task is offered; the selection tasks are offered only when text
 * is selected.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.MaskedTextBox
{
    /// <summary>
    /// Is-or-is-not task for the empty state.
    /// </summary>
    public class IsEmptyQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            // Must equal the "empty" key in MaskedIsOrIsNotVerification's description map.
            get { return "empty"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsEmpty" must match a case in MaskedIsOrIsNotVerification.GetValueByProperty, or
            // the check throws when run.
            return new MaskedIsOrIsNotVerification(ControlElement, Value, "IsEmpty", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A hard cast; a non-FrameworkElement target throws InvalidCastException.
            FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

            bool propertyValue = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox>().
                IsEmpty;

            // The captured state becomes Value, which GetTask uses as the expected result.
            Initialize("radmaskedtextbox", currentFrameworkElement, propertyValue);
            // Always offered, whether the box is empty or not.
            return true;
        }
    }

    /// <summary>
    /// Is-or-is-not task for the focused state; it follows the same pattern as IsEmptyQuickTask
    /// with IsFocused.
    /// </summary>
    public class IsFocusedQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "focused"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Pairs the "focused" description with the IsFocused property handled by the
            // verification.
            return new MaskedIsOrIsNotVerification(ControlElement, Value, "IsFocused", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
                FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

                bool propertyValue = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox>().
                    IsFocused;

                Initialize("radmaskedtextbox", currentFrameworkElement, propertyValue);
                // Always offered, focused or not.
                return true;
        }
    }

    /// <summary>
    /// Is-or-is-not task for the read-only state.
    /// </summary>
    public class IsReadOnlyQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "read only"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Pairs "read only" with IsReadOnly; both strings match the verification's map and
            // switch.
            return new MaskedIsOrIsNotVerification(ControlElement, Value, "IsReadOnly", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

            bool propertyValue = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox>().
                IsReadOnly;

            Initialize("radmaskedtextbox", currentFrameworkElement, propertyValue);
            return true;
        }
    }

    /// <summary>
    /// Property task that checks the mask string.
    /// </summary>
    public class MaskQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "mask"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Builds the string verification with the property name "Mask".
            return new MaskedStringPropertyVerification(ControlElement, Value, "Mask", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
                FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

                // The mask captured now becomes the expected value.
                string propertyValue = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox>().
                    Mask;

                Initialize("radmaskedtextbox", currentFrameworkElement, propertyValue);
                // Always offered, whatever the mask holds.
                return true;
        }
    }

    /// <summary>
    /// Property task that checks how many characters are selected.
    /// </summary>
    public class SelectionLengthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "selection length"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Builds the integer verification with the property name "SelectionLength".
            return new MaskedIntegerPropertyVerification(ControlElement, Value, "SelectionLength", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
                FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

                int propertyValue = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox>().
                    SelectionLength;

                // The base is initialized even when the task will not be offered.
                Initialize("radmaskedtextbox", currentFrameworkElement, propertyValue);
                // Offered only for a non-empty selection; for example a length of 0 gives false
                // and a length of 3 gives true.
                return propertyValue > 0;
        }
    }

    /// <summary>
    /// Property task that checks where the selection starts.
    /// </summary>
    public class SelectionStartQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "selection start"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MaskedIntegerPropertyVerification(ControlElement, Value, "SelectionStart", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
                FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

                IRadMaskedTextBox radMaskedTextBox = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox>();

                // The start is checked only when something is selected, so a bare caret position
                // never becomes this task.
                if (radMaskedTextBox.SelectionLength > 0)
                {
                    // The start position captured now becomes the expected value.
                    int propertyValue = radMaskedTextBox.SelectionStart;

                    Initialize("radmaskedtextbox", currentFrameworkElement, propertyValue);
                    return true;
                }
                // Unlike SelectionLengthQuickTask, the base is left uninitialized when the task is
                // not offered.
                return false;
        }
    }

    /// <summary>
    /// Property task that checks the current text.
    /// </summary>
    public class TextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Builds the string verification with the property name "Text".
            return new MaskedStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
                FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

                string propertyValue = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox>().
                    Text;

                Initialize("radmaskedtextbox", currentFrameworkElement, propertyValue);
                // Always offered, including for empty text.
                return true;
        }
    }
}
