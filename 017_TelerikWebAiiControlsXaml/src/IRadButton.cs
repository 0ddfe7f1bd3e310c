using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadButton control.
    /// </summary>
    public interface IRadButton : IButton, IButtonBase, IContentControl, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// Interface that represents a RadToggleButton control.
    /// </summary>
    public interface IRadToggleButton : IToggleButton, IButtonBase, IContentControl, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// Interface that represents a RadRadioButton control.
    /// </summary>
    public interface IRadRadioButton : IRadToggleButton, IRadioButton
    {
    }
}
