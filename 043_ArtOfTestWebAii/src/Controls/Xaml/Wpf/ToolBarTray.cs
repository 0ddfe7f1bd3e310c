/*
 * Lets test code read and change a WPF ToolBarTray's background, orientation and lock state. Each
 * property is paired with a static AutomationProperty key and routed through the inherited
 * GetProperty and SetProperty.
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
    /// This class wraps WPF ToolBarTray
    /// </summary>
    public class ToolBarTray : WpfTestElement
    {

        /// <summary>
        /// AutomationProperty for Background
        /// </summary>
        public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));
        /// <summary>
        /// Background
        /// </summary>
        public Brush Background
        {
            get
            {
                // Brush is a reference type, so a null from GetProperty passes through the cast.
                return (Brush)GetProperty(BackgroundProperty);
            }

            set
            {
                SetProperty(BackgroundProperty, value);
            }
        }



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
                // Unboxes to the Orientation enum and throws on a null result.
                return (Orientation)GetProperty(OrientationProperty);
            }

            set
            {
                SetProperty(OrientationProperty, value);
            }
        }


        /// <summary>
        /// AutomationProperty for IsLocked
        /// </summary>
        public static AutomationProperty IsLockedProperty = new AutomationProperty("IsLocked", typeof(Boolean));
        /// <summary>
        /// IsLocked
        /// </summary>
        public bool IsLocked
        {
            get
            {
                // Unboxed to bool under IsLockedProperty; a null or non-bool result makes the cast
                // throw.
                return (bool)GetProperty(IsLockedProperty);
            }

            set
            {
                SetProperty(IsLockedProperty, value);
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // Gives the assembly-qualified name of the wrapped WPF ToolBarTray type.
            return @"System.Windows.Controls.ToolBarTray, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }






    }
}
