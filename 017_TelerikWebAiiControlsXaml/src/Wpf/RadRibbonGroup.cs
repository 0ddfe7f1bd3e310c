using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Control wrapper for RadRibbonGroup.
    /// </summary>
    public class RadRibbonGroup : ItemsControl, IRadRibbonGroup
    {        
        /// <summary>
        /// Constructs a RadRibbonGroup wrapper by passing its reference.
        /// </summary>
        public RadRibbonGroup()
        { }

        private FrameworkElement Tray
        {
            get
            {
                // The tray holds the group's caption and its dialog launcher.
                return Find.ByName("Tray");
            }
        }

        /// <summary>
        /// Gets the Text of RadRibbonGroup's Tray
        /// </summary>
        public string TrayText
        {
            get
            {
                // Only the first TextBlock in the tray is used, so null is returned when there is
                // no tray or it has no text.
                return WpfHelper.GetFirstText(Tray);
            }
        }

        /// <summary>
        /// Gets DialogLauncher element of RadRibbonGroup.
        /// </summary>
        public FrameworkElement DialogLauncherElement
        {
            get
            {
                FrameworkElement tray = Tray;
                if (tray != null)
                {
                    // Searched only inside the tray, so null is returned when the tray is absent.
                    return tray.Find.ByName("DialogLauncher");
                }

                return null;
            }
        }

        /// <summary>
        /// Gets StripPanel element of RadRibbonGroup.
        /// </summary>
        public FrameworkElement StripPanel
        {
            get
            {
                // Found by type name string rather than by a generic type.
                return Find.ByType("StripPanel");
            }
        }
    }
}
