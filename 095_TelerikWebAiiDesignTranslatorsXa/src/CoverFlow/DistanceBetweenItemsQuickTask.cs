/*
 * Captures a RadCoverFlow's DistanceBetweenItems value and turns it into a double-property
 * verification against that value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class DistanceBetweenItemsQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "distance between items"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "DistanceBetweenItems" must match the property read in Initialize, because the
            // verification looks the value up by this name.
            return new CoverFlowDoublePropertyVerification(this.ControlElement, this.Value, "DistanceBetweenItems", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
            double distanceBetweenItemsValue = coverFlow.DistanceBetweenItems;

            // Passes the control tag, the element and the captured distance on to the base, where
            // GetTask reads them back as ControlElement and Value.
            base.Initialize("radcoverflow", actualElement, distanceBetweenItemsValue);

            return true;
        }

        #endregion
    }
}
