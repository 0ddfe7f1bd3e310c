/*
 * Extends IRadButton with five ribbon view button properties: a plain button, a toggle button, a
 * split button, a drop-down button and a radio button.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadButtonGroupItem : IRadButton
    {
        IRadRIbbonViewButton RadRibbonButton { get; }

        IRadRibbonViewToggleButton RadRibbonToggleButton { get; }

        IRadRibbonViewSplitButton RadRibbonSplitButton { get; }

        IRadRibbonViewDropDownButton RadRibbonDropDownButton { get; }

        IRadRibbonViewRadioButton RadRibbonRadioButton { get; }
    }
}
