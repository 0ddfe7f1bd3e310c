/*
 * Captures a RadCoverFlow's ItemScale value and turns it into a double-property verification that
 * expects that value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class ItemScaleQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "item scale"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "ItemScale" is the name the verification looks up, so it must match the property
            // read in Initialize.
            return new CoverFlowDoublePropertyVerification(this.ControlElement, this.Value, "ItemScale", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
            // The value is taken once, at initialization; later changes to the control affect only
            // the comparison made when the verification runs.
            double itemScaleValue = coverFlow.ItemScale;

            base.Initialize("radcoverflow", actualElement, itemScaleValue);

            return true;
        }

        #endregion
    }
}
