/*
 * Wraps a radial menu navigation button for automation and exposes two of its parts, found by
 * element name: the path and the arrow glyph. RadRadialMenu uses the arrow's position to work out
 * which menu item a button belongs to.
 */
using System;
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
    /// Represents the navigation button of a RadRadialMenu item automation model.
    /// </summary>
    public class NavigationItemButton : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, INavigationItemButton
    {
        private FrameworkElement arrow;

        #region Constructors
		/// <summary>
		/// Default ctor
		/// </summary>
        public NavigationItemButton()
		{
		}

        #endregion Constructors

        public FrameworkElement Path
        {
            get{ return this.Find.ByName("PART_PathElement");}
        }
        
        public FrameworkElement Arrow
        {
            get 
            {
                // The field is reset on every read. If the lookup throws, the exception is
                // swallowed and null is returned, so the field only ever holds the result of the
                // last lookup.
                arrow = null;
                try
                {
                    arrow = this.Find.ByName("PART_ArrowGlyph");
                }
                catch(Exception){}

                return arrow;
            }
        }
    }
}
