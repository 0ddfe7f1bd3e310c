/*
 * Groups the watermark text box translator under the control name "RadWaterMarkTextBox", with the
 * WatermarkTextbox image from the resources as its icon. LoadLocators registers a single
 * WatermarkTextBoxTranslator.
 */
using System.Drawing;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.WatermarkTextBox
{
    /// <summary>
    /// RadWatermarkTextBox Translator Group Implementation
    /// </summary>
    public class RadWaterMarkTextBoxTranslatorGroup : RadControlTranslatorGroup
    {
        #region Properties

        /// <summary>
        /// RadControlName.
        /// </summary>
        public override string ControlName
        {
            get { return "RadWaterMarkTextBox"; }
        }

        /// <summary>
        /// IdentifyIcon.
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.WatermarkTextbox;
            }
        }
        #endregion        

        #region Functions
        //Methods    
        /// <summary>
        /// LoadLocator.
        /// </summary>
        public override void LoadLocators()
        {
            // The group's only translator; its ParentLocators tie it to date-time picker and
            // auto-complete box translators.
            Translators.Add(new WatermarkTextBoxTranslator());
        }

        #endregion
    }
}
