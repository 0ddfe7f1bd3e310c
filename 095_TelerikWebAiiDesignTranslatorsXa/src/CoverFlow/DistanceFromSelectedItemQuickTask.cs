/*
 * Captures a RadCoverFlow's DistanceFromSelectedItem value and turns it into a double-property
 * verification that expects that value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class DistanceFromSelectedItemQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "distance from selected item"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property name string must stay in step with the property read in Initialize.
            return new CoverFlowDoublePropertyVerification(this.ControlElement, this.Value, "DistanceFromSelectedItem", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The hard cast throws if the target is not a FrameworkElement.
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
            double distanceFromSelectedItemValue = coverFlow.DistanceFromSelectedItem;

            base.Initialize("radcoverflow", actualElement, distanceFromSelectedItemValue);

            // Always returns true, so the task is available whenever the casts succeed.
            return true;
        }

        #endregion
    }
}
