namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using System;
    using System.Windows.Automation;
    using System.Windows.Interop;
    using Telerik.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using System.IO;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// Represents RadMapTextBlock class from Xaml Application.
    /// </summary>
    public class RadMapTextBlock
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Initializes a new instance of the RadMapTextBlock class.
        /// </summary>
        public RadMapTextBlock(
            ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock text
            )
        {
            // The wrapper only holds the found TextBlock. Every property below reads live from it,
            // so values reflect the label at the time of each read.
            Label = text;
        }

        /// <summary>
        /// Gets the Label.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock Label { get; private set; }

        /// <summary>
        /// Gets the LabelText.
        /// </summary>
        public System.String LabelText
        {
            get
            {
                return Label.Text;
            }
        }

        /// <summary>
        /// Gets the LabelAngle.
        /// </summary>
        public System.Double LabelAngle
        {
            get
            {
                // This works only when the label's RenderTransform is a RotateTransform. Any other
                // transform, or none, makes the "as" cast yield null, and reading Angle then
                // throws instead of returning 0.
                return (Label.RenderTransform as ArtOfTest.WebAii.Silverlight.UI.RotateTransform).Angle;
            }
        }

        /// <summary>
        /// Gets the LabelFontSize.
        /// </summary>
        public System.Double LabelFontSize
        {
            get
            {
                return Label.FontSize;
            }
        }

        /// <summary>
        /// Gets the LabelColor.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color LabelColor
        {
            get
            {
                // Only a solid-colour foreground has a single colour to report. Gradient or other
                // brushes fail the "as" cast.
                var colorbrush = Label.Foreground as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

                if (colorbrush != null)
                {
                    return colorbrush.Color;
                }

                // Callers get null, not a default colour, when the foreground is not a
                // SolidColorBrush.
                return null;
            }
        }

        /// <summary>
        /// Gets the CanvasLeft.
        /// </summary>
        public System.Double CanvasLeft
        {
            get
            {
                // Canvas.Left is an attached property, so it is read by owner type name and
                // property name rather than through a member of the label. Both strings must match
                // the WPF names exactly.
                return (Label.GetAttachedProperty<System.Double>("System.Windows.Controls.Canvas", "Left"));
            }
        }

        /// <summary>
        /// Gets the CanvasTop.
        /// </summary>
        public System.Double CanvasTop
        {
            get
            {
                // This reads Canvas.Top the same way as CanvasLeft. The value is relative to the
                // enclosing Canvas, not to the map or the screen.
                return (Label.GetAttachedProperty<System.Double>("System.Windows.Controls.Canvas", "Top"));
            }
        }

        /// <summary>
        /// Gets the Visibility.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility Visibility
        {
            get
            {
                return Label.Visibility;
            }
        }

    } // RadMapTextBlock


    /// <summary>
    /// Represents InformationLayer class from Xaml Application.
    /// </summary>
    public class InformationLayer
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the InformationLayer class.
        /// </summary>
        public InformationLayer()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the Polygons.
        /// </summary>
        public IList<RadMapPolygon> Polygons
        {
            get
            {
                // Each read runs a new search and builds new wrapper objects. Repeated reads
                // return distinct lists, and an empty layer gives an empty list.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Polygon>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Polygon polygon) => {
                    return new RadMapPolygon(polygon);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the Polylines.
        /// </summary>
        public IList<RadMapPolyline> Polylines
        {
            get
            {
                // A fresh search and fresh RadMapPolyline wrappers are made on every read.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Polyline>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Polyline polyline) => {
                    return new RadMapPolyline(polyline);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the Paths.
        /// </summary>
        public IList<RadMapPath> Paths
        {
            get
            {
                // Every Path under the layer is wrapped, whatever shape it draws.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Path path) => {
                    return new RadMapPath(path);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the Items presenters.
        /// </summary>
        public IList<RadMapItemsPresenter> ItemsPresenters
        {
            get
            {
                // ItemsPresenter elements are wrapped one for one. A new list is produced per
                // read.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter presenter) => {
                    return new RadMapItemsPresenter(presenter);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the TextBlocks.
        /// </summary>
        public IList<RadMapTextBlock> TextBlocks
        {
            get
            {
                // Every TextBlock anywhere under this layer is wrapped, including text inside pin
                // points or other nested content.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock text) => {
                    return new RadMapTextBlock(text);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the borders.
        /// </summary>
        public IList<RadMapBorder> Borders
        {
            get
            {
                // Each Border found becomes a RadMapBorder. The list is rebuilt on each read.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Border>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Border border) => {
                    return new RadMapBorder(border);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the pin points.
        /// </summary>
        public IList<RadMapPinPoint> PinPoints
        {
            get
            {
                // Pin points are searched by their own wrapper type, so they are returned as
                // found, with no extra wrapping.
                return Find.AllByType<RadMapPinPoint>();
            }
        }

        /// <summary>
        /// Gets the content presenters.
        /// </summary>
        public IList<MapContentPresenter> ContentPresenters
        {
            get
            {
                // Each ContentPresenter is wrapped in a MapContentPresenter to expose canvas
                // position and visibility. The list is rebuilt per read.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter contentpresenter) => {
                    return new MapContentPresenter(contentpresenter);
                }).ToList();
            }
        }

        #endregion Find Helpers

        #region IControl Members

        /// <summary>
        /// Gets the control's identifying XAML tag.
        /// </summary>
        public override String XamlTag
        {
            get
            {
                // The automation layer matches this tag to map an element in the visual tree to
                // this wrapper type. It must stay in step with the element's XAML tag.
                return "informationlayer";
            }
        }

        #region Additional Static Finders
        #endregion Additional Static Finders

        #region Additional Instance Finders
        #endregion Additional Instance Finders

        #region Actions        
        /// <summary>
        /// Assigns the specified automation reference to this element.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            // This adds nothing beyond the base assignment. Child searches through Find depend on
            // the reference assigned here.
            base.AssignReference(reference);
        }

        #endregion IControl Members

        #endregion Actions

    } // InformationLayer


    /// <summary>
    /// Represents MapContentPresenter class from Xaml Application.
    /// </summary>
    public class MapContentPresenter
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Initializes a new instance of the MapContentPresenter class.
        /// </summary>
        public MapContentPresenter(
            ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter contentpresenter
            )
        {
            // The presenter found by the layer is kept so that canvas and visibility reads go to
            // that element.
            ContentPresenter = contentpresenter;
        }

        /// <summary>
        /// Gets the ContentPresenter.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter ContentPresenter { get; private set; }

        /// <summary>
        /// Gets the CanvasLeft.
        /// </summary>
        public System.Double CanvasLeft
        {
            get
            {
                // This reads the Canvas.Left attached property of the wrapped presenter by owner
                // and property name.
                return (ContentPresenter.GetAttachedProperty<System.Double>("System.Windows.Controls.Canvas", "Left"));
            }
        }

        /// <summary>
        /// Gets the CanvasTop.
        /// </summary>
        public System.Double CanvasTop
        {
            get
            {
                // This reads the Canvas.Top attached property of the wrapped presenter.
                return (ContentPresenter.GetAttachedProperty<System.Double>("System.Windows.Controls.Canvas", "Top"));
            }
        }

        /// <summary>
        /// Gets the Visibility.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility Visibility
        {
            get
            {
                // The visibility comes from the wrapped presenter, not from this wrapper.
                return ContentPresenter.Visibility;
            }
        }

        /// <summary>
        /// Gets the content presenter's ActualHeight property.
        /// </summary>
        public System.Double ContentPresenterHeight
        {
            get
            {
                return ContentPresenter.ActualHeight;
            }
        }

        /// <summary>
        /// Gets the content presenter's ActualWidth property.
        /// </summary>
        public System.Double ContentPresenterWidth
        {
            get
            {
                return ContentPresenter.ActualWidth;
            }
        }


        #region  Element Finders

        /// <summary>
        /// Gets the Paths.
        /// </summary>
        public IList<RadMapPath> Paths
        {
            get
            {
                // Paths are searched under the wrapped presenter, and each read returns newly built
                // wrappers.
                return ContentPresenter.Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Path path) => {
                    return new RadMapPath(path);
                }).ToList();
            }
        }

        #endregion Element Finders

    } // MapContentPresenter


    /// <summary>
    /// Represents MapLegend class from Xaml Application.
    /// </summary>
    public class MapLegend
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the MapLegend class.
        /// </summary>
        public MapLegend()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the TextBlocks.
        /// </summary>
        public IList<RadMapTextBlock> TextBlocks
        {
            get
            {
                // The legend's text items are wrapped as map text blocks. The list is rebuilt on
                // every read.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock text) => {
                    return new RadMapTextBlock(text);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the Rectangles.
        /// </summary>
        public IList<RadMapRectangle> Rectangles
        {
            get
            {
                // Legend rectangles are wrapped as RadMapRectangle. A legend without rectangles
                // yields an empty list.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle rectangle) => {
                    return new RadMapRectangle(rectangle);
                }).ToList();
            }
        }

        #endregion Find Helpers

        #region IControl Members

        /// <summary>
        /// Gets the control's identifying XAML tag.
        /// </summary>
        public override String XamlTag
        {
            get
            {
                // This is the tag used to recognise the legend element in the tree.
                return "maplegend";
            }
        }

        #region Additional Static Finders
        #endregion Additional Static Finders

        #region Additional Instance Finders
        #endregion Additional Instance Finders

        #region Actions        
        /// <summary>
        /// Assigns the specified automation reference to this element.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion IControl Members

        #endregion Actions

    } // MapLegend


    /// <summary>
    /// Represents MapCommandBar class from Xaml Application.
    /// </summary>
    public class MapCommandBar
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Initializes a new instance of the MapCommandBar class.
        /// </summary>
        public MapCommandBar()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the Buttons.
        /// </summary>
        public IList<RadRadioButton> Buttons
        {
            get
            {
                // Command bar buttons are searched by wrapper type and returned unwrapped.
                return Find.AllByType<RadRadioButton>();
            }
        }

        #endregion Find Helpers

        #region IControl Members

        /// <summary>
        /// Gets the control's identifying XAML tag.
        /// </summary>
        public override String XamlTag
        {
            get
            {
                // This is the tag used to recognise the command bar element.
                return "mapcommandbar";
            }
        }

        #region Additional Static Finders
        #endregion Additional Static Finders

        #region Additional Instance Finders
        #endregion Additional Instance Finders

        #region Actions        
        /// <summary>
        /// Assigns the specified automation reference to this element.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion IControl Members

        #endregion Actions

    } // MapCommandBar


    /// <summary>
    /// Represents MapNavigation class from Xaml Application.
    /// </summary>
    public class MapNavigation
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Initializes a new instance of the MapNavigation class.
        /// </summary>
        public MapNavigation()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the Buttons.
        /// </summary>
        public IList<RadButton> Buttons
        {
            get
            {
                // Navigation buttons are found as RadButton, not radio buttons, unlike the command
                // bar and zoom bar.
                return Find.AllByType<RadButton>();
            }
        }

        #endregion Find Helpers

        #region IControl Members

        /// <summary>
        /// Gets the control's identifying XAML tag.
        /// </summary>
        public override String XamlTag
        {
            get
            {
                // This is the tag used to recognise the navigation element.
                return "mapnavigation";
            }
        }

        #region Additional Static Finders
        #endregion Additional Static Finders

        #region Additional Instance Finders
        #endregion Additional Instance Finders

        #region Actions        
        /// <summary>
        /// Assigns the specified automation reference to this element.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion IControl Members

        #endregion Actions

    } // MapNavigation


    /// <summary>
    /// Represents MapZoomBar class from Xaml Application.
    /// </summary>
    public class MapZoomBar
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Initializes a new instance of the MapZoomBar class.
        /// </summary>
        public MapZoomBar()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the Buttons.
        /// </summary>
        public IList<RadRadioButton> Buttons
        {
            get
            {
                // Zoom bar buttons are radio buttons, found under this bar only.
                return Find.AllByType<RadRadioButton>();
            }
        }

        #endregion Find Helpers

        #region IControl Members

        /// <summary>
        /// Gets the control's identifying XAML tag.
        /// </summary>
        public override String XamlTag
        {
            get
            {
                // This is the tag used to recognise the zoom bar element.
                return "mapzoombar";
            }
        }

        #region Additional Static Finders
        #endregion Additional Static Finders

        #region Additional Instance Finders
        #endregion Additional Instance Finders

        #region Actions        
        /// <summary>
        /// Assigns the specified automation reference to this element.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion IControl Members

        #endregion Actions

    } // MapZoomBar


    /// <summary>
    /// Represents RadMap class from Xaml Application.
    /// </summary>
    public class RadMap
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the RadMap class.
        /// </summary>
        public RadMap()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the InformationLayers.
        /// </summary>
        public IList<InformationLayer> InformationLayers
        {
            get
            {
                // All information layers under the map are returned in search order. A map without
                // them yields an empty list.
                return Find.AllByType<InformationLayer>();
            }
        }

        /// <summary>
        /// Gets the DynamicLayers.
        /// </summary>
        public IList<DynamicLayer> DynamicLayers
        {
            get
            {
                // This lists every dynamic layer found under the map.
                return Find.AllByType<DynamicLayer>();
            }
        }

        /// <summary>
        /// Gets the VisualizationLayers.
        /// </summary>
        public IList<VisualizationLayer> VisualizationLayers
        {
            get
            {
                // This lists every visualization layer found under the map.
                return Find.AllByType<VisualizationLayer>();
            }
        }

        /// <summary>
        /// Gets the RadMiniMap.
        /// </summary>
        public RadMiniMap RadMiniMap
        {
            get
            {
                // ByType returns the first match, so only one mini map is reachable through this
                // property.
                return Find.ByType<RadMiniMap>();
            }
        }

        /// <summary>
        /// Gets the MapMouseLocationIndicator.
        /// </summary>
        public MapMouseLocationIndicator MapMouseLocationIndicator
        {
            get
            {
                // Only the first mouse location indicator found is returned.
                return Find.ByType<MapMouseLocationIndicator>();
            }
        }

        /// <summary>
        /// Gets the MapCommandBar.
        /// </summary>
        public MapCommandBar MapCommandBar
        {
            get
            {
                // Only the first command bar found is returned.
                return Find.ByType<MapCommandBar>();
            }
        }

        /// <summary>
        /// Gets the MapNavigation.
        /// </summary>
        public MapNavigation MapNavigation
        {
            get
            {
                // Only the first navigation control found is returned.
                return Find.ByType<MapNavigation>();
            }
        }

        /// <summary>
        /// Gets the MapZoomBar.
        /// </summary>
        public MapZoomBar MapZoomBar
        {
            get
            {
                // Only the first zoom bar found is returned.
                return Find.ByType<MapZoomBar>();
            }
        }

        #endregion Find Helpers

        #region IControl Members

        /// <summary>
        /// Gets the control's identifying XAML tag.
        /// </summary>
        public override String XamlTag
        {
            get
            {
                // This is the tag used to recognise the map element.
                return "radmap";
            }
        }

        #region Additional Static Finders
        #endregion Additional Static Finders

        #region Additional Instance Finders
        #endregion Additional Instance Finders

        #region Actions        
        /// <summary>
        /// Assigns the specified automation reference to this element.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion IControl Members

        #endregion Actions

    } // RadMap


    /// <summary>
    /// Represents RadMapPinPoint class from Xaml Application.
    /// </summary>
    public class RadMapPinPoint
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the RadMapPinPoint class.
        /// </summary>
        public RadMapPinPoint()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the TextBlocks.
        /// </summary>
        public IList<RadMapTextBlock> TextBlocks
        {
            get
            {
                // Text inside the pin point is wrapped for text, angle, colour and position
                // checks.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock text) => {
                    return new RadMapTextBlock(text);
                }).ToList();
            }
        }

        #endregion Find Helpers

        #region IControl Members

        /// <summary>
        /// Gets the control's identifying XAML tag.
        /// </summary>
        public override String XamlTag
        {
            get
            {
                // This is the tag used to recognise pin point elements. Both layer types search
                // for pin points by this wrapper.
                return "mappinpoint";
            }
        }

        #region Additional Static Finders
        #endregion Additional Static Finders

        #region Additional Instance Finders
        #endregion Additional Instance Finders

        #region Actions        
        /// <summary>
        /// Assigns the specified automation reference to this element.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion IControl Members

        #endregion Actions

    } // RadMapPinPoint


    /// <summary>
    /// Represents RadMiniMap class from Xaml Application.
    /// </summary>
    public class RadMiniMap
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the RadMiniMap class.
        /// </summary>
        public RadMiniMap()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the MiniMapRectangles.
        /// </summary>
        public IList<MiniMapRectangle> MiniMapRectangles
        {
            get
            {
                // Every Rectangle under the mini map is wrapped, not only the viewport marker.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle rect) => {
                    return new MiniMapRectangle(rect);
                }).ToList();
            }
        }

        #endregion Find Helpers

        #region IControl Members

        /// <summary>
        /// Gets the control's identifying XAML tag.
        /// </summary>
        public override String XamlTag
        {
            get
            {
                // This is the tag used to recognise the mini map element.
                return "minimap";
            }
        }

        #region Additional Static Finders
        #endregion Additional Static Finders

        #region Additional Instance Finders
        #endregion Additional Instance Finders

        #region Actions        
        /// <summary>
        /// Assigns the specified automation reference to this element.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion IControl Members

        #endregion Actions

    } // RadMiniMap


    /// <summary>
    /// Represents VisualizationLayer class from Xaml Application.
    /// </summary>
    public class VisualizationLayer
        : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the VisualizationLayer class.
        /// </summary>
        public VisualizationLayer()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the Polygons.
        /// </summary>
        public IList<RadMapPolygon> Polygons
        {
            get
            {
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Polygon>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Polygon polygon) => {
                    return new RadMapPolygon(polygon);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the Polylines.
        /// </summary>
        public IList<RadMapPolyline> Polylines
        {
            get
            {
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Polyline>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Polyline polyline) => {
                    return new RadMapPolyline(polyline);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the Paths.
        /// </summary>
        public IList<RadMapPath> Paths
        {
            get
            {
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Path>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Path path) => {
                    return new RadMapPath(path);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the Items presenters.
        /// </summary>
        public IList<RadMapItemsPresenter> ItemsPresenters
        {
            get
            {
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter presenter) => {
                    return new RadMapItemsPresenter(presenter);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the TextBlocks.
        /// </summary>
        public IList<RadMapTextBlock> TextBlocks
        {
            get
            {
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock text) => {
                    return new RadMapTextBlock(text);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the borders.
        /// </summary>
        public IList<RadMapBorder> Borders
        {
            get
            {
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Border>().Select((ArtOfTest.WebAii.Controls.Xaml.Wpf.Border border) => {
                    return new RadMapBorder(border);
                }).ToList();
            }
        }

        /// <summary>
        /// Gets the content controls.
        /// </summary>
        public IList<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl> ContentControls
        {
            get
            {
                // Content controls are returned as plain wrappers without map-specific properties.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl>();
            }
        }

        /// <summary>
        /// Gets the content presenters.
        /// </summary>
        public IList<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter> ContentPresenters
        {
            get
            {
                // Unlike InformationLayer.ContentPresenters, these presenters are not wrapped in
                // MapContentPresenter.
                return Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>();
            }
        }

        /// <summary>
        /// Gets the PinPoints.
        /// </summary>
        public IList<RadMapPinPoint> PinPoints
        {
            get
            {
                // Pin points in a visualization layer are searched the same way as in an
                // information layer.
                return Find.AllByType<RadMapPinPoint>();
            }
        }

        #endregion Find Helpers

        #region IControl Members

        /// <summary>
        /// Gets the control's identifying XAML tag.
        /// </summary>
        public override String XamlTag
        {
            get
            {
                // This is the tag used to recognise the visualization layer element.
                return "visualizationlayer";
            }
        }

        #region Additional Static Finders
        #endregion Additional Static Finders

        #region Additional Instance Finders
        #endregion Additional Instance Finders

        #region Actions        
        /// <summary>
        /// Assigns the specified automation reference to this element.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        #endregion IControl Members

        #endregion Actions

    } // VisualizationLayer


    /// <summary>
    /// Represents QuickAccessToolBar class from Xaml Application.
    /// </summary>
    public class QuickAccessToolBar
        : RadToolBar
    {
        /// <summary>
        /// Initializes a new instance of the QuickAccessToolBar class.
        /// </summary>
        public QuickAccessToolBar()
        {
        }

        #region Find Helpers

        /// <summary>
        /// Gets the DropDownButtonElement.
        /// </summary>
        public RadRibbonDropDownButton DropDownButtonElement
        {
            get
            {
                // Only the first ribbon drop-down button inside the toolbar is returned.
                return Find.ByType<RadRibbonDropDownButton>();
            }
        }

        #endregion Find Helpers
    } // QuickAccessToolBar
}

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Core;
    using System.Linq;
    using System.IO;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Automation;
    using ArtOfTest.Common;

    /// <summary>
    /// Represents RadButtonGroup class from Xaml Application.
    /// </summary>    
    public class RadButtonGroup
        : ItemsControl,
        IRadButtonGroup
    {         
        #region Members

        #region Private Members

        private IList<IRadButtonGroupItem> buttongroupitems;

        #endregion Private Members

        #endregion Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadButtonGroup class.
        /// </summary>
        public RadButtonGroup()
        {
        }

        #endregion Constructors

        #region Public Methods
        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Get all Items inside radbuttongroup    
        /// </summary>
        public IList<IRadButtonGroupItem> RadButtonGroupItems
        {
            get
            {
                // The list is built on the first read only and then cached for the life of this
                // wrapper. Later reads return the same list even if the ribbon has added or
                // removed items since. A wrapper created before the group finished loading keeps a
                // partial or empty list.
                if (buttongroupitems == null)
                {
                    buttongroupitems = new List<IRadButtonGroupItem>();
                    ArtOfTest.WebAii.Silverlight.FrameworkElement _buttongroupPanel = ButtonGroupPanel;
                    // When the panel is not found, the empty list is still cached. Every later
                    // read returns an empty list rather than searching again.
                    if (_buttongroupPanel != null)
                    {
                        // Only the panel's direct children are examined. Items nested deeper
                        // inside a child are not collected.
                        foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement item in _buttongroupPanel.Children)
                        {
                            // Children whose tag is not "radbuttongroupitem" are skipped, so
                            // separators or other elements in the panel do not appear in the
                            // result. The order of the result follows the panel's child order.
                            if ("radbuttongroupitem".Equals(item.XamlTag))
                            {
                                // Each matching child is re-typed through the automation layer's
                                // CastAs rather than a C# cast. The element is a generic
                                // FrameworkElement at this point.
                                buttongroupitems.Add(item.CastAs<IRadButtonGroupItem>());
                            }
                        }
                    }
                }
                return buttongroupitems;
            }
        }

        /// <summary>
        /// Gets the Button Group panel element
        /// </summary>
        private ArtOfTest.WebAii.Silverlight.FrameworkElement ButtonGroupPanel
        {
            get
            {
                // The panel is located by the type name given as a string, not by a wrapper class.
                // Renaming the panel type in the control template breaks this lookup.
                return Find.ByType("ButtonGroupPanel");
            }
        }

        #endregion Public Properties            
    } // RadButtonGroup

    /// <summary>
    /// Represents RadButtonGroupItem class from Xaml Application.
    /// </summary>    
    public class RadButtonGroupItem
        : RadButton,
        IRadButtonGroupItem
    {
        #region Members

        #region Private Members
        #endregion Private Members

        #endregion Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadButtonGroupItem class.
        /// </summary>
        public RadButtonGroupItem()
        {
        }

        #endregion Constructors

        #region Public Methods
        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Gets the RadRIbbonViewButton element inside RadButtonGroupItem
        /// </summary>
        public IRadRIbbonViewButton RadRibbonButton
        {
            get
            {
                // Each button property below searches for its own button kind and returns the
                // first match. A group item normally holds only one of them.
                return Find.ByType<IRadRIbbonViewButton>();
            }
        }

        /// <summary>
        /// Gets the RadRibbonViewToggleButton element inside RadButtonGroupitem   
        /// </summary>
        public IRadRibbonViewToggleButton RadRibbonToggleButton
        {
            get
            {
                return Find.ByType<IRadRibbonViewToggleButton>();
            }
        }

        /// <summary>
        /// Gets the RadRibbonViewSplitButton element inside RadButtonGroupItem
        /// </summary>
        public IRadRibbonViewSplitButton RadRibbonSplitButton
        {
            get
            {
                return Find.ByType<IRadRibbonViewSplitButton>();
            }
        }

        /// <summary>
        /// Gets the RadRibbonViewDropDownButton element inside RadButtonGroupItem
        /// </summary>
        public IRadRibbonViewDropDownButton RadRibbonDropDownButton
        {
            get
            {
                return Find.ByType<IRadRibbonViewDropDownButton>();
            }
        }

        /// <summary>
        /// Gets the RadRibbonViewRadioButton element inside RadButtonGroupItem
        /// </summary>
        public IRadRibbonViewRadioButton RadRibbonRadioButton
        {
            get
            {
                return Find.ByType<IRadRibbonViewRadioButton>();
            }
        }

        #endregion Public Properties         
    } // RadButtonGroupItem

    /// <summary>
    /// Represents RadGalleryItem class from Xaml Application.
    /// </summary>    
    public class RadGalleryItem
        : ContentControl,
        IRadGalleryItem
    {
        #region Members

        #region Private Members
        #endregion Private Members

        #endregion Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadGalleryItem class.
        /// </summary>
        public RadGalleryItem()
        {
        }

        #endregion Constructors

        #region Public Methods
        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether IsHighlighted.
        /// </summary>
        public bool IsHighlighted
        {
            get
            {
                // This is read live through the automation property by name. The name must match
                // the control's property exactly.
                return GetProperty<bool>(new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsHighlighted", typeof(bool)));
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsSelected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // This is read live through the automation property by name on each access.
                return GetProperty<bool>(new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsSelected", typeof(bool)));
            }
        }

        /// <summary>
        /// Gets the "HeaderBackgroundBorderColor" property of the specified element.
        /// </summary>
        new public IColor HeaderBackgroundBorderColor
        {
            get
            {
                // This reads the named template part "Header_Background". Only a solid border
                // brush yields a colour; otherwise the result is null.
                var colorbrush = Find.ByName<Border>("Header_Background").BorderBrush as SolidColorBrush;

                if (colorbrush != null)
                {
                    return colorbrush.Color;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the "HeaderBackgroundBorderOpacity" property of the specified element.
        /// </summary>
        new public System.Double HeaderBackgroundBorderOpacity
        {
            get
            {
                // Opacity is that of the named border part, not of the item.
                return Find.ByName<Border>("Header_Background").Opacity;
            }
        }

        /// <summary>
        /// Gets the "HeaderBackgroundBorderVisibility" property of the specified element.
        /// </summary>
        new public ArtOfTest.WebAii.Silverlight.UI.Visibility HeaderBackgroundBorderVisibility
        {
            get
            {
                return Find.ByName<Border>("Header_Background").Visibility;
            }
        }

        /// <summary>
        /// Gets the BackgroundSelectedColor.
        /// </summary>
        public IColor BackgroundSelectedColor
        {
            get
            {
                // This reads the "Background_Selected" template part. Only a solid border brush
                // yields a colour; otherwise the result is null.
                var colorbrush = Find.ByName<Border>("Background_Selected").BorderBrush as SolidColorBrush;

                if (colorbrush != null)
                {
                    return colorbrush.Color;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the BackgroundSelectedOpacity.
        /// </summary>
        public System.Double BackgroundSelectedOpacity
        {
            get
            {
                // This is the opacity of the "Background_Selected" part, which can differ from the
                // item's own opacity.
                return Find.ByName<Border>("Background_Selected").Opacity;
            }
        }

        /// <summary>
        /// Gets the BackgroundSelectedVisibility.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility BackgroundSelectedVisibility
        {
            get
            {
                // This is the visibility of the "Background_Selected" part.
                return Find.ByName<Border>("Background_Selected").Visibility;
            }
        }

        /// <summary>
        /// Gets the "BorderThickness" property of the specified element.
        /// </summary>
        new public ArtOfTest.WebAii.Silverlight.UI.Thickness BorderThickness
        {
            get
            {
                // The base value is returned, so this matches the base property.
                return base.BorderThickness;
            }
        }

        /// <summary>
        /// Gets the "BorderBrushColor" property of the specified element.
        /// </summary>
        new public IColor BorderBrushColor
        {
            get
            {
                // This reads the template part named "Border". Only a solid border brush yields a
                // colour; otherwise the result is null.
                var colorbrush = Find.ByName<Border>("Border").BorderBrush as SolidColorBrush;

                if (colorbrush != null)
                {
                    return colorbrush.Color;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the "BorderOpacity" property of the specified element.
        /// </summary>
        new public System.Double BorderOpacity
        {
            get
            {
                // This is the opacity of the template part named "Border".
                return Find.ByName<Border>("Border").Opacity;
            }
        }

        /// <summary>
        /// Gets the "BorderVisibility" property of the specified element.
        /// </summary>
        new public ArtOfTest.WebAii.Silverlight.UI.Visibility BorderVisibility
        {
            get
            {
                // This is the visibility of the template part named "Border".
                return Find.ByName<Border>("Border").Visibility;
            }
        }

        #endregion Public Properties         
    } // RadGalleryItem
}


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    /// <summary>
    /// This represents the ribbon backstage and exposes its items for tests.
    /// </summary>
    public class RadRibbonBackstage
            : ContentControl,
            Telerik.WebAii.Controls.Xaml.IRadRibbonBackstage
    {
        public RadRibbonBackstage()
        {
        }

        public IList<IRadRibbonBackstageItem> RadRibbonBackstageItems
    {
        get
        {
            // Items are found by interface type under the backstage. A backstage with no items
            // yields an empty list.
            return Find.AllByType<IRadRibbonBackstageItem>();
        }
    }
        public override String XamlTag
        {
            get
            {
                // This is the tag used to recognise the backstage element.
                return "radribbonbackstage";
            }
        }
    }
}
