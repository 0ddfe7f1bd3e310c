/*
 * Offers a quick task that reads a RadMaskedInput's current Value string and builds a
 * MaskedInputStringPropertyVerification checking the "Value" property against it.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.MaskedInput
{
    public class ValueQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "value"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "Value" is the property name passed to the verification, with the readable text from
            // PropertyDescription.
            return new MaskedInputStringPropertyVerification(ControlElement, this.Value, "Value", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException unless the target is a FrameworkElement; the string read
            // is stored under the tag base "radmaskedinputbase", and the method always returns
            // true.
            FrameworkElement ce = (FrameworkElement)currentElement;
            string val = ce.CastAs<IRadMaskedInput>().Value;
            Initialize("radmaskedinputbase", ce, val);
            return true;
        }
    }
}
