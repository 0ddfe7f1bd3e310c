using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines {
    /// <summary>
    /// Represents a RadAreaSparkline height quick task.
    /// </summary>
    public class AreaSparklineHeightQuickTask : RadControlPropertyQuickTask {
        /// <summary>
        /// Gets the property description.
        /// </summary>
        /// <value>The property description.</value>
        protected override string PropertyDescription {
            // This text is passed to the verification as its property description, so it is the
            // wording users see for this check.
            get {
                return "area sparkline height";
            }
        }

        /// <summary>
		/// Gets a new instance of the AreaSparklineDimensionsVerification.
		/// </summary>
		/// <returns>The Quick Task AutomationDescriptor.</returns>
		public override AutomationDescriptor GetTask() {
			// "Height" must match a case in
			// AreaSparklineDimensionsVerification.GetValueByProperty, or reading the live value
			// there fails.
			return new AreaSparklineDimensionsVerification(this.ControlElement, this.Value, "Height", this.PropertyDescription);
		}
        
		/// <summary>
		/// The Quick Task AutomationDescriptor is initiated with the dimensions of the current RadAreaSparkline control element.
		/// </summary>
		/// <param name="currentElement">Represents the current selected Xaml element given by the System</param>
		public override bool Initialize(ITargetElement currentElement) {
			// The cast throws InvalidCastException if the selected target is not a
			// FrameworkElement.
			FrameworkElement element = (FrameworkElement)currentElement;
			// The height is read once here and becomes the expected value that prefills the check.
			double height = element.CastAs<RadAreaSparkline>().Height;
			
			// The tag name ties this task to the area sparkline control, alongside the element and
			// the value read above.
			this.Initialize("radareasparkline", element, height);

			// Always reports success, so the task is offered whenever the cast and read above do
			// not throw.
			return true;
		}
    }
}
