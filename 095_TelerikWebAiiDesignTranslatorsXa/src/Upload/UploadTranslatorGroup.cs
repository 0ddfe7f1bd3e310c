namespace Telerik.WebAii.Design.Translators.Xaml.Upload
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using Telerik.WebAii.Controls.Xaml;

    /// <summary>
    /// Groups the translators for the upload control and its items under one entry.
    /// </summary>
    public class UploadTranslatorGroup : RadControlTranslatorGroup
    {
        #region Properties

        /// <summary>
        /// Gets the name of a single control this translator will represnt.
        /// </summary>
        public override string ControlName
        {
            // The name of the single control this group stands for.
            get { return "RadUpload"; }
        }

        /// <summary>
        /// This will be displayed in the "Add Translator" dialog box list.
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            get { return Resources.Upload; }
        }

        /// <summary>
        /// Returns the enumeration value "XamlControl"
        /// </summary>
        public override ArtOfTest.Common.TechnologyType TechnologyType
        {
            // Marks these translators as working on XAML controls.
            get { return TechnologyType.Xaml; }
        }

        #endregion
        /// <summary>
        /// Loads all translators into the translators property.
        /// This method is usually called by our engine on the
        /// following design mode events:
        /// 
        /// 1. Add translator.
        /// 2. Remove translator.
        /// 3. When locators file is changed on file system and it is reloaded by our system.
        /// 4. On initial load.
        /// 
        /// Therefore, if you would like to do any form of customization in this function,
        /// make sure to save any customizations into variables that you can later use in LoadLocators.
        /// </summary>
        public override void LoadLocators()
        {
            // Runs on every reload, so it adds fresh translators each time.
            Translators.Add(new UploadTranslator());
            // The item translator names UploadTranslator as its parent locator, so the two are
            // registered together.
            Translators.Add(new UploadItemTranslator());
        }
    }
}
