/*
 * Groups the masked input translators under the name RadMaskedInput with a shared icon;
 * LoadLocators adds the one MaskedInputTranslator to the group's Translators collection.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.MaskedInput
{
    using System.Drawing;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;


    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    /// <summary>
    /// The translation logic that will be used for array of controls.
    /// </summary>
    public class MaskedInputTranslatorGroup : RadControlTranslatorGroup
    {
        #region Overides

        public override string ControlName
        {
            get { return "RadMaskedInput"; }
        }

        /// <summary>
        /// Identify icon for the group translators.
        /// </summary>
        public override Image IdentifyIcon
        {
            // The icon comes from the project's Controls resource.
            get { return Resources.Controls; }
        }

        public override void LoadLocators()
        {
            // Each call adds one new translator instance.
            Translators.Add(new MaskedInputTranslator());
        }

        #endregion
    }
}
