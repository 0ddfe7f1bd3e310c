/*
 * Wraps a WPF Shape so chart code can style and place shapes through the abstract shape
 * interfaces. XamlShape creates the element through CreateShape in its constructor and forwards
 * stroke, fill, style, visibility and z-order properties straight to it. It also maps property
 * keys to Shape dependency properties, including those of OhlcShape and Candlestick. Setting
 * LayoutSlot or DataPoint to a new value calls an overridable hook that subclasses use to position
 * the element or attach the point. XamlOhlc and XamlCandlestick add a dirty flag, set by slot,
 * point and Open/Close changes, so PrepareForArrange rebuilds the stick geometry only when needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using Telerik.Windows.Data;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class XamlShape : XamlDependencyObject, IXamlShape
    {
        /// <summary>
        /// The element every property and hook works on, set by CreateShape during construction.
        /// </summary>
        internal Shape xamlShape;
        /// <summary>
        /// Resolves keys for GetDependencyPropertyByKey, where unlisted keys resolve to null. The
        /// up/down stroke and fill keys map to OhlcShape and Candlestick properties.
        /// </summary>
        static readonly Dictionary<int, DependencyProperty> propertyMatchDict;

        static XamlShape()
        {
            propertyMatchDict = new Dictionary<int, DependencyProperty>
            {
                { ShapePropertyKeys.StrokePropertyKey, Shape.StrokeProperty },
                { ShapePropertyKeys.FillPropertyKey, Shape.FillProperty },
                {ShapePropertyKeys.StrokeDashArrayPropertyKey, Shape.StrokeDashArrayProperty },
                { ShapePropertyKeys.StrokeDashCapPropertyKey, Shape.StrokeDashCapProperty },
                { ShapePropertyKeys.StrokeStartLineCapPropertyKey, Shape.StrokeStartLineCapProperty },
                { ShapePropertyKeys.StrokeEndLineCapPropertyKey, Shape.StrokeEndLineCapProperty },
                { ShapePropertyKeys.StrokeLineJoinPropertyKey, Shape.StrokeLineJoinProperty },
                { ShapePropertyKeys.StrokeDashOffsetPropertyKey, Shape.StrokeDashOffsetProperty },
                { ShapePropertyKeys.StrokeMiterLimitPropertyKey, Shape.StrokeMiterLimitProperty },
                { ShapePropertyKeys.StrokeThicknessPropertyKey, Shape.StrokeThicknessProperty },
                { ShapePropertyKeys.ZIndexPropertyKey, Panel.ZIndexProperty },
                { ShapePropertyKeys.VisibilityPropertyKey, FrameworkElement.VisibilityProperty },
                { ShapePropertyKeys.UpStrokePropertyKey, OhlcShape.UpStrokeProperty },
                { ShapePropertyKeys.DownStrokePropertyKey, OhlcShape.DownStrokeProperty },
                { ShapePropertyKeys.UpFillPropertyKey, Candlestick.UpFillProperty },
                { ShapePropertyKeys.DownFillPropertyKey, Candlestick.DownFillProperty }
            };
        }

        /// <summary>
        /// CreateShape is a virtual call made from the base constructor, so overrides run after
        /// subclass field initializers but before the subclass constructor body, and must not rely
        /// on fields that body sets. XamlPath, for one, stores its series only after its shape
        /// exists.
        /// </summary>
        internal XamlShape()
        {
            this.xamlShape = this.CreateShape();
        }

        protected abstract Shape CreateShape();

        #region IXamlShape Members

        public override DependencyObject DependencyObject
        {
            get
            {
                return this.xamlShape;
            }
        }

        private RadRect layoutSlot;
        public RadRect LayoutSlot
        {
            get
            {
                return this.layoutSlot;
            }
            set
            {
                // An equal slot is ignored. Otherwise the hook also receives the previous slot,
                // which XamlEllipse uses to rebuild its geometry only on size changes.
                if (this.layoutSlot == value)
                {
                    return;
                }

                RadRect oldLayoutSlot = this.layoutSlot;
                this.layoutSlot = value;
                this.OnLayoutSlotChanged(oldLayoutSlot, this.layoutSlot);
            }
        }

        /// <summary>
        /// Does nothing by default; subclasses place the element here.
        /// </summary>
        protected virtual void OnLayoutSlotChanged(RadRect oldLayoutSlot, RadRect newLayoutSlot)
        {
        }

        private DataPoint dataPoint;
        public DataPoint DataPoint
        {
            get
            {
                return this.dataPoint;
            }
            set
            {
                // Object.Equals skips reassignment of the same point, including null to null, so
                // XamlOhlc never subscribes to one point twice.
                if (Object.Equals(this.dataPoint, value))
                {
                    return;
                }

                this.dataPoint = value;
                this.OnDataPointChanged(this.dataPoint);
            }
        }

        protected virtual void OnDataPointChanged(DataPoint newDataPoint)
        {
        }

        UIElement IXamlShape.Shape
        {
            get
            {
                return this.xamlShape;
            }
        }

        public Brush Stroke
        {
            get
            {
                return this.xamlShape.Stroke;
            }
            set
            {
                this.xamlShape.Stroke = value;
            }
        }

        public DoubleCollection StrokeDashArray
        {
            get
            {
                return this.xamlShape.StrokeDashArray;
            }
            set
            {
                this.xamlShape.StrokeDashArray = value;
            }
        }

        public PenLineCap StrokeDashCap
        {
            get
            {
                return this.xamlShape.StrokeDashCap;
            }
            set
            {
                this.xamlShape.StrokeDashCap = value;
            }
        }

        public double StrokeDashOffset
        {
            get
            {
                return this.xamlShape.StrokeDashOffset;
            }
            set
            {
                this.xamlShape.StrokeDashOffset = value;
            }
        }

        public double StrokeMiterLimit
        {
            get
            {
                return this.xamlShape.StrokeMiterLimit;
            }
            set
            {
                this.xamlShape.StrokeMiterLimit = value;
            }
        }

        public PenLineCap StrokeEndLineCap
        {
            get
            {
                return xamlShape.StrokeEndLineCap;
            }
            set
            {
                xamlShape.StrokeEndLineCap = value;
            }
        }

        public PenLineJoin StrokeLineJoin
        {
            get
            {
                return xamlShape.StrokeLineJoin;
            }
            set
            {
                xamlShape.StrokeLineJoin = value;
            }
        }

        public PenLineCap StrokeStartLineCap
        {
            get
            {
                return xamlShape.StrokeStartLineCap;
            }
            set
            {
                xamlShape.StrokeStartLineCap = value;
            }
        }

        public double StrokeThickness
        {
            get
            {
                return this.xamlShape.StrokeThickness;
            }
            set
            {
                this.xamlShape.StrokeThickness = value;
            }
        }

        public Brush Fill
        {
            get
            {
                return this.xamlShape.Fill;
            }
            set
            {
                this.xamlShape.Fill = value;
            }
        }

        public Style Style
        {
            get
            {
                return this.xamlShape.Style;
            }
            set
            {
                this.xamlShape.Style = value;
            }
        }

        public Visibility Visibility
        {
            get
            {
                return this.xamlShape.Visibility;
            }
            set
            {
                this.xamlShape.Visibility = value;
            }
        }

        public int ZIndex
        {
            get
            {
                return Panel.GetZIndex(this.xamlShape);
            }
            set
            {
                Panel.SetZIndex(this.xamlShape, value);
            }
        }

        /// <summary>
        /// Called before arrange. The base has nothing to do here, and XamlOhlc uses this call to
        /// rebuild stale geometry.
        /// </summary>
        public virtual void PrepareForArrange()
        {
        }

        #endregion

        #region XamlDependencyObject Members

        /// <summary>
        /// Returns null for any key not in the table.
        /// </summary>
        protected override DependencyProperty GetDependencyPropertyByKey(int key)
        {
            DependencyProperty property;
            if (!XamlShape.propertyMatchDict.TryGetValue(key, out property))
            {
                property = null;
            }

            return property;
        }

        #endregion
    }

    /// <summary>
    /// Shows an OHLC data point through an OhlcStick element, or a Candlestick in the subclass. Up
    /// and down strokes are forwarded to the element, and geometry work is deferred to
    /// PrepareForArrange and guarded by shouldUpdateGeometry.
    /// </summary>
    internal class XamlOhlc : XamlShape, IOhlc
    {
        /// <summary>
        /// Property names watched on the data point's PropertyChanged event.
        /// </summary>
        private const string DataPointOpenPropertyKey = "Open";
        private const string DataPointClosePropertyKey = "Close";

        /// <summary>
        /// Starts true so the first arrange always builds the geometry. Slot changes, point changes
        /// and Open/Close changes set it again, and UpdateGeometry clears it.
        /// </summary>
        private bool shouldUpdateGeometry = true;

        #region IOhlc Members

        public Brush UpStroke
        {
            get
            {
                return (this.xamlShape as OhlcShape).UpStroke;
            }
            set
            {
                (this.xamlShape as OhlcShape).UpStroke = value;
            }
        }

        public Brush DownStroke
        {
            get
            {
                return (this.xamlShape as OhlcShape).DownStroke;
            }
            set
            {
                (this.xamlShape as OhlcShape).DownStroke = value;
            }
        }

        #endregion

        public override void PrepareForArrange()
        {
            OhlcShape stick = this.xamlShape as OhlcShape;

            // Rebuilds only when the slot moved, the point was replaced or Open/Close changed since
            // the last build, skipping redundant geometry work on every arrange.
            if (stick != null && this.shouldUpdateGeometry)
            {
                this.UpdateGeometry(stick);
            }
        }

        protected override Shape CreateShape()
        {
            return new OhlcStick();
        }

        /// <summary>
        /// Besides moving and sizing the element, this marks the geometry stale so the next
        /// PrepareForArrange rebuilds it for the new slot.
        /// </summary>
        protected override void OnLayoutSlotChanged(RadRect oldLayoutSlot, RadRect newLayoutSlot)
        {
            Canvas.SetLeft(this.xamlShape, newLayoutSlot.X);
            Canvas.SetTop(this.xamlShape, newLayoutSlot.Y);
            this.xamlShape.Width = newLayoutSlot.Width;
            this.xamlShape.Height = newLayoutSlot.Height;
            this.shouldUpdateGeometry = true;
        }

        protected override void OnDataPointChanged(DataPoint newDataPoint)
        {
            OhlcShape ohlc = this.xamlShape as OhlcShape;
            // The previous point is read back from the element, and the handler moves from it to
            // the new point, so only the current point's Open/Close changes mark the geometry
            // stale. The element receives the point as OhlcDataPoint, which is null for any other
            // point type, while Tag receives it unchanged.
            DataPoint oldDataPoint = ohlc.DataPoint;

            if (oldDataPoint != null)
            {
                oldDataPoint.PropertyChanged -= new PropertyChangedEventHandler(OnDataPointPropertyChanged);
            }

            if (newDataPoint != null)
            {
                newDataPoint.PropertyChanged += new PropertyChangedEventHandler(OnDataPointPropertyChanged);
            }

            ohlc.DataPoint = newDataPoint as OhlcDataPoint;
            ohlc.Tag = newDataPoint;
            this.shouldUpdateGeometry = true;
        }

        private void OnDataPointPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Open and Close changes mark the geometry stale, and other names leave the flag
            // alone. The rebuild itself waits for the next PrepareForArrange.
            if (e.PropertyName.Equals(DataPointClosePropertyKey) || e.PropertyName.Equals(DataPointOpenPropertyKey))
            {
                this.shouldUpdateGeometry = true;
            }
        }

        /// <summary>
        /// Clears the flag only after the element has rebuilt its geometry, so an exception there
        /// leaves it set for the next arrange.
        /// </summary>
        void UpdateGeometry(OhlcShape stick)
        {
            stick.UpdateGeometry();
            this.shouldUpdateGeometry = false;
        }
    }

    /// <summary>
    /// Same deferred OHLC behavior with a Candlestick element, which adds up and down fills; both
    /// fill properties cast the element to Candlestick.
    /// </summary>
    internal class XamlCandlestick : XamlOhlc, ICandlestick
    {
        #region ICandlestick Members

        public Brush UpFill
        {
            get
            {
                return (this.xamlShape as Candlestick).UpFill;
            }
            set
            {
                (this.xamlShape as Candlestick).UpFill = value;
            }
        }

        public Brush DownFill
        {
            get
            {
                return (this.xamlShape as Candlestick).DownFill;
            }
            set
            {
                (this.xamlShape as Candlestick).DownFill = value;
            }
        }

        #endregion

        /// <summary>
        /// Replaces the stick so the base constructor builds a Candlestick, which the up/down fill
        /// properties depend on.
        /// </summary>
        protected override Shape CreateShape()
        {
            return new Candlestick();
        }
    }
}
