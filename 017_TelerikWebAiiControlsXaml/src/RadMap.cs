/*
 * Wraps a map control for tests, giving typed access to its layers and overlay controls. Each list
 * property runs a new search of the map's descendants for one type on every read. Each
 * single-control property returns the first match of its type. Results therefore reflect the
 * visual tree as it is at the moment of the call.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Windows;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMap : ContentControl
    {
        public RadMap()
        {
        }


        public IList<InformationLayer> InformationLayers
        {
            get { return Find.AllByType<InformationLayer>(); }
        }


        public IList<DynamicLayer> DynamicLayers
        {
            get { return Find.AllByType<DynamicLayer>(); }
        }


        public IList<VisualizationLayer> VisualizationLayers
        {
            get { return Find.AllByType<VisualizationLayer>(); }
        }


        /// <summary>
        /// Only the first RadMiniMap found is returned; a second minimap inside the same map is not
        /// reachable through this property.
        /// </summary>
        public RadMiniMap RadMiniMap
        {
            get { return Find.ByType<RadMiniMap>(); }
        }


        public MapMouseLocationIndicator MapMouseLocationIndicator
        {
            get { return Find.ByType<MapMouseLocationIndicator>(); }
        }


        public MapCommandBar MapCommandBar
        {
            get { return Find.ByType<MapCommandBar>(); }
        }


        public MapNavigation MapNavigation
        {
            get { return Find.ByType<MapNavigation>(); }
        }


        public MapZoomBar MapZoomBar
        {
            get { return Find.ByType<MapZoomBar>(); }
        }


        public override string XamlTag
        {
            get
            {
                return "radmap";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
