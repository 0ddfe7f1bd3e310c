/*
 * Draws a rectangular chart element with a WPF Border instead of a Shape. Stroke, Fill and
 * StrokeThickness map onto the Border's brush, background and thickness, and a static table maps
 * the same keys so values set by key reach the matching Border dependency properties. The layout
 * slot places and sizes the Border on a Canvas, and the data point becomes both its DataContext
 * and Tag. The dash, cap, join, offset and miter settings of the shape interface have no Border
 * counterpart and throw NotSupportedException on get and set.
 */
using System;
using System.Collections.Generic;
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
    internal class XamlRectangle : XamlDependencyObject, IRectangle, IXamlShape
    {
        /// <summary>
        /// Key-to-property table read by GetDependencyPropertyByKey; only the five keys listed here
        /// resolve, and every other key gives null.
        /// </summary>
        static readonly Dictionary<int, DependencyProperty> propertyMatchDict;

        static XamlRectangle()
        {
            propertyMatchDict = new Dictionary<int, DependencyProperty>
            {
                { ShapePropertyKeys.StrokePropertyKey, Border.BorderBrushProperty },
                { ShapePropertyKeys.FillPropertyKey, Border.BackgroundProperty },
                { ShapePropertyKeys.StrokeThicknessPropertyKey, Border.BorderThicknessProperty },
                { ShapePropertyKeys.ZIndexPropertyKey, Panel.ZIndexProperty },
                { ShapePropertyKeys.VisibilityPropertyKey, FrameworkElement.VisibilityProperty },
            };
        }

        internal XamlRectangle()
        {
            this.xamlRectangle = new Border();
        }

        /// <summary>
        /// The wrapped element, created once in the constructor and returned both as the shape and
        /// as the dependency object.
        /// </summary>
        readonly Border xamlRectangle;

        #region IXamlShape Members

        UIElement IXamlShape.Shape
        {
            get
            {
                return this.xamlRectangle;
            }
        }

        public override DependencyObject DependencyObject
        {
            get
            {
                return this.xamlRectangle;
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
                // An equal slot is ignored, so the Border is not repositioned or resized
                // needlessly.
                if (this.layoutSlot == value)
                {
                    return;
                }

                this.layoutSlot = value;
                this.OnLayoutSlotChanged(this.layoutSlot);
            }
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
                // Object.Equals also treats two nulls as equal, so repeated null assignments skip
                // the update.
                if (Object.Equals(this.dataPoint, value))
                {
                    return;
                }

                this.dataPoint = value;
                this.OnDataPointChanged(this.dataPoint);
            }
        }

        public Brush Stroke
        {
            get
            {
                return this.xamlRectangle.BorderBrush;
            }
            set
            {
                this.xamlRectangle.BorderBrush = value;
            }
        }

        /// <summary>
        /// Throws on every access because a Border has no dash array; the same holds for the other
        /// stroke styling properties through StrokeStartLineCap.
        /// </summary>
        public DoubleCollection StrokeDashArray
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public PenLineCap StrokeDashCap
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public double StrokeDashOffset
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public double StrokeMiterLimit
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public PenLineCap StrokeEndLineCap
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public PenLineJoin StrokeLineJoin
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public PenLineCap StrokeStartLineCap
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The setter applies one value to all four sides, while the getter averages the sides
        /// through GetStrokeFromThickness.
        /// </summary>
        public double StrokeThickness
        {
            get
            {
                return GetStrokeFromThickness(this.xamlRectangle.BorderThickness);
            }
            set
            {
                this.xamlRectangle.BorderThickness = new Thickness(value);
            }
        }

        public Brush Fill
        {
            get
            {
                return this.xamlRectangle.Background;
            }
            set
            {
                this.xamlRectangle.Background = value;
            }
        }

        public Style Style
        {
            get
            {
                return this.xamlRectangle.Style;
            }
            set
            {
                this.xamlRectangle.Style = value;
            }
        }

        public Visibility Visibility
        {
            get
            {
                return this.xamlRectangle.Visibility;
            }
            set
            {
                this.xamlRectangle.Visibility = value;
            }
        }

        /// <summary>
        /// Z order is kept as the Panel.ZIndex attached value on the Border.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return Panel.GetZIndex(this.xamlRectangle);
            }
            set
            {
                Panel.SetZIndex(this.xamlRectangle, value);
            }
        }

        /// <summary>
        /// Nothing to prepare, because all layout is applied when the slot is set.
        /// </summary>
        public virtual void PrepareForArrange()
        {
        }

        #endregion

        /// <summary>
        /// Averages the four sides: Left 1, Top 2, Right 3 and Bottom 2 give 8 / 4 = 2. A uniform
        /// thickness reads back unchanged.
        /// </summary>
        internal static double GetStrokeFromThickness(Thickness thickness)
        {
            return (thickness.Bottom + thickness.Left + thickness.Right + thickness.Top) / 4d;
        }

        #region XamlDependencyObject Members

        /// <summary>
        /// Moves and resizes the Border on each call. There is no size check as in XamlEllipse,
        /// since the LayoutSlot setter already filters out equal slots.
        /// </summary>
        protected void OnLayoutSlotChanged(RadRect newLayoutSlot)
        {
            Canvas.SetLeft(this.xamlRectangle, newLayoutSlot.X);
            Canvas.SetTop(this.xamlRectangle, newLayoutSlot.Y);
            this.xamlRectangle.Width = newLayoutSlot.Width;
            this.xamlRectangle.Height = newLayoutSlot.Height;
        }
 
        /// <summary>
        /// Setting DataContext lets bindings in a Border style read the point, and Tag holds it as
        /// well.
        /// </summary>
        protected void OnDataPointChanged(DataPoint newDataPoint)
        {
            this.xamlRectangle.DataContext = newDataPoint;
            this.xamlRectangle.Tag = newDataPoint;
        }

        /// <summary>
        /// Returns null for keys with no Border counterpart, such as the dash-array key.
        /// </summary>
        protected override DependencyProperty GetDependencyPropertyByKey(int key)
        {
            DependencyProperty property;
            if (!XamlRectangle.propertyMatchDict.TryGetValue(key, out property))
            {
                property = null;
            }

            return property;
        }

        #endregion
    }
}
