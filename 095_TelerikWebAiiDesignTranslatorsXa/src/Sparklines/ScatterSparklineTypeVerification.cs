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
    /// Represents verification on the type of the RadScatterSparkline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ScatterSparklineTypeVerification")]
    public class ScatterSparklineTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public ScatterSparklineTypeVerification()
            : base("radscattersparkline", typeof(RadScatterSparkline)) {
        }

        /// <summary>
        /// The description is fixed because this verification has only one property.
        /// </summary>
        public ScatterSparklineTypeVerification (FrameworkElement element, object value, string propertyName)
            : base ("radscattersparkline", element, value, typeof(RadScatterSparkline), propertyName, "Sparkline type") {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {
            // The type is read from the live scatter sparkline on each check.
            RadScatterSparkline element = this.ControlElement.CastAs<RadScatterSparkline>();

            // "SparklineType" must match the name the type quick task passes in.
            switch (name) {
                case "SparklineType":
                    // The enum value is returned, and the base class compares it as a string.
                    return element.SparklineType;
            }

            // Any other property name ends the check with this exception.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Returns the Quick Tasks for this AttributeVerification action.
        /// </summary>
        /// <returns>The Quick Tasks.</returns>
        public IQuickTask[] GetQuickTasks() {
            // One slot for the single type task; size and fill must stay in step.
            IQuickTask[] tasks = new IQuickTask[1];
           tasks[0] = new ScatterSparklineTypeQuickTask();
            return tasks;
        }
    }
}
