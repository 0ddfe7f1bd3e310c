/*
 * Contract for a ribbon button, which adds two text values, Text1 and Text2, to the Telerik button
 * contract.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadRibbonButton : IRadButton, ArtOfTest.WebAii.Controls.Xaml.IButton, ArtOfTest.WebAii.Controls.Xaml.IButtonBase, ArtOfTest.WebAii.Controls.Xaml.IContentControl, ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        string Text1 { get; }

        string Text2 { get; }
    }
}
