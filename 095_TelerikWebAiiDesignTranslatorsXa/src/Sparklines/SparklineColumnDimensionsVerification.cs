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
    /// Represents verification on the dimensions of the columns of the RadColumnSparkline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SparklineColumnDimensionsVerification")]
    public class SparklineColumnDimensionsVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public SparklineColumnDimensionsVerification()
            : base("column", typeof(RadSparklineColumn)) {
        }

        /// <summary>
        /// The caller supplies the description, so one class serves both the column height task and
        /// the column width task.
        /// </summary>
        public SparklineColumnDimensionsVerification (FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base ("column", element, value, typeof(RadSparklineColumn), propertyName, propertyDescription) {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {            
            // The size of one column is read live, not the size of the whole chart.
            RadSparklineColumn element = this.ControlElement.CastAs<RadSparklineColumn>();

            // The generic names "Height" and "Width" map to column-specific members below.
            switch (name) {
                case "Height":
					// ColumnHeight is read here, not the FrameworkElement Height used for whole
					// charts.
					return element.ColumnHeight;
                case "Width":
					// ColumnWidth likewise stands in for the general Width.
					return element.ColumnWidth;
            }

            // Any other property name ends the check with this exception.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Returns the Quick Tasks for this AttributeVerification action.
        /// </summary>
        /// <returns>The Quick Tasks.</returns>
        public IQuickTask[] GetQuickTasks() {
            // Two slots filled in order: height, then width.
            IQuickTask[] tasks = new IQuickTask[2];
            tasks[0] = new SparklineColumnHeightQuickTask();
            tasks[1] = new SparklineColumnWidthQuickTask();
            return tasks;
        }
    }
}
