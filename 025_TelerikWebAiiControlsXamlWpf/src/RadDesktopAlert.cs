/*
 * Wraps a desktop alert. It finds the header and content parts by name and reads ShowDuration as
 * an int from the live control.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadDesktopAlert : ContentControl
    {
        #region Properties

        private static AutomationProperty showDurationProperty =
              new AutomationProperty("ShowDuration", typeof(int));

        #endregion Properties

        #region Properties

        /// <summary>
        /// Both part lookups search by name on every access and return a plain FrameworkElement
        /// with no typed wrapper.
        /// </summary>
        public FrameworkElement Header
        {
            get
            {
                return Find.ByName("Header");
            }
        }

        public FrameworkElement Content
        {
            get
            {
                return Find.ByName("PART_Content");
            }
        }

        public int ShowDuration
        {
            get
            {
                return (int)GetProperty(showDurationProperty);
            }
        }

        #endregion Properties
    }
}
