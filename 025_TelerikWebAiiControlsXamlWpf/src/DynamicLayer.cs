using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ContentControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl;
using Polygon = ArtOfTest.WebAii.Controls.Xaml.Wpf.Polygon;
using Polyline = ArtOfTest.WebAii.Controls.Xaml.Wpf.Polyline;
using Path = ArtOfTest.WebAii.Controls.Xaml.Wpf.Path;
using ItemsPresenter = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    /// <summary>
    /// Wraps the map's dynamic layer so a test can list the shapes drawn in it; each list property
    /// searches the layer's element tree anew on every read.
    /// </summary>
    public class DynamicLayer : ContentControl {
        #region Constructors

        public DynamicLayer() {}

        #endregion

        #region Custom properties

        /// <summary>
        /// Gets RadMapPolygon list collection in the DynamicLayer
        /// </summary>
        public IList<RadMapPolygon> Polygons {
            get {
                // A new list of new wrappers is built per read, so two reads never share instances
                // and a shape added between reads appears in the second.
                return Find.AllByType<Polygon>().Select(polygon => new RadMapPolygon(polygon)).ToList();
            }
        }

        /// <summary>
        /// Gets RadMapPolyline list collection in the DynamicLayer
        /// </summary>
        public IList<RadMapPolyline> Polylines {
            get { return Find.AllByType<Polyline>().Select(polyline => new RadMapPolyline(polyline)).ToList(); }
        }

        /// <summary>
        /// Gets RadMapPath list collection in the DynamicLayer
        /// </summary>
        public IList<RadMapPath> Paths {
            get { return Find.AllByType<Path>().Select(path => new RadMapPath(path)).ToList(); }
        }

        /// <summary>
        /// Gets RadMapItemsPresenter list collection in the DynamicLayer
        /// </summary>
        public IList<RadMapItemsPresenter> ItemsPresenters {
            // Wrappers hold the found element only, so their properties read live values from the
            // application at the time each is called.
            get { return Find.AllByType<ItemsPresenter>().Select(presenter => new RadMapItemsPresenter(presenter)).ToList(); }
        }

        /// <summary>
        /// Gets RadMapTextBlock list collection in the DynamicLayer
        /// </summary>
        public IList<RadMapTextBlock> TextBlocks {
            get { return Find.AllByType<TextBlock>().Select(text => new RadMapTextBlock(text)).ToList(); }
        }

        /// <summary>
        /// Gets RadMapBorder list collection in the DynamicLayer
        /// </summary>
        public IList<RadMapBorder> Borders {
            get { return Find.AllByType<Border>().Select(border => new RadMapBorder(border)).ToList(); }
        }

        /// <summary>
        /// Gets ContentControl list collection in the DynamicLayer
        /// </summary>
        public IList<ContentControl> ContentControls {
            // Returned as found, without a wrapper, unlike the shape lists above.
            get { return Find.AllByType<ContentControl>(); }
        }

        /// <summary>
        /// Gets MapPushpin list collection in the DynamicLayer
        /// </summary>
        public IList<RadMapPinPoint> PinPoints {
            // The search type is the wrapper itself, so this relies on the automation framework
            // building RadMapPinPoint directly from the tag it declares.
            get { return Find.AllByType<RadMapPinPoint>(); }
        }

        #endregion

        /// <summary>
        /// The framework matches this lowercase tag against the element type when locating the
        /// layer.
        /// </summary>
        public override string XamlTag {
            get { return "dynamiclayer"; }
        }

        /// <summary>
        /// Only forwards to the base; kept as an override point for extra setup on reference
        /// assignment.
        /// </summary>
        public override void AssignReference(AutomationReference reference) {
            base.AssignReference(reference);
        }
    }
}
