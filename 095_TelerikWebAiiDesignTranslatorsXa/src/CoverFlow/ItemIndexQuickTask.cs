/*
 * Captures a RadCoverFlowItem's Index and turns it into an item-level integer-property
 * verification, which is one of the verifications CoverFlowItemTranslator offers.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "index"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Uses the item verification type rather than the cover flow type, because the target
            // is an item.
            return new CoverFlowItemIntegerPropertyVerification(this.ControlElement, this.Value, "Index", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            // Casts to the item wrapper, so the target must be a cover flow item and not the
            // control itself.
            RadCoverFlowItem item = actualElement.CastAs<RadCoverFlowItem>();
            int indexValue = item.Index;

            // The "radcoverflowitem" tag scopes the task to items.
            base.Initialize("radcoverflowitem", actualElement, indexValue);

            return true;
        }

        #endregion
    }
}
