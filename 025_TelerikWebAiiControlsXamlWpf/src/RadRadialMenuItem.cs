using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a RadRadialMenuItem Control automation model. Encapsulate all the functionality
    /// of the Xaml RadRadialMenu Control item.
    /// </summary>
    public class RadRadialMenuItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadRadialMenuItem
    {
        public string Header
        {
            // Header is the text of the "HeaderPresenter" element, the value
            // GetRadialMenuItemByHeader compares against.
            get { return Find.ByName("HeaderPresenter").Text; }
        }

        /// <summary>
        /// Gets the element that presents the icone of the item.
        /// </summary>
        public FrameworkElement IconPresenter
        {
            get { return Find.ByName("IconPresenter"); }
        }

        public bool IsVisible
        {
            get
            {
                // Uses computed visibility, so an item hidden through an ancestor also counts as
                // not visible.
                return this.ComputedVisibility == Visibility.Visible;
            }
        }

        public bool IsEnabled
        {
            get
            {
                // A faded icon counts as disabled even when the control itself reports enabled.
                if (this.IconPresenter.Opacity < 1 || !base.IsEnabled)
                {
                    return false;
                }

                return true;
            }
            set
            {
                // Setting writes only the control's enabled flag; the icon opacity still decides
                // the value read back.
                base.IsEnabled = value;
            }
        }

          #region Constructors
		/// <summary>
		/// Default ctor
		/// </summary>
		public RadRadialMenuItem()
		{
		}

        #endregion Constructors
    }
}
