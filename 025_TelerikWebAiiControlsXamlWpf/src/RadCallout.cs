/*
 * Content-control automation wrapper exposed through IRadCallout, adding no members of its own.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.TestTemplates;

    public class RadCallout : ContentControl, IRadCallout
    {
    }
}
