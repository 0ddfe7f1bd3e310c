using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.PanelBar
{
    /// <summary>
    /// Quick task that supports the sub item count property.
    /// </summary>
    public class SubItemCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// This is assigned in Initialize only after the expanded check has passed.
        /// </summary>
        string itemText;

        /// <summary>
        /// Gets the description of the property being verified.
        /// </summary>
        protected override string PropertyDescription
        {
            // For example, an item with the header "Inbox" gives "'Inbox' sub item count".
            get { return string.Format("'{0}' sub item count", itemText); }
        }

        /// <summary>
        /// Returns the specific verification type that the quick task should record as a step.
        /// </summary>
        /// <returns>An <seealso cref="AutomationDescriptor"/> object representing a verification step.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The property path is the same as the root count, but it is evaluated against the
            // item instead of the panel bar.
            return new PanelBarItemIntegerPropertyVerification(ControlElement, Value, "ItemElements.Count", PropertyDescription);
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so a target that is not a FrameworkElement throws.
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadPanelBarItem control = element.CastAs<IRadPanelBarItem>();

            // A collapsed item returns false, so the task is not offered. The count is only
            // captured once the item is expanded.
            if (!control.IsExpanded)
                return false;

            // The child items are counted while the item is expanded. That count becomes the
            // expected value.
            int value = control.ItemElements.Count;
            this.itemText = control.HeaderText;

            // Initialize the task.
            Initialize("radpanelbaritem", element, value);
            // Reached only for expanded items.
            return true;
        }
    }
}
