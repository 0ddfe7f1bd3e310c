/*
 * Captures how many items a RadCoverFlow holds and turns that count into an integer-property
 * verification.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class ItemCountQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "item count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "Items.Count" is a dotted path rather than a single property name; the integer
            // verification resolves it when it runs.
            return new CoverFlowIntegerPropertyVerification(this.ControlElement, this.Value, "Items.Count", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
            // The count is taken now; for example, a cover flow with 5 items yields an expected
            // value of 5.
            int itemCount = coverFlow.Items.Count;

            base.Initialize("radcoverflow", actualElement, itemCount);

            return true;
        }

        #endregion
    }
}
