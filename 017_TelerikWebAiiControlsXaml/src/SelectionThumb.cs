/*
 * Wraps the time bar's selection thumb and holds the sizes of its three named handles.
 * AssignReference looks up PART_CenterHandle, PART_LeftHandle and PART_RightHandle and copies
 * their ActualWidth and ActualHeight into fields. The six read-only properties return those stored
 * values, so they describe the layout at the last AssignReference call, not the live layout, and
 * they stay 0 until that call has run. TimeBarStackPanel.SelectionThumb returns this wrapper.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;

    public class SelectionThumb : ContentControl
    {
        /// <summary>
        /// The stored sizes are written only in AssignReference; nothing else in the class changes
        /// them.
        /// </summary>
        private double centerHandleWidth;
        private double centerHandleHeight;
        private double leftHandleWidth;
        private double leftHandleHeight;
        private double rightHandleWidth;
        private double rightHandleHeight;

        #region Properties
        public double CenterHandleWidth
        {
            get
            {
                return this.centerHandleWidth;
            }
        }
        public double CenterHandleHeight
        {
            get { return this.centerHandleHeight; }
        }

        public double LeftHandleWidth
        {
            get { return this.leftHandleWidth; }
        }

        public double LeftHandleHeight
        {
            get
            {
                return this.leftHandleHeight;
            }
        }

        public double RightHandleWidth
        {
            get
            {
                return this.rightHandleWidth;
            }
        }

        public double RightHandleHeight
        {
            get
            {
                return this.rightHandleHeight;
            }
        }
        #endregion

        public override string XamlTag
        {
            get { return "selectionthumb"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // These lookups run after the base call so that they search under the reference just
            // assigned.
            Thumb centerHandle = this.Find.ByName<Thumb>("PART_CenterHandle");
            Thumb leftHandle = this.Find.ByName<Thumb>("PART_LeftHandle");
            Thumb rightHandle = this.Find.ByName<Thumb>("PART_RightHandle");

            this.centerHandleHeight = centerHandle.ActualHeight;
            this.centerHandleWidth = centerHandle.ActualWidth;

            this.leftHandleHeight = leftHandle.ActualHeight;
            this.leftHandleWidth = leftHandle.ActualWidth;

            this.rightHandleHeight = rightHandle.ActualHeight;
            this.rightHandleWidth = rightHandle.ActualWidth;
        }
    }
}
