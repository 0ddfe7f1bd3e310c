/*
 * Captures a RadCoverFlow's OffsetX value and turns it into a double-property verification against
 * that value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class OffsetXQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "offset X"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "OffsetX" must match the property read in Initialize, since the verification
            // resolves it by name.
            return new CoverFlowDoublePropertyVerification(this.ControlElement, this.Value, "OffsetX", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
            double offsetXValue = coverFlow.OffsetX;

            // Hands the tag, element and captured offset to the base for use by GetTask.
            base.Initialize("radcoverflow", actualElement, offsetXValue);

            return true;
        }

        #endregion
    }
}
