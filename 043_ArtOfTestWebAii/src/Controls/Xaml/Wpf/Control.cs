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

        public override string GetRealType()
        {
            return "System.Windows.Controls.Control, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
