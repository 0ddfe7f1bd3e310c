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
    /// RadNavigationView - Element Names
    /// </summary>
    public class RadNavigationViewElementNames
    {
        /// <summary>
        /// The value of the "PaneToggleButton" property
        /// </summary>
        public const string PaneToggleButtonName = "PaneToggleButton";

        /// <summary>
        /// The value of the "PART_PaneRoot" property
        /// </summary>
        public const string PaneRootName = "PART_PaneRoot";

        /// <summary>
        /// The value of the "PART_ScrollViewer" property
        /// </summary>
        public const string ScrollViewerName = "PART_ScrollViewer";

        /// <summary>
        /// The value of the "PART_FlyoutOverlay" property
        /// </summary>
        public const string FlyoutOverlayName = "PART_FlyoutOverlay";
    }
}
