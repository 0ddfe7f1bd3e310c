/*
 * Progress-bar wrapper that adds two read-only values to RangeBase, whether the bar is
 * indeterminate and its orientation, both read from the live control.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;

    public class RadProgressBar : RangeBase, IRadProgressBar
    {
        /// <summary>
        /// These static descriptors are shared by every instance. GetProperty reads the named
        /// property, and the getters cast the result to bool or Orientation.
        /// </summary>
        private static AutomationProperty isIndeterminateProperty = new AutomationProperty("IsIndeterminate", typeof(bool));

        private static AutomationProperty orientationProperty = new AutomationProperty("Orientation", typeof(ArtOfTest.WebAii.Silverlight.UI.Orientation));

        public bool IsIndeterminate
        {
            get
            {
                return (bool)GetProperty(isIndeterminateProperty);
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Orientation Orientation
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.UI.Orientation)GetProperty(orientationProperty);
            }
        }
    }
}
