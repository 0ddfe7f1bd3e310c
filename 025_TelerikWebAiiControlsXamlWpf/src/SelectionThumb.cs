using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight SelectionThumb control.
    /// </summary>
    public class SelectionThumb : ContentControl
    {
        #region Fields

        private double centerHandleWidth;
        private double centerHandleHeight;
        private double leftHandleWidth;
        private double leftHandleHeight;
        private double rightHandleWidth;
        private double rightHandleHeight;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SelectionThumb class.
        /// </summary>
        public SelectionThumb()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the width of the CenterHandle of the current SelectionThumb.
        /// </summary>
        public double CenterHandleWidth
        {
            get
            {
                return this.centerHandleWidth;
            }
        }

        /// <summary>
        /// Gets the height of the CenterHandle of the current SelectionThumb.
        /// </summary>
        public double CenterHandleHeight
        {
            get
            {
                return this.centerHandleHeight;
            }
        }

        /// <summary>
        /// Gets the width of the LeftHandle of the current SelectionThumb.
        /// </summary>
        public double LeftHandleWidth
        {
            get
            {
                return this.leftHandleWidth;
            }
        }

        /// <summary>
        /// Gets the height of the LeftHandle of the current SelectionThumb.
        /// </summary>
        public double LeftHandleHeight
        {
            get
            {
                return this.leftHandleHeight;
            }
        }

        /// <summary>
        /// Gets the width of the RightHandle of the current SelectionThumb.
        /// </summary>
        public double RightHandleWidth
        {
            get
            {
                return this.rightHandleWidth;
            }
        }

        /// <summary>
        /// Gets the height of the RightHandle of the current SelectionThumb.
        /// </summary>
        public double RightHandleHeight
        {
            get
            {
                return this.rightHandleHeight;
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "selectionthumb";
            }
        }
        #endregion    

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current SelectionThumb.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // The three handles are looked up by their template part names and their sizes stored
            // once; a missing part breaks this step.
            Thumb centerHandle = this.Find.ByName<Thumb>("PART_CenterHandle");
            Thumb leftHandle = this.Find.ByName<Thumb>("PART_LeftHandle");
            Thumb rightHandle = this.Find.ByName<Thumb>("PART_RightHandle");
            // Sizes are snapshots from assignment time and do not follow later resizing.
            this.centerHandleHeight = centerHandle.ActualHeight;
            this.centerHandleWidth = centerHandle.ActualWidth;
            this.leftHandleHeight = leftHandle.ActualHeight;
            this.leftHandleWidth = leftHandle.ActualWidth;
            this.rightHandleHeight = rightHandle.ActualHeight;
            this.rightHandleWidth = rightHandle.ActualWidth;
        }
    }
}
