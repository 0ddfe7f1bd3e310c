/*
 * WPF ribbon group wrapper. The element named Tray supplies the tray text and the dialog launcher,
 * so they give an empty string or null when it is missing. The strip panel is found by type name.
 * Nothing is cached, and each read searches again.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf.RibbonBar
{
    /// <summary>
    /// Represents a control of type RadRibbonGroup.
    /// </summary>
    public class RadRibbonGroup : ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl, IRadRibbonGroup
    {
        public string TrayText
        {
            get
            {
                var tray = Tray;
                if (tray == null)
                {
                    return string.Empty;
                }
                return tray.Text;
            }
        }

        public FrameworkElement DialogLauncherElement
        {
            get
            {
                var tray = Tray;
                if (tray != null)
                {
                    // Returned as a plain element, so callers need not know the launcher's control
                    // type.
                    return tray.Find.ByName("DialogLauncher");
                }
                return null;
            }
        }

        public FrameworkElement StripPanel
        {
            get
            {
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
