/*
 * Wraps a map visualization layer for tests and exposes the shapes, text, borders and content it
 * holds. The shape, text, border and presenter lists search the layer's descendants for the raw
 * element type and wrap each match in a new RadMap wrapper object. ContentControls,
 * ContentPresenters and PinPoints return their matches as found. Every property builds a new list
 * per read.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public class VisualizationLayer : ContentControl
    {
        public VisualizationLayer()
            : base()
        {
        }


        /// <summary>
        /// Wrappers are created on each read, so two reads give separate wrapper objects for the
        /// same polygon.
        /// </summary>
        public IList<RadMapPolygon> Polygons
        {
            get { return Find.AllByType<Polygon>().Select(polygon => new RadMapPolygon(polygon)).ToList(); }
        }


        public IList<RadMapPolyline> Polylines
        {
            get { return Find.AllByType<Polyline>().Select(polyline => new RadMapPolyline(polyline)).ToList(); }
        }


        public IList<RadMapPath> Paths
        {
            get { return Find.AllByType<Path>().Select(path => new RadMapPath(path)).ToList(); }
        }


        public IList<RadMapItemsPresenter> ItemsPresenters
        {
            get { return Find.AllByType<ItemsPresenter>().Select(presenter => new RadMapItemsPresenter(presenter)).ToList(); }
        }


        public IList<RadMapTextBlock> TextBlocks
        {
            get { return Find.AllByType<TextBlock>().Select(text => new RadMapTextBlock(text)).ToList(); }
        }


        public IList<RadMapBorder> Borders
        {
            get { return Find.AllByType<Border>().Select(border => new RadMapBorder(border)).ToList(); }
        }


        public IList<ContentControl> ContentControls
        {
            get { return Find.AllByType<ContentControl>(); }
        }


        public IList<ContentPresenter> ContentPresenters
        {
            get { return Find.AllByType<ContentPresenter>(); }
        }


        public IList<RadMapPinPoint> PinPoints
        {
            get { return Find.AllByType<RadMapPinPoint>(); }
        }



        public override string XamlTag
        {
            get
            {
                return "visualizationlayer";
            }
        }

        /// <summary>
        /// Adds nothing to the base call, so reference assignment behaves as in ContentControl.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
