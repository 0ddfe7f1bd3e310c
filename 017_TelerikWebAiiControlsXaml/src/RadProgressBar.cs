namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Class to access the Telerik RadProgressBar control.
    /// </summary>
    public class RadProgressBar : RangeBase, IRadProgressBar
    {
        private static AutomationProperty isIndeterminateProperty = new AutomationProperty("IsIndeterminate", typeof(bool));

        private static AutomationProperty orientationProperty = new AutomationProperty("Orientation", typeof(Orientation));

        public bool IsIndeterminate
        {
            get { return (bool)GetProperty(isIndeterminateProperty); }
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetProperty(orientationProperty); }
        }
    }
}
