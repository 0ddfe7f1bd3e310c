using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF line shape, from (X1, Y1) to (X2, Y2).
    /// </summary>
    public class Line : Shape
    {
        public Line()
            : base()
        {
        }

        public static AutomationProperty X1Property = new AutomationProperty("X1", typeof(double));
        public static AutomationProperty Y1Property = new AutomationProperty("Y1", typeof(double));
        public static AutomationProperty X2Property = new AutomationProperty("X2", typeof(double));
        public static AutomationProperty Y2Property = new AutomationProperty("Y2", typeof(double));

        public double X1
        {
            get { return (double)GetProperty(X1Property); }
            set { SetProperty(X1Property, value); }
        }

        public double Y1
        {
            get { return (double)GetProperty(Y1Property); }
            set { SetProperty(Y1Property, value); }
        }

        public double X2
        {
            get { return (double)GetProperty(X2Property); }
            set { SetProperty(X2Property, value); }
        }

        public double Y2
        {
            get { return (double)GetProperty(Y2Property); }
            set { SetProperty(Y2Property, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Shapes.Line, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
