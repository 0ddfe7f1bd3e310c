/*
 * Lets test code read and change a WPF ToolBar's orientation, band position and overflow state.
 * Each property has a static AutomationProperty key with a name and an expected type. The getter
 * casts what the inherited GetProperty returns to that type. The setter passes the new value to
 * SetProperty under the same key. GetRealType names the wrapped WPF type.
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
    /// This class wraps WPF ToolBar
    /// </summary>
    public class ToolBar : HeaderedItemsControl
    {

        /// <summary>
        /// AutomationProperty for Orientation
        /// </summary>
        public static AutomationProperty OrientationProperty = new AutomationProperty("Orientation", typeof(Orientation));
        /// <summary>
        /// Orientation
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                // Unboxes to the Orientation enum; a null result makes the cast throw.
                return (Orientation)GetProperty(OrientationProperty);
            }

            set
            {
                SetProperty(OrientationProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for Band
        /// </summary>
        public static AutomationProperty BandProperty = new AutomationProperty("Band", typeof(int));
        /// <summary>
        /// Band
        /// </summary>
        public int Band
        {
            get
            {
                // Band is an int; a boxed long or double from GetProperty would not unbox to int
                // and the cast would throw.
                return (int)GetProperty(BandProperty);
            }

            set
            {
                SetProperty(BandProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for BandIndex
        /// </summary>
        public static AutomationProperty BandIndexProperty = new AutomationProperty("BandIndex", typeof(int));
        /// <summary>
        /// BandIndex
        /// </summary>
        public int BandIndex
        {
            // BandIndex has its own key, so writing Band does not change BandIndex in this wrapper
            // and each must be set on its own.
            get
            {
                return (int)GetProperty(BandIndexProperty);
            }

            set
            {
                SetProperty(BandIndexProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for IsOverflowOpen
        /// </summary>
        public static AutomationProperty IsOverflowOpenProperty = new AutomationProperty("IsOverflowOpen", typeof(Boolean));
        /// <summary>
        /// IsOverflowOpen
        /// </summary>
        public bool IsOverflowOpen
        {
            get
            {
                // Same bool unboxing as the other flags, through IsOverflowOpenProperty.
                return (bool)GetProperty(IsOverflowOpenProperty);
            }

            set
            {
                SetProperty(IsOverflowOpenProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for HasOverflowItems
        /// </summary>
        public static AutomationProperty HasOverflowItemsProperty = new AutomationProperty("HasOverflowItems", typeof(Boolean));
        /// <summary>
        /// HasOverflowItems
        /// </summary>
        public bool HasOverflowItems
        {
            get
            {
                // Has a setter like the other properties; the value is passed to SetProperty
                // without checks here.
                return (bool)GetProperty(HasOverflowItemsProperty);
            }

            set
            {
                SetProperty(HasOverflowItemsProperty, value);
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // Gives the assembly-qualified name of the wrapped WPF ToolBar type, with a fixed
            // version.
            return @"System.Windows.Controls.ToolBar, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }






    }
}
