using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadInput
{
    /// <summary>
    /// Groups the RadInput translators under one entry with its own icon.
    /// </summary>
    public class InputTranslatorGroup : Common.RadTranslatorGroup
    {
        #region Public Properties

        /// <summary>
        /// Gets the icon to use for this Translator.
        /// For best size, use 16 X 16 images.
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            // Loaded from the assembly resources; 16 by 16 images fit best.
            get {return Telerik.Web.UI.Translators.Properties.Resources.Input;}
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Ovverriden method that loads
        /// locators and their translator that this
        /// translator group is responsible for.
        /// </summary>
        public override void LoadLocators()
        {
            // Add default locators
            Translators.Add(new InputTranslator());
        }

        #endregion
    }
}
