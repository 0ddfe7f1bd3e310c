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
    /// Represents verification on the indicator items count of the RadLinearSparkline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadLinearSparklineIndicatorItemsCountVerification")]
    public class LinearSparklineIndicatorItemsCountVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public LinearSparklineIndicatorItemsCountVerification()
            : base("radlinearsparkline", typeof(RadLinearSparkline)) {
        }

        /// <summary>
        /// The description is fixed, so this verification only ever covers the indicator item
        /// count.
        /// </summary>
        public LinearSparklineIndicatorItemsCountVerification (FrameworkElement element, object value, string propertyName)
            : base ("radlinearsparkline", element, value, typeof(RadLinearSparkline), propertyName, "Indicator items count") {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {
            // The live control is read on every check, so the count reflects the items present at
            // run time.
            RadLinearSparkline element = this.ControlElement.CastAs<RadLinearSparkline>();

            // "IndicatorItems.Count" must match the name the quick task passes in.
            switch (name) {
                case "IndicatorItems.Count":
                    // The result is an integer item count; an empty list gives zero.
                    return element.IndicatorItemList.Count;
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
            tasks[0] = new LinearSparklineIndicatorItemsCountQuickTask();
            return tasks;
        }
    }
}
