/*
 * Wraps one radial menu item. It reads the item's header text and hides the inherited IsVisible
 * and IsEnabled behind checks on computed visibility and on icon opacity.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// XAML server side control representing a RadRadialMenuItem
    /// </summary>
    public class RadRadialMenuItem : ContentControl, IRadRadialMenuItem
    {
        public string Header
        {
            get
            {
                // RadRadialMenu compares this text exactly against the header it is given.
                return Find.ByName("HeaderPresenter").Text;
            }
        }

        public FrameworkElement IconPresenter
        { 
            get 
            { 
                return Find.ByName("IconPresenter");
            }
        }

        /// <summary>
        /// Declared with new, so this check applies only through a reference typed as
        /// RadRadialMenuItem. A base-class reference uses the inherited property.
        /// </summary>
        public new bool IsVisible
        {
            get 
            {
                var visibility = this.ComputedVisibility;

                return visibility == Visibility.Visible;
            }
        }

        public new bool IsEnabled
        {
            get
            {
                // An icon opacity below 1, such as 0.4, reads as disabled even when the base
                // control reports itself enabled.
                if (IconPresenter.Opacity < 1 || base.IsEnabled == false)
                {
                    return false;
                }
                return true;
            }

            set
            {
                base.IsEnabled = value;
            }
        }
    }
}
