using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.RibbonBar
{
    /// <summary>
    /// Represents a control of type RadRibbonDropDownButton.
    /// </summary>
    public class RadRibbonDropDownButton : RadDropDownButton, IRadRibbonDropDownButton
    {
    }
}
