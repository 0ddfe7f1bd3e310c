/*
 * Captures whether a cover flow item is selected, together with its index, and builds an
 * ItemIsOrIsNotVerification expecting that state. The index only labels the verification.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{    
    public class ItemIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Private Members

        /// <summary>
        /// Item index shown in the description; stays 0 until Initialize sets it.
        /// </summary>
        private int itemIndex;
        #endregion

        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "selected"; }
        }

        protected override string DescriptionStart
        {
            get
            {
                // Wraps the index in single quotes; for example, index 2 gives "'2'", which
                // combined with "selected" describes item '2'.
                return string.Format("'{0}'", itemIndex);
            }
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Gets the task that was quick tasked.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // DescriptionStart is evaluated here, so Initialize must already have set itemIndex.
            return new ItemIsOrIsNotVerification(this.ControlElement, this.Value, "IsSelected", DescriptionStart, this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlowItem radItem = actualElement.CastAs<RadCoverFlowItem>();
            bool isSelectedValue = radItem.IsSelected;
            // Storing the index before returning lets DescriptionStart and GetTask label the
            // correct item.
            this.itemIndex = radItem.Index;

            base.Initialize("radcoverflowitem", actualElement, isSelectedValue);

            return true;
        }

        #endregion
    }
}
