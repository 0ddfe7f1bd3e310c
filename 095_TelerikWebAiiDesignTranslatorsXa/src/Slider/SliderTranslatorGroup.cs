/*
 * Groups slider translation under the "RadSlider" name, using the slider icon from the assembly
 * resources. LoadLocators registers one SliderTranslator, which handles recording and lists the
 * verifications.
 */
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Slider
{
    public class SliderTranslatorGroup : RadControlTranslatorGroup
    {
        #region Overrides

        public override string ControlName
        {
            get
            {
                return "RadSlider";
            }
        }

        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Slider;
            }
        }
 
        #endregion

        #region Overrides

        public override void LoadLocators()
        {
            Translators.Add(new SliderTranslator());
        }

        #endregion
    }
}
