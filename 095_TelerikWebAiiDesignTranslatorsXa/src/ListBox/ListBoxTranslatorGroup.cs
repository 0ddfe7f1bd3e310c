/*
 * Gathers the RadListBox translators under the name "RadListBox" with the list box icon from the
 * project resources. LoadLocators adds four translators in this order: list box, list box item,
 * auto-complete box, and virtualizing stack panel.
 */
using ArtOfTest.Common.Design.Extensibility;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.ListBox
{
    public class ListBoxTranslatorGroup : RadControlTranslatorGroup
    {
        public override string ControlName
        {
            get { return "RadListBox"; }
        }


        public override Image IdentifyIcon
        {
            get
            {
                return Resources.ListBox;
            }
        }



        public override void LoadLocators()
        {
            Translators.Add(new ListBoxTranslator());
            Translators.Add(new ListBoxItemTranslator());
            Translators.Add(new AutoCompleteBox.AutoCompleteBoxTranslator());
            Translators.Add(new ListBoxVirtualizingStackPanelTranslator());
        }
    }

}
