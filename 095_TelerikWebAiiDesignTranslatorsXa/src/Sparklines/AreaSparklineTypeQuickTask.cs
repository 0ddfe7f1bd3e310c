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
using System;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines {
    /// <summary>
    /// Represents a SparklineType quick task.
    /// </summary>
    public class AreaSparklineTypeQuickTask : RadControlPropertyQuickTask {
        /// <summary>
        /// Gets the property description.
        /// </summary>
        /// <value>The property description.</value>
        protected override string PropertyDescription {
            get {
                // This wording is the property description shown for this task.
                return "sparkline type";
            }
        }

        /// <summary>
		/// Gets a new instance of the AreaSparklineTypeVerification.
		/// </summary>
		/// <returns>The Quick Task AutomationDescriptor.</returns>
		public override AutomationDescriptor GetTask() {
			// "SparklineType" is the property name handed to the verification and must match a
			// name it handles.
			return new AreaSparklineTypeVerification(this.ControlElement, this.Value, "SparklineType");
		}
        
		/// <summary>
		/// The Quick Task AutomationDescriptor is initiated with the SparklineType of the current RadAreaSparkline control element.
		/// </summary>
		/// <param name="currentElement">Represents the current selected Xaml element given by the System</param>
		public override bool Initialize(ITargetElement currentElement) {
			// The cast throws InvalidCastException if the selected target is not a
			// FrameworkElement.
			FrameworkElement element = (FrameworkElement)currentElement;
			// The enum is stored as its name string, so the expected value compares as text.
			string sparklineType = element.As<RadAreaSparkline>().SparklineType.ToString();
			// The tag name and element tie the task to the area sparkline being inspected.
			this.Initialize("radareasparkline", element, sparklineType);

			// Always reports success once the read above has not thrown.
			return true;
		}
    }
}
