/*
 * Verifies the height or width of a RadScatterSparkline. A verification built with a property name
 * and a description keeps them in the base descriptor. When the value is checked,
 * GetValueByProperty reads the matching dimension from the stored control element. GetQuickTasks
 * supplies one quick task per dimension. Property names other than "Height" and "Width" are
 * rejected with an exception.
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
    /// Represents verification on the dimensions of the RadScatterSparkline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadScatterSparklineDimensionsVerification")]
    public class ScatterSparklineDimensionsVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public ScatterSparklineDimensionsVerification()
            : base("radscattersparkline", typeof(RadScatterSparkline)) {
        }

        /// <summary>
        /// The property name chosen here must later be "Height" or "Width", or GetValueByProperty
        /// throws; the description is passed through unchanged.
        /// </summary>
        public ScatterSparklineDimensionsVerification (FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base ("radscattersparkline", element, value, typeof(RadScatterSparkline), propertyName, propertyDescription) {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {
            // The stored ControlElement is viewed as a RadScatterSparkline before its size is
            // read.
            RadScatterSparkline element = this.ControlElement.CastAs<RadScatterSparkline>();

            // The string switch compares ordinally, so both the spelling and the case of the name
            // matter.
            switch (name) {
                case "Height":
					return ((FrameworkElement)element).Height;
                // The width is read through FrameworkElement, the same way as the height, and is
                // returned as a boxed double.
                case "Width":
					return ((FrameworkElement)element).Width;
            }

            // The exception message includes the rejected name, which helps trace a bad stored
            // property name.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Returns the Quick Tasks for this AttributeVerification action.
        /// </summary>
        /// <returns>The Quick Tasks.</returns>
        public IQuickTask[] GetQuickTasks() {
            // The array has a fixed length of two, one slot per dimension; adding a dimension
            // means enlarging it and adding a case above.
            IQuickTask[] tasks = new IQuickTask[2];
            tasks[0] = new ScatterSparklineHeightQuickTask();
            tasks[1] = new ScatterSparklineWidthQuickTask();
            return tasks;
        }
    }
}
