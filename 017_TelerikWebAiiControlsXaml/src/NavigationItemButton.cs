/*
 * Exposes two named template parts of a radial menu navigation button. RadRadialMenu reads Arrow
 * to decide, by position, which menu item the button belongs to.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using System;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// XAML server side control representing a ArtOfTest.WebAii.Silverlight.UI.NavigationItemButton
    /// </summary>
    public class NavigationItemButton : ArtOfTest.WebAii.Silverlight.UI.Control, INavigationItemButton
    {
        #region Members

        FrameworkElement arrow;

        #endregion

        #region Properties

        public FrameworkElement Path
        {
            get
            {
                return Find.ByName("PART_PathElement");
            }
        }

        public FrameworkElement Arrow
        {
            get
            {
                // Reset on each read so that a failed search returns null rather than an element
                // left from an earlier read. Any exception from the search is swallowed.
                arrow = null;

                try
                {
                    arrow = Find.ByName("PART_ArrowGlyph");
                }
                catch (Exception)
                { }

                return arrow;
            }
        }

        #endregion
    }
}
