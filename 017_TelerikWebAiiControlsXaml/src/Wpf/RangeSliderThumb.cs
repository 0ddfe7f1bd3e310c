using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RangeSlider thumb for WPF.
    /// </summary>
    public class RangeSliderThumb : ArtOfTest.WebAii.Controls.Xaml.Wpf.Thumb
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RangeSliderThumb class.
        /// </summary>
        public RangeSliderThumb()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the RangeSlider start SliderThumb.
        /// </summary>
        public SliderThumb StartThumb
        {
            get
            {
                // StartThumb and EndThumb are found by template name inside this element and set
                // the lower and upper bounds of the range.
                return base.Find.ByName<SliderThumb>("StartThumb");
            }
        }

        /// <summary>
        /// Gets the RangeSlider end SliderThumb.
        /// </summary>
        public SliderThumb EndThumb
        {
            get
            {
                return base.Find.ByName<SliderThumb>("EndThumb");
            }
        }

        /// <summary>
        /// Gets the RangeSlider middle thumb which handles the drag and drop element of the RangeSlider.
        /// </summary>
        public Thumb MiddleThumb
        {
            get
            {
                // The middle thumb drags the whole range, moving both ends together.
                return base.Find.ByName<Thumb>("MiddleThumb");
            }
        }
        #endregion
    }
}
