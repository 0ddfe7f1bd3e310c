/*
 * Property grid field contract exposing its nested properties toggle button, a text block label, a
 * single edit label, its editor element, and settable expanded and selected flags.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;
using System.Windows.Automation;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IPropertyGridField : IContentControl
    {
        IRadToggleButton NestedPropertiesButton { get; }

        ITextBlock FieldLabelN { get; }

        IFrameworkElement SingleEditLabel { get; }

        bool IsExpanded { get; set; }

        bool IsSelected { get; set; }

        IFrameworkElement Editor { get; }
    }
}
