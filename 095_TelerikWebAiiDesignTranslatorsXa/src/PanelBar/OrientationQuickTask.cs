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
    /// Quick task that supports the PanelBar orientation property.
    /// </summary>
    public class OrientationQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of the property being verified.
        /// </summary>
        protected override string PropertyDescription
        {
            // This text is used in the step description and is passed on to the recorded
            // verification.
            get { return "orientation";}
        }

        /// <summary>
        /// Returns the specific verification type that the quick task should record as a step.
        /// </summary>
        /// <returns>An <seealso cref="AutomationDescriptor"/> object representing a verification step.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The value captured in Initialize becomes the expected orientation of the recorded
            // step.
            return new PanelBarOrientationPropertyVerification(ControlElement, Value, "Orientation", PropertyDescription);
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so a target that is not a FrameworkElement throws
            // InvalidCastException instead of making the task unavailable.
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadPanelBar control = element.CastAs<IRadPanelBar>();

            // The orientation is read at the moment the quick task is offered. That snapshot is
            // what the step will assert.
            Orientation orientation = control.Orientation;
            
            // Initialize the task.
            Initialize("radpanelbar", element, orientation);
            // Always returns true, so the task is offered for every panel bar.
            return true;
        }
    }
}
