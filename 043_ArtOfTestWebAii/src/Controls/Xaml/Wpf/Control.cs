using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Base wrapper of the WPF controls that take input and have a template.
    /// </summary>
    public class Control : WpfTestElement, IControl
    {
        public Control()
            : base()
        {
        }

        public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));
        public static AutomationProperty BorderBrushProperty = new AutomationProperty("BorderBrush", typeof(Brush));
        public static AutomationProperty BorderThicknessProperty = new AutomationProperty("BorderThickness", typeof(ArtOfTest.WebAii.Silverlight.UI.Thickness));
        public static AutomationProperty ForegroundProperty = new AutomationProperty("Foreground", typeof(Brush));

        public Brush Background
        {
            get { return (Brush)GetProperty(BackgroundProperty); }
            set { SetProperty(BackgroundProperty, value); }
        }

        public Brush BorderBrush
        {
            get { return (Brush)GetProperty(BorderBrushProperty); }
            set { SetProperty(BorderBrushProperty, value); }
        }

        /// <summary>
        /// Read as the Silverlight object model's Thickness, which the WPF wrappers take it as.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Thickness BorderThickness
        {
            get { return (ArtOfTest.WebAii.Silverlight.UI.Thickness)GetProperty(BorderThicknessProperty); }
            set { SetProperty(BorderThicknessProperty, value); }
        }

        public Brush Foreground
        {
            get { return (Brush)GetProperty(ForegroundProperty); }
            set { SetProperty(ForegroundProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.Control, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
