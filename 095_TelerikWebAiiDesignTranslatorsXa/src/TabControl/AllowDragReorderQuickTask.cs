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

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// Quick task that supports the TabControl's AllowDragReorder property.
    /// </summary>
    public class AllowDragReorderQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Gets the description of the property being verified.
        /// </summary>
        protected override string PropertyDescription
        {
            // Together with DescriptionStart this reads as "drag reorder ... allowed", with the Is
            // or Is Not wording placed between them.
            get { return "allowed"; }
        }

        /// <summary>
        /// Gets the description of the property being verified.
        /// </summary>
        protected override string DescriptionStart
        {
            // This becomes the subject of the sentence, naming the flag being checked.
            get { return "drag reorder"; }
        }

        /// <summary>
        /// Returns the specific verification type that the quick task should record as a step.
        /// </summary>
        /// <returns>An <seealso cref="AutomationDescriptor"/> object representing a verification step.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The property name must match the "AllowDragReorder" case in
            // TabControlIsOrIsNotVerification, or the check throws when it runs.
            return new TabControlIsOrIsNotVerification(ControlElement, Value, "AllowDragReorder", DescriptionStart, PropertyDescription);
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so a target that is not a FrameworkElement throws.
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadTabControl control = element.CastAs<IRadTabControl>();

            // The flag at capture time becomes the expected value of the recorded step.
            bool value = control.AllowDragReorder;

            // Initialize the task.
            Initialize("radtabcontrol", element, value);
            // Always returns true, so the task is offered whether the flag is on or off.
            return true;
        }
    }
}
