/*
 * Verifies whether a slider's selection range is enabled, as an is/is-not check against a boolean.
 * GetValueByProperty reads the live flag from the bound slider. GetQuickTasks offers
 * SelectionRangeEnabledQuickTask, which builds this verification from the slider's current state.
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
    [System.Runtime.Serialization.DataContract(Name = "RadSliderRangeEnabledVerification")]
    public class SelectionRangeEnabledVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Binds only the tag and the control type; no element, expected value or property name is
        /// supplied.
        /// </summary>
        public SelectionRangeEnabledVerification()
            : base("radslider", typeof(IRadSlider))
        { }

        public SelectionRangeEnabledVerification(FrameworkElement element, object value, string propertyName)
            : base("radslider", element, value, typeof(IRadSlider), propertyName, "selection range", "enabled")
        { }
        #endregion

        #region Overrides

        protected override object GetValueByProperty(string name)
        {
            IRadSlider radSliderControl = ControlElement.CastAs<IRadSlider>();

            switch (name)
            {
                // The only name handled; it matches the name SelectionRangeEnabledQuickTask passes
                // in.
                case "IsSelectionRangeEnabled":
                    return radSliderControl.IsSelectionRangeEnabled;
                default:
                    // Any other property name throws rather than returning a value.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #endregion

        #region IQuickTasks

        /// <see cref="IQuickTasks.GetQuickTasks"/>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SelectionRangeEnabledQuickTask() };
        }

        #endregion
    }
}
