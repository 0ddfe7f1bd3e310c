/*
 * Verifies the height or width of a RadWinLossSparkline. The descriptor keeps the element, the
 * expected value, the property name and a caller-given description. GetValueByProperty turns the
 * stored name into the live dimension of the control. GetQuickTasks hands out the height and width
 * quick tasks. The switch and the quick-task array both cover exactly the two dimensions.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Design;


using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Reflection.Emit;
namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines {
    /// <summary>
    /// Represents verification on the dimensions of the RadWinLossSparkline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadWinLossSparklineDimensionsVerification")]
    public class WinLossSparklineDimensionsVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public WinLossSparklineDimensionsVerification()
            : base("radwinlosssparkline", typeof(RadWinLossSparkline)) {
        }

        /// <summary>
        /// Unlike the single-purpose verifications, the description is a parameter, so the height
        /// and width checks can label themselves differently.
        /// </summary>
        public WinLossSparklineDimensionsVerification (FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base ("radwinlosssparkline", element, value, typeof(RadWinLossSparkline), propertyName, propertyDescription) {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {
            // CastAs gives a RadWinLossSparkline view of the element held by the base descriptor.
            RadWinLossSparkline element = this.ControlElement.CastAs<RadWinLossSparkline>();

            // Only two exact, case-sensitive names are recognised here.
            switch (name) {
                // The height comes from the FrameworkElement member and is returned boxed; "Width"
                // below works the same way.
                case "Height":
					return ((FrameworkElement)element).Height;
                case "Width":
					return ((FrameworkElement)element).Width;
            }

            // Reached for any unrecognised or null name; no value is returned in that case.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Returns the Quick Tasks for this AttributeVerification action.
        /// </summary>
        /// <returns>The Quick Tasks.</returns>
        public IQuickTask[] GetQuickTasks() {
            // A new two-element array is created on every call.
            IQuickTask[] tasks = new IQuickTask[2];
            // The height task comes first at index 0, and the width task follows at index 1.
            tasks[0] = new WinLossSparklineHeightQuickTask();
            tasks[1] = new WinLossSparklineWidthQuickTask();
            return tasks;
        }
    }
}
