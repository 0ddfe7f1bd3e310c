/*
 * Lets test code read and change a WPF TabControl's tab strip placement and the string formats
 * used for content. Each property has a static AutomationProperty key. Its getter casts what the
 * inherited GetProperty returns, and its setter passes the new value to SetProperty under the same
 * key.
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
    /// This class wraps WPF TabControl
    /// </summary>
    public class TabControl : Selector, ITabControl
    {

        /// <summary>
        /// AutomationProperty for TabStripPlacement
        /// </summary>
        public static AutomationProperty TabStripPlacementProperty = new AutomationProperty("TabStripPlacement", typeof(Dock));
        /// <summary>
        /// TabStripPlacement
        /// </summary>
        public Dock TabStripPlacement
        {
            get
            {
                // Unboxes to the Dock enum, so a null result from GetProperty makes this cast
                // throw.
                return (Dock)GetProperty(TabStripPlacementProperty);
            }

            set
            {
                SetProperty(TabStripPlacementProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for SelectedContentStringFormat
        /// </summary>
        public static AutomationProperty SelectedContentStringFormatProperty = new AutomationProperty("SelectedContentStringFormat", typeof(String));
        /// <summary>
        /// SelectedContentStringFormat
        /// </summary>
        public string SelectedContentStringFormat
        {
            get
            {
                // A reference cast to string: a null from GetProperty comes back as null instead
                // of throwing, unlike the Dock property above.
                return (string)GetProperty(SelectedContentStringFormatProperty);
            }

            set
            {
                SetProperty(SelectedContentStringFormatProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ContentStringFormat
        /// </summary>
        public static AutomationProperty ContentStringFormatProperty = new AutomationProperty("ContentStringFormat", typeof(String));
        /// <summary>
        /// ContentStringFormat
        /// </summary>
        public string ContentStringFormat
        {
            get
            {
                // Uses its own key, separate from SelectedContentStringFormatProperty, so setting
                // one format leaves the other untouched here.
                return (string)GetProperty(ContentStringFormatProperty);
            }

            set
            {
                SetProperty(ContentStringFormatProperty, value);
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // Gives the assembly-qualified name of the WPF TabControl type, with a fixed version.
            return @"System.Windows.Controls.TabControl, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }






    }
}
