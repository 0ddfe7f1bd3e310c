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
    /// Quick task that supports the PanelBarItem's HeaderText property.
    /// </summary>
    public class ItemHeaderTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of the property being verified.
        /// </summary>
        protected override string PropertyDescription
        {
            // This description is fixed and does not include the item text, because the asserted
            // value is the header text itself.
            get { return "header text"; }
        }

        /// <summary>
        /// Returns the specific verification type that the quick task should record as a step.
        /// </summary>
        /// <returns>An <seealso cref="AutomationDescriptor"/> object representing a verification step.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The header text captured in Initialize becomes the expected string.
            return new PanelBarItemStringPropertyVerification(ControlElement, Value, "HeaderText", PropertyDescription);
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so a target that is not a FrameworkElement throws.
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadPanelBarItem control = element.CastAs<IRadPanelBarItem>();

            // The header text is read from the live item when the task is offered.
            string value = control.HeaderText;

            // Initialize the task.
            Initialize("radpanelbaritem", element, value);
            // Always returns true, so the task is available for every item.
            return true;
        }
    }
}
