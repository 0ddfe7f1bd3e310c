using System;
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
    /// Quick task that supports the PanelBarItem's Index property.
    /// </summary>
    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// This is assigned in Initialize and is used only by PropertyDescription.
        /// </summary>
        string itemText;

        /// <summary>
        /// Gets the description of the property being verified.
        /// </summary>
        protected override string PropertyDescription
        {
            // For example, an item with the header "Inbox" gives "'Inbox' index".
            get { return string.Format("'{0}' index", itemText); }
        }

        /// <summary>
        /// Returns the specific verification type that the quick task should record as a step.
        /// </summary>
        /// <returns>An <seealso cref="AutomationDescriptor"/> object representing a verification step.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The index captured in Initialize is recorded as the expected integer.
            return new PanelBarItemIntegerPropertyVerification(ControlElement, Value, "Index", PropertyDescription);
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so a target that is not a FrameworkElement throws.
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadPanelBarItem control = element.CastAs<IRadPanelBarItem>();

            // The index is read from the live item when the task is offered.
            int value = control.Index;
            this.itemText = control.HeaderText;

            // Initialize the task.
            Initialize("radpanelbaritem", element, value);
            // Always returns true, so the task is available for every item.
            return true;
        }
    }
}
