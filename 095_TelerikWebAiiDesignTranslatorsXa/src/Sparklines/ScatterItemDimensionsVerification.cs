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
/// Represents verification on the dimensions of the scatter items of the RadScatterSparkline.
/// </summary>
    [Serializable]
    [DataContract(Name = "ScatterItemDimensionsVerification")]
    public class ScatterItemDimensionsVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public ScatterItemDimensionsVerification()
            : base("scatteritem", typeof(RadSparklineIndicatorItem)) {
        }

        /// <summary>
        /// The caller supplies the description, so one class serves both the height task and the
        /// width task for an item.
        /// </summary>
        public ScatterItemDimensionsVerification (FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base ("scatteritem", element, value, typeof(RadSparklineIndicatorItem), propertyName, propertyDescription) {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {
            
            // The size of one scatter indicator item is read live, not the size of the whole
            // chart.
            RadSparklineIndicatorItem element = this.ControlElement.CastAs<RadSparklineIndicatorItem>();
            // Storing the value in a double first means the result is always a boxed double for
            // both cases.
            double value;
            // "Height" and "Width" must match the names the item quick tasks pass in.
            switch (name) {
                case "Height":
                     value = element.Height;
                     return value;
                     
                case "Width":
                    value = element.Width;
                    return value;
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
             // The tasks are offered in this order: height first, then width.
             tasks[0] = new ScatterItemHeightQuickTask();
            tasks[1] = new ScatterItemWidthQuickTask();
            return tasks;
        }
    }
}
