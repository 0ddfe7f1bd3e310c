/*
 * Verifies a slider's orientation against an expected value. GetValueByProperty reads the live
 * Orientation from the bound slider when it is asked for "Orientation". GetQuickTasks offers
 * OrientationQuickTask, which seeds this verification with the slider's current orientation.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Slider
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "RadSliderOrientationVerification")]
    public class SliderOrientationVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public SliderOrientationVerification()
            : base("radslider", typeof(IRadSlider))
        { }

        /// <summary>
        /// propertyName must be "Orientation", the only name GetValueByProperty answers.
        /// </summary>
        public SliderOrientationVerification(FrameworkElement element, object value, string propertyName)
            : base("radslider", element, value, typeof(IRadSlider), propertyName, "orientation")
        { }
        #endregion

        #region Overrides

        protected override object GetValueByProperty(string name)
        {
            IRadSlider radSliderControl = ControlElement.CastAs<IRadSlider>();

            switch (name)
            {
                // Matches the property name that OrientationQuickTask passes in.
                case "Orientation":
                    return radSliderControl.Orientation;
                default:
                    // Any other property name throws rather than returning a value.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #endregion

        #region IQuickTasks

        /// <see cref="IQuickTasks.GetQuickTasks"/>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] { new OrientationQuickTask() };
        }

        #endregion
    }
}
