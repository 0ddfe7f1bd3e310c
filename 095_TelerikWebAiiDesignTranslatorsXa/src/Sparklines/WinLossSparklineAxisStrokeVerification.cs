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
    /// Represents verification on the Axis Stroke color of the RadWinLossSparkline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadWinLossSparklineAxisStrokeColorVerification")]
    public class WinLossSparklineAxisStrokeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public WinLossSparklineAxisStrokeVerification()
            : base("radwinlosssparkline", typeof(RadWinLossSparkline)) {
        }

        /// <summary>
        /// The description is fixed because this verification covers only the axis stroke colour.
        /// </summary>
        public WinLossSparklineAxisStrokeVerification (FrameworkElement element, object value, string propertyName)
            : base ("radwinlosssparkline", element, value, typeof(RadWinLossSparkline), propertyName, "Axis stroke color") {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {
            // The axis colour is read from the live win/loss sparkline on each check.
            RadWinLossSparkline element = this.ControlElement.CastAs<RadWinLossSparkline>();

            // "AxisStrokeColorValue" must match the name the axis colour quick task passes in.
            switch (name) {
                case "AxisStrokeColorValue":
                    return element.AxisStrokeColorValue;
            }

            // Any other property name ends the check with this exception.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Returns the Quick Tasks for this AttributeVerification action.
        /// </summary>
        /// <returns>The Quick Tasks.</returns>
        public IQuickTask[] GetQuickTasks() {
            // One slot for the single axis colour task; size and fill must stay in step.
            IQuickTask[] tasks = new IQuickTask[1];
            tasks[0] = new WinLossSparklineAxisStrokeColorQuickTask();
            return tasks;
        }
    }
}
