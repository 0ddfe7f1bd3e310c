/*
 * Shape whose visual settings are stored by integer key in FastDependencyObject and can come from
 * a WPF Style or from direct assignment. ApplyStyle maps each Setter's dependency property to a
 * key through a fixed table and stores its value as a style value, and RemoveStyle later sets
 * those style values back to null. Frequently read brushes and numbers are kept in cache fields
 * that OnPropertyChanged refreshes, while the less frequent stroke options are read from the store
 * on each access with fixed defaults. Layout slot and data point changes go to virtual hooks that
 * bitmap subclasses override.
 */
namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Telerik.Charting;


    internal class StyleableShape : FastDependencyObject, IShape
    {
        /// <summary>
        /// Setters for dependency properties not in this table are ignored by ApplyStyle and
        /// RemoveStyle.
        /// </summary>
        private static readonly Dictionary<DependencyProperty, int> propertyMatchDict = new Dictionary<DependencyProperty, int>
        {
            {Shape.StrokeProperty, ShapePropertyKeys.StrokePropertyKey},
            {Shape.FillProperty, ShapePropertyKeys.FillPropertyKey},
            {Shape.StrokeDashArrayProperty, ShapePropertyKeys.StrokeDashArrayPropertyKey},
            {Shape.StrokeDashCapProperty, ShapePropertyKeys.StrokeDashCapPropertyKey},
            {Shape.StrokeStartLineCapProperty, ShapePropertyKeys.StrokeStartLineCapPropertyKey},
            {Shape.StrokeEndLineCapProperty, ShapePropertyKeys.StrokeEndLineCapPropertyKey},
            {Shape.StrokeLineJoinProperty, ShapePropertyKeys.StrokeLineJoinPropertyKey},
            {Shape.StrokeDashOffsetProperty, ShapePropertyKeys.StrokeDashOffsetPropertyKey},
            {Shape.StrokeMiterLimitProperty,ShapePropertyKeys.StrokeMiterLimitPropertyKey},
            {Shape.StrokeThicknessProperty, ShapePropertyKeys.StrokeThicknessPropertyKey},
            {Panel.ZIndexProperty, ShapePropertyKeys.ZIndexPropertyKey},
            {UIElement.VisibilityProperty, ShapePropertyKeys.VisibilityPropertyKey},
            {OhlcShape.UpStrokeProperty, ShapePropertyKeys.UpStrokePropertyKey},
            {OhlcShape.DownStrokeProperty, ShapePropertyKeys.DownStrokePropertyKey},
            {Candlestick.UpFillProperty, ShapePropertyKeys.UpFillPropertyKey},
            {Candlestick.DownFillProperty, ShapePropertyKeys.DownFillPropertyKey},
        };

        private RadRect layoutSlot;
        private DataPoint dataPoint;
        private Style style;

        /// <summary>
        /// Starts at 1 to match the fallback used when the thickness value becomes null.
        /// </summary>
        private double strokeThicknessCache = 1;
        private Brush strokeCache;
        private Brush fillCache;
        private Visibility visibilityCache;
        private int zIndexCache;

        public RadRect LayoutSlot
        {
            get
            {
                return this.layoutSlot;
            }
            // Assigning an equal rectangle does not call OnLayoutSlotChanged, so derived geometry
            // is recomputed only on real changes.
            set
            {
                if (this.layoutSlot == value)
                {
                    return;
                }

                this.layoutSlot = value;
                this.OnLayoutSlotChanged(this.layoutSlot);
            }
        }

        public DataPoint DataPoint
        {
            get
            {
                return this.dataPoint;
            }
            set
            {
                if (object.Equals(this.dataPoint, value))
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
                return this.strokeCache;
            }
            // The value is stored even when equal to the cache; only the notification is skipped.
            set
            {
                this.SetValue(ShapePropertyKeys.StrokePropertyKey, value, !object.Equals(this.strokeCache, value));
            }
        }

        /// <summary>
        /// Not cached: each read goes through GetTypedValue, and a missing or null value returns
        /// null.
        /// </summary>
        public DoubleCollection StrokeDashArray
        {
            get
            {
                return this.GetTypedValue<DoubleCollection>(ShapePropertyKeys.StrokeDashArrayPropertyKey, null);
            }
            set
            {
                this.SetValue(ShapePropertyKeys.StrokeDashArrayPropertyKey, value);
            }
        }

        public PenLineCap StrokeDashCap
        {
            get
            {
                return this.GetTypedValue(ShapePropertyKeys.StrokeDashCapPropertyKey, PenLineCap.Flat);
            }
            set
            {
                this.SetValue(ShapePropertyKeys.StrokeDashCapPropertyKey, value);
            }
        }

        public double StrokeDashOffset
        {
            get
            {
                return this.GetTypedValue(ShapePropertyKeys.StrokeDashOffsetPropertyKey, 0d);
            }
            set
            {
                this.SetValue(ShapePropertyKeys.StrokeDashOffsetPropertyKey, value);
            }
        }

        /// <summary>
        /// Defaults to 10 when nothing is stored. A stored value must be a boxed double, or the
        /// unboxing cast throws.
        /// </summary>
        public double StrokeMiterLimit
        {
            get
            {
                return this.GetTypedValue(ShapePropertyKeys.StrokeMiterLimitPropertyKey, 10d);
            }
            set
            {
                this.SetValue(ShapePropertyKeys.StrokeMiterLimitPropertyKey, value);
            }
        }

        public PenLineCap StrokeEndLineCap
        {
            get
            {
                return this.GetTypedValue(ShapePropertyKeys.StrokeEndLineCapPropertyKey, PenLineCap.Flat);
            }
            set
            {
                this.SetValue(ShapePropertyKeys.StrokeEndLineCapPropertyKey, value);
            }
        }

        public PenLineJoin StrokeLineJoin
        {
            get
            {
                return this.GetTypedValue(ShapePropertyKeys.StrokeLineJoinPropertyKey, PenLineJoin.Miter);
            }
            set
            {
                this.SetValue(ShapePropertyKeys.StrokeLineJoinPropertyKey, value);
            }
        }

        public PenLineCap StrokeStartLineCap
        {
            get
            {
                return this.GetTypedValue(ShapePropertyKeys.StrokeStartLineCapPropertyKey, PenLineCap.Flat);
            }
            set
            {
                this.SetValue(ShapePropertyKeys.StrokeStartLineCapPropertyKey, value);
            }
        }

        public double StrokeThickness
        {
            get
            {
                return this.strokeThicknessCache;
            }
            // Compares with the cached value, so setting 1 on a new shape stores a local value but
            // sends no notification.
            set
            {
                this.SetValue(ShapePropertyKeys.StrokeThicknessPropertyKey, value, this.strokeThicknessCache != value);
            }
        }

        public Brush Fill
        {
            get
            {
                return this.fillCache;
            }
            set
            {
                this.SetValue(ShapePropertyKeys.FillPropertyKey, value, !object.Equals(this.fillCache, value));
            }
        }

        public int ZIndex
        {
            get
            {
                return this.zIndexCache;
            }
            set
            {
                this.SetValue(ShapePropertyKeys.ZIndexPropertyKey, value, this.zIndexCache != value);
            }
        }

        public Visibility Visibility
        {
            get
            {
                return this.visibilityCache;
            }
            set
            {
                this.SetValue(ShapePropertyKeys.VisibilityPropertyKey, value, this.visibilityCache != value);
            }
        }

        public Style Style
        {
            get
            {
                return style;
            }
            // The old style is removed before the new one is applied, so properties set only by
            // the old style lose their style values. Local values stay in force through the swap.
            set
            {
                if (object.Equals(this.style, value))
                {
                    return;
                }
                if (this.style != null)
                {
                    this.RemoveStyle(this.style);
                }
                this.style = value;
                if (style != null)
                {
                    this.ApplyStyle(this.style);
                }
            }
        }

        public virtual void PrepareForArrange()
        {
        }

        protected virtual void OnDataPointChanged(DataPoint newDataPoint)
        {
        }
        
        protected virtual void OnLayoutSlotChanged(RadRect newLayoutSlot)
        {
        }

        /// <summary>
        /// Each mapped setter becomes a style value through SetValueFromStyle, so it is visible
        /// only where no local value is set. Null setters and unmapped properties are skipped.
        /// </summary>
        protected virtual void ApplyStyle(Style newStyle)
        {
            foreach (Setter setter in newStyle.Setters)
            {
                if (setter != null)
                {
                    var key = this.GetPropertyKeyByDependencyProperty(setter.Property);
                    if (key != -1)
                    {
                        this.SetValueFromStyle(key, setter.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the style value to null for each property the old style mapped, rather than
        /// removing the entry, so a local value set earlier keeps its effect.
        /// </summary>
        protected virtual void RemoveStyle(Style oldStyle)
        {
            foreach (Setter setter in oldStyle.Setters)
            {
                if (setter != null)
                {
                    var key = this.GetPropertyKeyByDependencyProperty(setter.Property);
                    if (key != -1)
                    {
                        this.SetValueFromStyle(key, null);
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 for unmapped properties; callers treat -1 as "ignore".
        /// </summary>
        protected virtual int GetPropertyKeyByDependencyProperty(DependencyProperty property)
        {
            int result;
            if (!propertyMatchDict.TryGetValue(property, out result))
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Null means neither a local nor a style value is left. Thickness then falls back to 1,
        /// visibility to Visible and z-index to 0, while the brushes become null.
        /// </summary>
        protected override void OnPropertyChanged(int propertyKey, object value)
        {
            base.OnPropertyChanged(propertyKey, value);

            if (propertyKey == ShapePropertyKeys.StrokePropertyKey)
            {
                this.strokeCache = (Brush)value;
            }
            else if (propertyKey == ShapePropertyKeys.FillPropertyKey)
            {
                this.fillCache = (Brush)value;
            }
            else if (propertyKey == ShapePropertyKeys.StrokeThicknessPropertyKey)
            {
                this.strokeThicknessCache = value != null ? (double)value : 1;
            }
            else if (propertyKey == ShapePropertyKeys.VisibilityPropertyKey)
            {
                this.visibilityCache = value != null ? (Visibility)value : Visibility.Visible;
            }
            else if (propertyKey == ShapePropertyKeys.ZIndexPropertyKey)
            {
                this.zIndexCache = value != null ? (int)value : 0;
            }
        }
    }
}
