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
    /// Represents verificarion on the sparkline column color of the RadColumnSparkline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SparklineColumnColorVerification")]
    public class SparklineColumnColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public SparklineColumnColorVerification()
            : base("column", typeof(RadSparklineColumn)) {
        }

        /// <summary>
        /// This verification targets a single column under the "column" tag, not the whole chart.
        /// </summary>
        public SparklineColumnColorVerification (FrameworkElement element, object value, string propertyName)
            : base ("column", element, value, typeof(RadSparklineColumn), propertyName, "Sparkline column color") {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {            
            // The selected element must be a sparkline column; its colour is read live.
            RadSparklineColumn element = this.ControlElement.CastAs<RadSparklineColumn>();

            // "SparklineColumnColorValue" must match the name the column colour quick task passes
            // in.
            switch (name) {
                case "SparklineColumnColorValue":
                    // This value is what the expected column colour is compared with.
                    return element.SparklineColumnColorValue;
            }

            // Any other property name ends the check with this exception.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Returns the Quick Tasks for this AttributeVerification action.
        /// </summary>
        /// <returns>The Quick Tasks.</returns>
        public IQuickTask[] GetQuickTasks() {
            // One slot for the single colour task; size and fill must stay in step.
            IQuickTask[] tasks = new IQuickTask[1];
            tasks[0] = new SparklineColumnColorQuickTask();
            return tasks;
        }
    }
}
