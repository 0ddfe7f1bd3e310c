/*
 * Wraps a ribbon group for automation. The element named Tray holds the tray text and the dialog
 * launcher, so TrayText and both launcher properties start from it and give an empty string or
 * null when it is missing. The strip panel is found by type name instead. Every property searches
 * again on each read.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.RibbonBar
{
    /// <summary>
    /// Represents a control of type RadRibbonGroup.
    /// </summary>
    public class RadRibbonGroup : ItemsControl, IRadRibbonGroup
    {
        public string TrayText
        {
            get
            {
                var tray = Tray;
                if (tray == null)
                {
                    // Returns an empty string, not null, so callers can compare the text without a
                    // null check.
                    return string.Empty;
                }
                return tray.Text;
            }
        }

        [Obsolete("The property is deprecated. Please use DialogLauncherElement instead.")]
        public RadRibbonButton DialogLauncher
        {
            get
            {
                var tray = Tray;
                if (tray != null)
                {
                    return tray.Find.ByName<RadRibbonButton>("DialogLauncher");
                }
                return null;
            }
        }

        public FrameworkElement DialogLauncherElement
        {
            get
            {
                var tray = Tray;
                if (tray != null)
                {
                    // Same name as DialogLauncher, looked up and returned as a plain element so callers
                    // do not depend on the button type.
                    return tray.Find.ByName("DialogLauncher");
                }
                return null;
            }
        }

        public FrameworkElement StripPanel
        {
            get
            {
                // Matched by the type name given as a string, not by element name.
                return Find.ByType("StripPanel");
            }
        }

        private FrameworkElement Tray
        {
            get
            {
                return Find.ByName("Tray");
            }
        }

    }
}
