using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Base wrapper of the elements that draw around a single child.
    /// </summary>
    public class Decorator : WpfTestElement
    {
        public Decorator()
            : base()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.Decorator, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
