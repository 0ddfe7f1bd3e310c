/*
 * Contract for a ribbon bar wrapper: it reports the minimized state, exposes the application
 * button, help button and groups, and can toggle the application menu or select a tab by index.
 */
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadRibbonBar : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        bool IsMinimized { get; }

        IRadRibbonDropDownButton ApplicationButtonElement { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement HelpButtonElement { get; }

        IList<IRadRibbonGroup> RibbonGroupElements { get; }

        void ToggleApplicationMenu();

        void SelectTab(int index);
    }
}
