/*
 * Contract for a ribbon radio button: a Telerik radio toggle button with an added auto-size flag
 * and two text values.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadRibbonRadioButton : IRadRadioButton, IRadToggleButton, ArtOfTest.WebAii.Controls.Xaml.IToggleButton, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        bool IsAutoSize { get; }

        string Text1 { get; }

        string Text2 { get; }
    }
}
