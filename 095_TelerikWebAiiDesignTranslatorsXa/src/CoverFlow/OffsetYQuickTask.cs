/*
 * Captures a RadCoverFlow's OffsetY value and turns it into a double-property verification against
 * that value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class OffsetYQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "offset Y"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "OffsetY" must match the property read in Initialize, since the verification
            // resolves it by name.
            return new CoverFlowDoublePropertyVerification(this.ControlElement, this.Value, "OffsetY", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
            double offsetYValue = coverFlow.OffsetY;

            // Hands the tag, element and captured offset to the base for use by GetTask.
            base.Initialize("radcoverflow", actualElement, offsetYValue);

            return true;
        }

        #endregion
    }
}
