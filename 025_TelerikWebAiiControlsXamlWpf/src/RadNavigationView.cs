/*
 * Models a navigation view for automation. It exposes the pane toggle button, the pane root, and
 * the scroll viewer and flyout overlay inside that pane, each found by the names held in
 * RadNavigationViewElementNames. Selection members come from the Selector base class.
 */
using System.Linq;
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
    /// Represents the Xaml RadNavigationView Control automation model. Encapsulate all the functionality
    /// of the Xaml RadNavigationView Control.
    /// </summary>
    public class RadNavigationView : ArtOfTest.WebAii.Controls.Xaml.Wpf.Selector , IRadNavigationView
    {
        public RadToggleButton PaneToggleButton
        {
            get
            {
                // FirstOrDefault yields null when no element with the toggle button name is found.
                return this.Find.AllByName<RadToggleButton>(RadNavigationViewElementNames.PaneToggleButtonName).FirstOrDefault();
            }
        }

        public FrameworkElement PaneRoot
        {
            get
            {
                return this.Find.ByName<FrameworkElement>(RadNavigationViewElementNames.PaneRootName);
            }
        }

        public FrameworkElement ScrollViewer
        {
            get
            {
                // This lookup and the one for FlyoutOverlay search only inside PaneRoot, so both
                // depend on the pane root being found first.
                return this.PaneRoot.Find.ByName<FrameworkElement>(RadNavigationViewElementNames.ScrollViewerName);
            }
        }

        public FrameworkElement FlyoutOverlay
        {
            get
            {
                return this.PaneRoot.Find.ByName<FrameworkElement>(RadNavigationViewElementNames.FlyoutOverlayName);
            }
        }

        #region Constructors
		/// <summary>
		/// Default ctor
		/// </summary>
		public RadNavigationView()
		{
		}

        #endregion Constructors
    }
}
