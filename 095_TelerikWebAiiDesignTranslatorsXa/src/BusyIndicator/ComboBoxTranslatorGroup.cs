/*
 * Registers busy indicator support with the designer. It supplies the control name and
 * identification icon, and LoadLocators adds the one translator this group holds.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BusyIndicator
{
    using System.Drawing;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;

    public class ComboBoxTranslatorGroup : RadControlTranslatorGroup
    {
        #region Properties

        public override string ControlName
        {
            get
            {
                return "RadBusyIndicator";
            }
        }

        public override Image IdentifyIcon
        {
            get
            {
                return Resources.BusyIndicator;
            }
        }

        #endregion

        #region Methods

        public override void LoadLocators()
        {
            // Each call appends a new BusyIndicatorTranslator instance to the group's Translators
            // collection.
            this.Translators.Add(new BusyIndicatorTranslator());
        }

        #endregion
    }
}
