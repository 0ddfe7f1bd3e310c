/*
 * Groups the RadComboBox translators under one control name and icon. LoadLocators adds a combo
 * box translator and an item translator. The item translator lists the combo box translator as its
 * parent locator, so this group holds both sides of that link.
 */
using System.CodeDom;

using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.CodeGeneration;

using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Design.Translators.Xaml.Input.ComboBox;
using System.Drawing;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
    public class ComboBoxTranslatorGroup : RadControlTranslatorGroup
    {
        public override string ControlName
        {
            get
            {
                return "RadComboBox";
            }
        }

        public override Image IdentifyIcon
        {
            get
            {
                // The icon comes from the assembly's embedded resources.
                return Properties.Resources.ComboBox;
            }
        }

        public override void LoadLocators()
        {
            // The combo box translator is added first and the item translator second. Each call to
            // LoadLocators adds new instances of both.
            Translators.Add(new ComboBoxTranslator());
            Translators.Add(new ComboBoxItemTranslator());
        }
    }
}
