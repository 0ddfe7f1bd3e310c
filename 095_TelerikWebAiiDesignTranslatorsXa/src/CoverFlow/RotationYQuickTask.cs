/*
 * Captures a RadCoverFlow's RotationY value and turns it into a double-property verification that
 * expects that value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class RotationYQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "rotation Y"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "RotationY" must stay in step with the property read in Initialize, because the
            // verification resolves it by this name.
            return new CoverFlowDoublePropertyVerification(this.ControlElement, this.Value, "RotationY", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
            double rotationYValue = coverFlow.RotationY;

            // The "radcoverflow" tag scopes the task to the cover flow control itself.
            base.Initialize("radcoverflow", actualElement, rotationYValue);

            return true;
        }

        #endregion
    }
}
