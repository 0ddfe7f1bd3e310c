/*
 * Verifies the height or width of a RadLinearSparkline. The four-argument constructor stores the
 * element, the expected value, the property name and a description with the base descriptor.
 * GetValueByProperty later reads the live value of that named property from the stored control
 * element. GetQuickTasks offers the height and width quick tasks. Only the names "Height" and
 * "Width" can be read back.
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
    /// Represents verification on the dimensions of the RadLinearSparkline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadLinearSparklineDimensionsVerification")]
    public class LinearSparklineDimensionsVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks {
        /// <summary>
        /// Default constructor for the Actions Descriptor (required for plugin module).
        /// </summary>
        public LinearSparklineDimensionsVerification()
            : base("radlinearsparkline", typeof(RadLinearSparkline)) {
        }

        /// <summary>
        /// The caller supplies propertyDescription, so one class serves both dimensions; the
        /// "radlinearsparkline" tag and the control type are fixed here.
        /// </summary>
        public LinearSparklineDimensionsVerification (FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base ("radlinearsparkline", element, value, typeof(RadLinearSparkline), propertyName, propertyDescription) {
        }

        /// <summary>
        /// Gets the value by property name.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override object GetValueByProperty(string name) {
            // CastAs views the ControlElement held by the base as a RadLinearSparkline so that its
            // size can be read.
            RadLinearSparkline element = this.ControlElement.CastAs<RadLinearSparkline>();

            // Matching is exact and case-sensitive, so "height" falls through to the exception.
            switch (name) {
                // The cast to FrameworkElement selects that type's Height member, and the double
                // is returned boxed as object.
                case "Height":
					return ((FrameworkElement)element).Height;
                case "Width":
					return ((FrameworkElement)element).Width;
            }

            // Any other name, including null, ends here, so a verification with a mistyped
            // property name throws instead of returning a value.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Returns the Quick Tasks for this AttributeVerification action.
        /// </summary>
        /// <returns>The Quick Tasks.</returns>
        public IQuickTask[] GetQuickTasks() {
            // Each call builds a new array of exactly two tasks, with height at index 0 and width
            // at index 1.
            IQuickTask[] tasks = new IQuickTask[2];
           tasks[0] = new LinearSparklineHeightQuickTask();
            tasks[1] = new LinearSparklineWidthQuickTask();
            return tasks;
        }
    }
}
