using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF border.
    /// </summary>
    public class Border : Decorator
    {
        public Border()
            : base()
        {
        }

        public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));

        public Brush Background
        {
            get { return (Brush)GetProperty(BackgroundProperty); }
            set { SetProperty(BackgroundProperty, value); }
        }

        public static AutomationProperty BorderBrushProperty = new AutomationProperty("BorderBrush", typeof(Brush));

        public Brush BorderBrush
        {
            get { return (Brush)GetProperty(BorderBrushProperty); }
            set { SetProperty(BorderBrushProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.Border, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
