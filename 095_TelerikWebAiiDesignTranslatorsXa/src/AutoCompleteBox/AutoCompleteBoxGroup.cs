/*
 * Registers the autocomplete box under the control name "RadAutoCompleteBox" with its icon.
 * LoadLocators adds the box translator before the item translator, whose ParentLocators names the
 * box translator as its parent.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Xaml.Properties;
using System.Windows.Forms;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox
{
    public class AutoCompleteBoxGroup : RadControlTranslatorGroup
    {
        public override string ControlName
        {
            get { return "RadAutoCompleteBox"; }
        }
        public override Image IdentifyIcon
        {
            get { return Resources.AutoCompleteBox; }
        }

        public override void LoadLocators()
        {
            this.Translators.Add(new AutoCompleteBoxTranslator());
            this.Translators.Add(new AutoCompleteBoxItemTranslator());
        }
    }
}
