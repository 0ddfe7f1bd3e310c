/*
 * Toolbar wrapper whose DropDownButtonElement returns the first RadRibbonDropDownButton found
 * inside it, searching again on every read.
 */
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public class QuickAccessToolBar : RadToolBar
    {
        public QuickAccessToolBar() : base() { }

        public RadRibbonDropDownButton DropDownButtonElement
        {
            get{return Find.ByType<RadRibbonDropDownButton>();}
        }

    }
}
