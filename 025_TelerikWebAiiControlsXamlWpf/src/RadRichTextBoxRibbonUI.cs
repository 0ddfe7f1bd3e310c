/*
 * A distinct type that adds nothing to RadRibbonView and inherits all of its lookups and caching.
 */
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadRichTextBoxRibbonUI : RadRibbonView
    {
        public RadRichTextBoxRibbonUI() : base() { }
    }
}
