/*
 * Adds quick tasks for a RadNumericUpDown control. Each task reads one live property and later
 * turns it into a matching verification step. Initialize casts the target to FrameworkElement,
 * reads the property through CastAs<IRadNumericUpDown>(), and passes the value to the base
 * Initialize with the tag "radnumericupdown". GetTask then builds a verification from
 * ControlElement, Value, the property name string and PropertyDescription. Delay and
 * RepeatInterval are int values shown in milliseconds, IsEditable and IsFocused are bool is/is-not
 * checks, and Value is a double.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.NumericUpDown
{
    /// <summary>
    /// Quick task for the Delay property; Description shows it in milliseconds, e.g. a Value of 300
    /// gives "delay is '300' millis."
    /// </summary>
    public class DelayQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "delay"; }
        }
        protected override string Description
        {
            get { return string.Format("{0} is '{1}' millis.", PropertyDescription, Value); }
        }

        public override AutomationDescriptor GetTask()
        {
            // "Delay" is the property name given to the verification, and it pairs with the Delay
            // value read in Initialize.
            return new NumericMillisPropertyVerification(ControlElement, Value, "Delay", PropertyDescription);
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            // This is a direct cast, so a target that is not a FrameworkElement throws
            // InvalidCastException; otherwise Initialize always returns true.
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            int value = targetElement.CastAs<IRadNumericUpDown>().Delay;
            // The value read now is handed to the base Initialize with the control tag, which
            // fixes the value the verification will expect.
            this.Initialize("radnumericupdown", targetElement, value);

            return true;
        }
    }

    /// <summary>
    /// Is/is-not quick task for IsEditable, phrased with the description "editable".
    /// </summary>
    public class IsEditableQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "editable"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new NumericIsOrIsNotVerification(ControlElement, Value, "IsEditable", PropertyDescription);
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            bool value = targetElement.CastAs<IRadNumericUpDown>().IsEditable;
            this.Initialize("radnumericupdown", targetElement, value);

            return true;
        }
    }

    /// <summary>
    /// Is/is-not quick task for IsFocused; the focus state is captured at the moment Initialize
    /// runs.
    /// </summary>
    public class IsFocusedQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "focused"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new NumericIsOrIsNotVerification(ControlElement, Value, "IsFocused", PropertyDescription);
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            bool value = targetElement.CastAs<IRadNumericUpDown>().IsFocused;
            this.Initialize("radnumericupdown", targetElement, value);

            return true;
        }
    }

    /// <summary>
    /// Quick task for RepeatInterval, described in milliseconds like Delay, e.g. "repeat interval
    /// is '50' millis."
    /// </summary>
    public class RepeatIntervalQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "repeat interval"; }
        }
        protected override string Description
        {
            get { return string.Format("{0} is '{1}' millis.", PropertyDescription, Value); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new NumericMillisPropertyVerification(ControlElement, Value, "RepeatInterval", PropertyDescription);
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            int value = targetElement.CastAs<IRadNumericUpDown>().RepeatInterval;
            this.Initialize("radnumericupdown", targetElement, value);

            return true;
        }
    }

    /// <summary>
    /// Quick task for the numeric Value, verified as a double.
    /// </summary>
    public class ValueQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "value"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new NumericDoublePropertyVerification(ControlElement, Value, "Value", PropertyDescription);
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            // Value is read through the IRangeBase interface rather than directly from
            // IRadNumericUpDown.
            double value = ((IRangeBase)targetElement.CastAs<IRadNumericUpDown>()).Value;
            this.Initialize("radnumericupdown", targetElement, value);

            return true;
        }
    }
}
