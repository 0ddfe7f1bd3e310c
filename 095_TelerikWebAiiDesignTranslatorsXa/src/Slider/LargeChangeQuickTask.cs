/*
 * Offers a quick task that checks a RadSlider's LargeChange value. Initialize reads LargeChange
 * through the slider's IRangeBase view and passes it, with the tag "radslider", to the base
 * Initialize, returning true whenever it completes. GetTask wraps ControlElement and Value in a
 * SliderValuesVerification for the LargeChange property.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Slider
{
    #region Usings

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    using ITargetElement = ArtOfTest.Common.ITargetElement;
    #endregion

    public class LargeChangeQuickTask : RadControlPropertyQuickTask
    {
        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new SliderValuesVerification(this.ControlElement, this.Value, "LargeChange", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            var value = ((IRangeBase)element.CastAs<IRadSlider>()).LargeChange;
            this.Initialize("radslider", element, value);
            return true;
        }
        #endregion
        #region Nested Types

        #region Propoerties

        /// <summary>
        /// This is the description handed to the verification that GetTask builds.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "large change"; }
        }

        #endregion
        #endregion
    }
}
