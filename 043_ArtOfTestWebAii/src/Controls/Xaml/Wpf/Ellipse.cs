using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF ellipse shape.
    /// </summary>
    public class Ellipse : Shape
    {
        public Ellipse()
            : base()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Shapes.Ellipse, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
