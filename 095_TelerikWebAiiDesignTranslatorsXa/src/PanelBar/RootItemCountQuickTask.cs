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
    /// Quick task that supports the root item count property.
    /// </summary>
    public class RootItemCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of the property being verified.
        /// </summary>
        protected override string PropertyDescription
        {
            // The description is "item count". It applies to the top-level items only.
            get { return "item count"; }
        }

        /// <summary>
        /// Returns the specific verification type that the quick task should record as a step.
        /// </summary>
        /// <returns>An <seealso cref="AutomationDescriptor"/> object representing a verification step.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The property path "ItemElements.Count" names a nested member. The verification must
            // be able to resolve that path on the panel bar.
            return new PanelBarIntegerPropertyVerification(ControlElement, Value, "ItemElements.Count", PropertyDescription);
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so a target that is not a FrameworkElement throws.
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadPanelBar control = element.CastAs<IRadPanelBar>();

            // Only direct item elements of the panel bar are counted. For example, three root
            // items give 3.
            int value = control.ItemElements.Count;

            // Initialize the task.
            Initialize("radpanelbar", element, value);
            // Offered even when the count is zero.
            return true;
        }
    }
}
