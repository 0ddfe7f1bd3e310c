/*
 * Lets test code read and change a single WPF tab's selection flag and tab strip placement. Each
 * is routed through a static AutomationProperty key to the inherited GetProperty and SetProperty.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// This class wraps WPF TabItem
    /// </summary>
    public class TabItem : HeaderedContentControl, ITabItem
    {

        /// <summary>
        /// AutomationProperty for IsSelected
        /// </summary>
        public static AutomationProperty IsSelectedProperty = new AutomationProperty("IsSelected", typeof(Boolean));
        /// <summary>
        /// IsSelected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // Unboxed to bool; a null result from GetProperty makes the cast throw.
                return (bool)GetProperty(IsSelectedProperty);
            }

            set
            {
                SetProperty(IsSelectedProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for TabStripPlacement
        /// </summary>
        public static AutomationProperty TabStripPlacementProperty = new AutomationProperty("TabStripPlacement", typeof(Dock));
        /// <summary>
        /// TabStripPlacement
        /// </summary>
        public Dock TabStripPlacement
        {
            // TabItem declares its own TabStripPlacementProperty key, separate from the one on the
            // TabControl wrapper, though both carry the name "TabStripPlacement".
            get
            {
                return (Dock)GetProperty(TabStripPlacementProperty);
            }

            set
            {
                SetProperty(TabStripPlacementProperty, value);
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // Gives the assembly-qualified name of the wrapped WPF TabItem type.
            return @"System.Windows.Controls.TabItem, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }






    }
}
