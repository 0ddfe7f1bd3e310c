/*
 * Defines two string-property quick tasks for the numeric up-down. Each reads its property from
 * the element cast to IRadNumericUpDown, stores it in the base, and builds a
 * NumericStringPropertyVerification with the matching property name. ContentText is always
 * offered. CustomUnit is offered only when its value is not the text "null".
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

namespace Telerik.WebAii.Design.Translators.Xaml.NumericUpDown
{
    /// <summary>
    /// Checks the text shown as the control's content.
    /// </summary>
    public class ContentTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "content text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "ContentText" is the property name passed to the string verification.
            return new NumericStringPropertyVerification(ControlElement, Value, "ContentText", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
                // A hard cast; a non-FrameworkElement target throws InvalidCastException.
                FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

                string propertyValue = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadNumericUpDown>().
                    ContentText;

                Initialize("radnumericupdown", currentFrameworkElement, propertyValue);
                // Always offered, whatever the content text is.
                return true;
        }
    }

    /// <summary>
    /// Checks the custom unit string.
    /// </summary>
    public class CustomUnitQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "custom unit"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "CustomUnit" is the property name passed to the string verification.
            return new NumericStringPropertyVerification(ControlElement, Value, "CustomUnit", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
                FrameworkElement currentFrameworkElement = (FrameworkElement)currentElement;

                string propertyValue = currentFrameworkElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadNumericUpDown>().
                    CustomUnit;

                // Compares with the four-letter text "null", not with a null reference; a unit
                // read as the text "null" hides the task, while a null reference passes this test.
                if (propertyValue != "null")
                {
                    Initialize("radnumericupdown", currentFrameworkElement, propertyValue);
                    return true;
                }
                // The base is left uninitialized when the task is not offered.
                return false;
        }
    }
}
