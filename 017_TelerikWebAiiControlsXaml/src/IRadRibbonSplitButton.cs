/*
 * Contract for a ribbon split button. It extends the Telerik split button with a read-only
 * split-text flag, settable auto-size and middle-button-text flags, and two text values;
 * RadRibbonSplitButton implements it.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadRibbonSplitButton : IRadSplitButton, ArtOfTest.WebAii.Controls.Xaml.IContentControl, ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        bool SplitText { get; }

        bool IsAutoSize { get; set; }

        bool IsTextInMiddleButton { get; set; }

        string Text1 { get; }

        string Text2 { get; }
    }
}
