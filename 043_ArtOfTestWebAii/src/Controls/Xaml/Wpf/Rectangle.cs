using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF rectangle shape.
    /// </summary>
    public class Rectangle : Shape
    {
        public Rectangle()
            : base()
        {
        }

        public static AutomationProperty RadiusXProperty = new AutomationProperty("RadiusX", typeof(double));
        public static AutomationProperty RadiusYProperty = new AutomationProperty("RadiusY", typeof(double));

        public double RadiusX
        {
            get { return (double)GetProperty(RadiusXProperty); }
            set { SetProperty(RadiusXProperty, value); }
        }

        public double RadiusY
        {
            get { return (double)GetProperty(RadiusYProperty); }
            set { SetProperty(RadiusYProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Shapes.Rectangle, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
