/*
 * Exposes the shapes and elements inside a map information layer as typed lists for tests. Each
 * list property runs a fresh Find query by element type on every read. For most types it wraps
 * each element found in a map wrapper that reads its colours, points or layout. Nothing is cached,
 * so two reads give two separate lists.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class InformationLayer : ContentControl
    {
        public InformationLayer()
        {
        }

        public IList<RadMapPolygon> Polygons
        {
            get { return this.Find.AllByType<Polygon>().Select(polygon => new RadMapPolygon(polygon)).ToList(); }
        }

        public IList<RadMapPolyline> Polylines
        {
            get { return this.Find.AllByType<Polyline>().Select(polyline => new RadMapPolyline(polyline)).ToList(); }
        }

        public IList<RadMapPath> Paths
        {
            get { return this.Find.AllByType<Path>().Select(path => new RadMapPath(path)).ToList(); }
        }

        public IList<RadMapItemsPresenter> ItemsPresenters
        {
            get { return this.Find.AllByType<ItemsPresenter>().Select(presenter => new RadMapItemsPresenter(presenter)).ToList(); }
        }

        public IList<RadMapTextBlock> TextBlocks
        {
            get { return this.Find.AllByType<TextBlock>().Select(text => new RadMapTextBlock(text)).ToList(); }
        }

        public IList<RadMapBorder> Borders
        {
            get { return this.Find.AllByType<Border>().Select(border => new RadMapBorder(border)).ToList(); }
        }

        public IList<RadMapPinPoint> PinPoints
        {
            // Pin points are returned as the query gives them, with no wrapping step.
            get { return this.Find.AllByType<RadMapPinPoint>(); }
        }

        public IList<MapContentPresenter> ContentPresenters
        {
            get { return this.Find.AllByType<ContentPresenter>().Select(contentpresenter => new MapContentPresenter(contentpresenter)).ToList(); }
        }

        public override string XamlTag
        {
            get
            {
                // Lower-case tag that identifies this element kind; the other map classes here
                // follow the same pattern.
                return "informationlayer";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
