/*
 * Wraps the root layout control. IsInEditMode can be read and written, while Orientation and
 * SelectedItem can only be read. The inner panel and items come from LayoutControlGroupBase.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Wpf;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadLayoutControl : LayoutControlGroupBase
    {
        #region Properties

        private static AutomationProperty isInEditModeProperty =
           new AutomationProperty("IsInEditMode", typeof(bool));
        private static AutomationProperty orientationProperty =
           new AutomationProperty("Orientation", typeof(Orientation));
        /// <summary>
        /// Declared as object, so the SelectedItem getter returns the raw value without a cast.
        /// </summary>
        private static AutomationProperty selectedItemProperty =
          new AutomationProperty("SelectedItem", typeof(object));

        public bool IsInEditMode
        {
            get
            {
                return (bool)this.GetProperty(isInEditModeProperty);
            }
            set
            {
                SetProperty(isInEditModeProperty, value);
            }
        }

        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetProperty(orientationProperty);
            }
        }

        /// <summary>
        /// The caller must cast or inspect the result, since its runtime type is whatever
        /// GetProperty yields for the selected item.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return this.GetProperty(selectedItemProperty);
            }
        }

        #endregion Properties
    }
}
