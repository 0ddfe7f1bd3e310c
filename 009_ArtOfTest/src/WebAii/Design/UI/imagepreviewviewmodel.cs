/*
 * Holds the zoom and image state for an image preview. The scale stays between 0.25 and 10 (25% to
 * 1000%). It changes either through the two zoom commands, in steps of 0.25, or when a percentage
 * is typed into the label. Every change goes through the ImageScale setter, which ignores
 * unchanged and out-of-range values and raises notifications for both the scale and its label. The
 * commands' can-execute checks use the same limits, so each zoom command is disabled once its
 * limit is reached.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    using System;
    using System.Windows.Media.Imaging;
    using System.Windows.Controls;

    using ArtOfTest.WebAii.Core;
    using Telerik.TestingFramework;
    using System.Windows.Input;
    using Telerik.TestStudio.BaseUI.UI;

    /// <summary>
    /// ViewModel for image preview window.
    /// </summary>
    public class ImagePreviewViewModel : ViewModelBase<ImagePreviewViewModel>
    {        
        private const float MAX_ZOOM_PERCENTAGE = 10f; // max 1000%
        private const float MIN_ZOOM_PERCENTAGE = 0.25f; // min 25%
        private const float ZOOM_STEP = 0.25f; // increase/decrease step 25%

        private float imageScale;
        private BitmapImage imageBitmap;
        private CommandHandler zoomIn;
        private CommandHandler zoomOut;

        public ImagePreviewViewModel()
        {
            // The preview starts at actual size, which is 100%.
            this.imageScale = 1;

            //Zoom handlers.
            this.zoomIn = new CommandHandler(p => ZoomIn(),
               p => this.ImageScale < MAX_ZOOM_PERCENTAGE);

            // The second lambda is the can-execute check, so the zoom out command turns off once
            // the scale reaches 0.25.
            this.zoomOut = new CommandHandler(p => ZoomOut(),
               p => this.ImageScale > MIN_ZOOM_PERCENTAGE);
        }

        #region Properties

        public ICommand ZoomInCommand
        {
            get
            {
                return this.zoomIn;
            }
        }

        public ICommand ZoomOutCommand
        {
            get
            {
                return this.zoomOut;
            }
        }

        /// <summary>
        /// Indicates the scale of the image.
        /// </summary>
        public float ImageScale
        {
            get
            {
                return this.imageScale;
            }

            set
            {
                // Out-of-range values are dropped, not clamped; for example, setting 12 leaves the
                // current scale unchanged.
                if ((this.imageScale != value) && (value >= MIN_ZOOM_PERCENTAGE) && (value <= MAX_ZOOM_PERCENTAGE))
                {
                    this.imageScale = value;

                    OnPropertyChanged("ImageScale");
                    // if image scale changes, we update the label.
                    OnPropertyChanged("ImageScaleLabel");
                }
            }
        }

        /// <summary>
        /// This property provides a formatted string that represents the image scale,
        /// such that 1.0 actual size is 100%, 2.0 is 200%, etc.
        /// </summary>
        public string ImageScaleLabel
        {
            get
            {
                // For example, a scale of 1.25 gives "125%".
                return (ImageScale * 100) + "%";
            }

            set
            {
                // float.MinValue marks text that cannot be parsed, and such text leaves the scale
                // as it is; text that parses but is out of range is then dropped by the ImageScale
                // setter.
                var newScale = ParseScaleLabel(value);
                if (newScale != float.MinValue)
                {
                    ImageScale = newScale;
                }
            }
        }

        /// <summary>
        /// Convert string of form '##%' into a float scale.
        /// Return float.MinValue if fails.
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        private float ParseScaleLabel(string label)
        {
            float newScale;
            // Every "%" is removed, so "150%" and "150" both parse, using the current culture's
            // number format.
            if (float.TryParse(label.Replace("%", ""), out newScale))
            {
                // For example, "150" becomes 1.5.
                return newScale / 100;
            }

            return float.MinValue;
        }
        #endregion // Properties

        public void ZoomIn()
        {
            if (ImageScale < MAX_ZOOM_PERCENTAGE)
            {
                float oldScale = ImageScale;
                // Capping matters for typed scales that are off the 0.25 grid; for example, 9.87
                // plus 0.25 gives 10.12, which is capped to 10.
                float newScale = oldScale + ZOOM_STEP;
                ImageScale = newScale < MAX_ZOOM_PERCENTAGE ? newScale : MAX_ZOOM_PERCENTAGE;
            }
        }

        public void ZoomOut()
        {
            if (ImageScale > MIN_ZOOM_PERCENTAGE)
            {
                float oldScale = ImageScale;
                float newScale = oldScale - ZOOM_STEP;
                // For example, a typed 30% is 0.3, and subtracting 0.25 gives 0.05, which is
                // raised to the 0.25 floor.
                ImageScale = newScale > MIN_ZOOM_PERCENTAGE ? newScale : MIN_ZOOM_PERCENTAGE;
            }
        }

        public BitmapImage ImageBitmap
        {
            get
            {
                return imageBitmap;
            }
            set
            {
                imageBitmap = value;
                // The notification is raised on every set, even when the same bitmap is assigned
                // again.
                OnPropertyChanged("ImageBitmap");
            }
        }
    }
}
