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
/// Represents verification on the Scatter Item color of the RadScatterSparkline.
/// </summary>
    [Serializable]
    [DataContract(Name = "ScatterItemColorVerification")]
    public class ScatterItemColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public ScatterItemColorVerification()
            : base("scatteritem", typeof(RadSparklineIndicatorItem)) {
        }

        /// <summary>
        /// This verification targets a single indicator item under the "scatteritem" tag, not the
        /// whole sparkline.
        /// </summary>
        public ScatterItemColorVerification (FrameworkElement element, object value, string propertyName)
            : base ("scatteritem", element, value, typeof(RadSparklineIndicatorItem), propertyName, "Scatter item color") {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {            
            // The selected element must be an indicator item; the colour is read from it live.
            RadSparklineIndicatorItem element = this.ControlElement.CastAs<RadSparklineIndicatorItem>();

            // The accepted name is "SparklineIndicatorItemColorValue", while the member read below
            // is SparklineIndicatorColorValue.
            switch (name) {
                case "SparklineIndicatorItemColorValue":
                    // This value is what the expected item colour is compared with.
                    return element.SparklineIndicatorColorValue;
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
            tasks[0] = new ScatterItemColorQuickTask();
            return tasks;
        }
    }
}
