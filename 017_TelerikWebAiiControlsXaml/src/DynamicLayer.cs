/*
 * Wraps a map's dynamic layer so tests can reach the shapes and elements drawn on it. Each list
 * property runs a new search of the layer's descendants by element type and wraps every match in
 * the matching map wrapper. Nothing is cached, so every read shows the tree as it is at that
 * moment, and every read costs a full search.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml
{
    public class DynamicLayer : ContentControl
    {
        public DynamicLayer()
        { }

		public IList<RadMapPolygon> Polygons
		{
			// Builds a new list on each read, so wrappers from an earlier read do not pick up
			// polygons added later.
			get
			{
				return base.Find.AllByType<Polygon>()
							.Select(polygon => new RadMapPolygon(polygon))
							.ToList();
			}
		}

		public IList<RadMapPolyline> Polylines
		{
			get
			{
				return base.Find.AllByType<Polyline>()
							.Select(polyline => new RadMapPolyline(polyline))
							.ToList();
			}
		}

		public IList<RadMapPath> Paths
		{
			get
			{
				return base.Find.AllByType<Path>()
							.Select(path => new RadMapPath(path))
							.ToList();
			}
		}

		public IList<RadMapItemsPresenter> ItemsPresenters
		{
			get
			{
				return base.Find.AllByType<ItemsPresenter>()
							.Select(presenter => new RadMapItemsPresenter(presenter))
							.ToList();
			}
		}

		public IList<RadMapTextBlock> TextBlocks
		{
			get
			{
				return base.Find.AllByType<TextBlock>()
							.Select(text => new RadMapTextBlock(text))
							.ToList();
			}
		}

		public IList<RadMapBorder> Borders
		{
			get
			{
				return base.Find.AllByType<Border>()
							.Select(border => new RadMapBorder(border))
							.ToList();
			}
		}

		/// <summary>
		/// Returns the framework's own results without wrapping them in a map type.
		/// </summary>
		public IList<ContentControl> ContentControls
		{
			get
			{
				return base.Find.AllByType<ContentControl>();
			}
		}

		// Acces the pinpoint controls on the map
		public IList<RadMapPinPoint> PinPoints
		{
			// Returns the framework's typed search result directly; nothing is converted.
			get
			{
				return base.Find.AllByType<RadMapPinPoint>();
			}
		}

		public override string XamlTag
		{
			get { return "dynamiclayer"; }
		}

		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
		}
	}
}
