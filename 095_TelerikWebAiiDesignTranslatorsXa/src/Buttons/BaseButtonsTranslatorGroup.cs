/*
 * Groups the plain, radio and toggle button translators under one named entry with an icon and a
 * sort position of 4. LoadLocators appends the three translators to Translators on every call.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    public class BaseButtonsTranslatorGroup : RadControlTranslatorGroup
    {
        public override string ControlName
        {
            get { return "RadButtons Base"; }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            get { return Properties.Resources.Buttons; }
        }

        public override int Order
        {
            get { return 4; }
        }

        public override void LoadLocators()
        {
            Translators.Add(new ButtonTranslator());
            Translators.Add(new RadioButtonTranslator());
            Translators.Add(new ToggleButtonTranslator());
        }
    }
}
