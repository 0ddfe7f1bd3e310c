namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Translation;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using Telerik.WebAii.Design.Translators.Html.Properties;

    /// <summary>
    /// Translator group containing rules to identify all RadRating controls on the page and map user actions to domain-specific actions.
    /// </summary>
    public class RatingTranslatorGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Gets the icon image to use for identification of the translator group.
        /// </summary>
        /// <value>A System.Drawing.Image instance.</value>
        public override System.Drawing.Image IdentifyIcon
        {
            // Icon shown to identify the rating translator group.
            get { return Resources.Rating; }
        }

        /// <summary>
        /// Loads up the locators in to the options to be checked.
        /// </summary>
        public override void LoadLocators()
        {
            // Only one translator is registered, so RadRating detection depends entirely on its
            // locators.
            Translators.Add(new RatingTranslator());
        }
    }
}
