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
    /// Represents verification on the scatter items count of the RadScatterSparkline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ScatterItemsCountVerification")]
    public class ScatterItemsCountVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public ScatterItemsCountVerification()
            : base("radscattersparkline", typeof(RadScatterSparkline)) {
        }

        /// <summary>
        /// The description is fixed because this verification has only one property.
        /// </summary>
        public ScatterItemsCountVerification (FrameworkElement element, object value, string propertyName)
            : base ("radscattersparkline", element, value, typeof(RadScatterSparkline), propertyName, "Scatter items count") {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {
            // The count is taken from the live scatter sparkline each time the check runs.
            RadScatterSparkline element = this.ControlElement.CastAs<RadScatterSparkline>();
     
            // "ScatterItems.Count" must match the name the count quick task passes in.
            switch (name) {
                case "ScatterItems.Count":
                    // The result is an integer item count; an empty list gives zero.
                    return element.ScatterItemList.Count;
            }

            // Any other property name ends the check with this exception.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Returns the Quick Tasks for this AttributeVerification action.
        /// </summary>
        /// <returns>The Quick Tasks.</returns>
        public IQuickTask[] GetQuickTasks() {
            // One slot for the single count task; size and fill must stay in step.
            IQuickTask[] tasks = new IQuickTask[1];
            tasks[0] = new ScatterItemsCountQuickTask();
            return tasks;
        }
    }
}
