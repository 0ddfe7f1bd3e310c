using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of the element that shows the content of a content control inside its template.
    /// </summary>
    public class ContentPresenter : WpfTestElement
    {
        public ContentPresenter()
            : base()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.ContentPresenter, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
