using System;
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Proxy for a canvas panel; it adds no properties to Panel, only its own runtime type name.
    /// </summary>
    public class Canvas : Panel
    {
        public Canvas()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.Canvas, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
