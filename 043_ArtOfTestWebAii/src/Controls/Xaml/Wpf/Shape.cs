/*
 * Base wrapper for shape elements, exposing stretch, fill and stroke brushes and the stroke
 * geometry settings. Each property is a thin pair of GetProperty and SetProperty calls keyed by a
 * static AutomationProperty whose name and type match the property. Polygon and Polyline extend it
 * with their points and fill rule. GetRealType here reports the general Shape type, and those
 * subclasses override it with their own.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Shape : WpfTestElement
    {
        public Shape()
        {
        }

        #region [ Properties ]


        /// <summary>
        /// Value-typed getters such as this enum are unboxed by their cast, so a null result would
        /// throw; the Brush getters below pass null through.
        /// </summary>
        public Stretch Stretch
        {
            get { return (Stretch)GetProperty(StretchProperty); }
            set { SetProperty(StretchProperty, value); }
        }

        public Brush Fill
        {
            get { return (Brush)GetProperty(FillProperty); }
            set { SetProperty(FillProperty, value); }
        }

        public Brush Stroke
        {
            get { return (Brush)GetProperty(StrokeProperty); }
            set { SetProperty(StrokeProperty, value); }
        }

        /// <summary>
        /// StrokeThickness, StrokeMiterLimit and StrokeDashOffset are unboxed as double, so the
        /// stored value must be a boxed double; a boxed int, for example, would throw
        /// InvalidCastException.
        /// </summary>
        public double StrokeThickness
        {
            get { return (double)GetProperty(StrokeThicknessProperty); }
            set { SetProperty(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Start, end and dash caps are three separate settings, each with its own descriptor.
        /// </summary>
        public PenLineCap StrokeStartLineCap
        {
            get { return (PenLineCap)GetProperty(StrokeStartLineCapProperty); }
            set { SetProperty(StrokeStartLineCapProperty, value); }
        }

        public PenLineCap StrokeEndLineCap
        {
            get { return (PenLineCap)GetProperty(StrokeEndLineCapProperty); }
            set { SetProperty(StrokeEndLineCapProperty, value); }
        }

        public PenLineCap StrokeDashCap
        {
            get { return (PenLineCap)GetProperty(StrokeDashCapProperty); }
            set { SetProperty(StrokeDashCapProperty, value); }
        }

        public PenLineJoin StrokeLineJoin
        {
            get { return (PenLineJoin)GetProperty(StrokeLineJoinProperty); }
            set { SetProperty(StrokeLineJoinProperty, value); }
        }

        public double StrokeMiterLimit
        {
            get { return (double)GetProperty(StrokeMiterLimitProperty); }
            set { SetProperty(StrokeMiterLimitProperty, value); }
        }

        public double StrokeDashOffset
        {
            get { return (double)GetProperty(StrokeDashOffsetProperty); }
            set { SetProperty(StrokeDashOffsetProperty, value); }
        }

        #endregion

        /// <summary>
        /// Ten descriptors, one for each property above, each pairing the property name with its
        /// declared type.
        /// </summary>
        public static AutomationProperty StretchProperty = new AutomationProperty("Stretch", typeof(Stretch));
        public static AutomationProperty FillProperty = new AutomationProperty("Fill", typeof(Brush));
        public static AutomationProperty StrokeProperty = new AutomationProperty("Stroke", typeof(Brush));
        public static AutomationProperty StrokeThicknessProperty = new AutomationProperty("StrokeThickness", typeof(double));
        public static AutomationProperty StrokeStartLineCapProperty = new AutomationProperty("StrokeStartLineCap", typeof(PenLineCap));
        public static AutomationProperty StrokeEndLineCapProperty = new AutomationProperty("StrokeEndLineCap", typeof(PenLineCap));
        public static AutomationProperty StrokeDashCapProperty = new AutomationProperty("StrokeDashCap", typeof(PenLineCap));
        public static AutomationProperty StrokeLineJoinProperty = new AutomationProperty("StrokeLineJoin", typeof(PenLineJoin));
        public static AutomationProperty StrokeMiterLimitProperty = new AutomationProperty("StrokeMiterLimit", typeof(double));
        public static AutomationProperty StrokeDashOffsetProperty = new AutomationProperty("StrokeDashOffset", typeof(double));
        /// <summary>
        /// Overridden by Polygon and Polyline, which report their own type names.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Shapes.Shape, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
