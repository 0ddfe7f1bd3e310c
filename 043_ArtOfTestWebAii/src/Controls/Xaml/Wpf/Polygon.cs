/*
 * Wraps a polygon shape for automation, adding its point list and fill rule to the stroke and fill
 * properties inherited from Shape.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Polygon : Shape
    {
        public Polygon()
        {
        }

        #region [ Properties ]


        /// <summary>
        /// Carries DataMember, so it takes part in data contract serialization; the getter casts
        /// the fetched value to List&lt;Point&gt;, so a null value gives null.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<Point> Points
        {
            get { return (System.Collections.Generic.List<Point>)GetProperty(PointsProperty); }
            set { SetProperty(PointsProperty, value); }
        }

        public FillRule FillRule
        {
            // FillRule is unboxed as an enum, so a null value would throw.
            get { return (FillRule)GetProperty(FillRuleProperty); }
            set { SetProperty(FillRuleProperty, value); }
        }

        #endregion

        public static AutomationProperty PointsProperty = new AutomationProperty("Points", typeof(System.Collections.Generic.List<Point>));
        public static AutomationProperty FillRuleProperty = new AutomationProperty("FillRule", typeof(FillRule));
        public override string GetRealType()
        {
            // Overrides Shape's type name with the WPF Polygon type.
            return "System.Windows.Shapes.Polygon, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
