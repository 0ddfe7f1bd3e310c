/*
 * Two quick tasks read a yes/no state from a RadCoverFlowItem and turn it into an is/is-not
 * verification. Initialize reads the item's current state and its Index, then passes the state to
 * the base Initialize. GetTask later builds an ItemIsOrIsNotVerification from ControlElement,
 * Value and the two description parts, so Initialize has to run first.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class ItemIsContentValidQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Set by Initialize from the item's Index and used only in the description text.
        /// </summary>
        int itemIndex;

        protected override string PropertyDescription
        {
            get { return "content valid"; }
        }

        protected override string DescriptionStart
        {
            // For index 3 this gives '3'.
            get { return string.Format ("'{0}'", itemIndex); }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsContentValid" is the property key handed to the verification, together with both
            // parts of the description.
            return new ItemIsOrIsNotVerification(ControlElement, Value, "IsContentValid", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadCoverFlowItem item = targetElement.CastAs<RadCoverFlowItem>();

            // The state read now is passed to the base Initialize as the task's value.
            bool contentValid = item.IsContentValid;

            itemIndex = item.Index;


            Initialize("radcoverflowitem", targetElement, contentValid);

            // Always returns true, so this task is never withheld.
            return true;
        }
    }

    public class ItemIsLoadingQuickTask : RadControlIsOrIsNotQuickTask
    {
        int itemIndex;

        protected override string PropertyDescription
        {
            get { return "enabled"; }
        }

        protected override string DescriptionStart
        {
            // For index 2 the start reads '2' loading animation, and PropertyDescription adds
            // "enabled".
            get { return string.Format("'{0}' loading animation", itemIndex); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemIsOrIsNotVerification(ControlElement, Value, "IsLoading", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadCoverFlowItem item = targetElement.CastAs<RadCoverFlowItem>();

            // The current loading state is passed on as the value to check.
            bool isLoading = item.IsLoading;

            itemIndex = item.Index;


            Initialize("radcoverflowitem", targetElement, isLoading);

            return true;
        }
    }



}
