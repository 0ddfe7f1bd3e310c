using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF path shape.
    /// </summary>
    public class Path : Shape
    {
        public Path()
            : base()
        {
        }

        public static AutomationProperty DataProperty = new AutomationProperty("Data", typeof(Geometry));

        public Geometry Data
        {
            get { return (Geometry)GetProperty(DataProperty); }
            set { SetProperty(DataProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Shapes.Path, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
