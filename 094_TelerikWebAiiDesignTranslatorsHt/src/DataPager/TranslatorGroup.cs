namespace Telerik.WebAii.Design.Translators.Html.DataPager
{
    using System.Collections.Generic;
    using System.Drawing;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using Telerik.WebAii.Design.Translators.Html.Properties;

    /// <summary>
    /// The RadDataPager translator group.
    /// </summary>
    public class TranslatorGroup : RadTranslatorGroup
    {
        #region Fields

        /// <summary>
        /// Built on first access to TypeMappings and then reused.
        /// </summary>
        private Dictionary<string, string> mappings;

        #endregion

        #region Props

        /// <summary>
        /// Gets the icon of the translator group.
        /// </summary>
        public override Image IdentifyIcon
        {
            get { return Resources.DataPager; }
        }

        /// <summary>
        /// Gets the type mappings of the translator group.
        /// </summary>
        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if (this.mappings == null)
                {
                    this.mappings = new Dictionary<string, string>();
                    // Key is the recorded control type name and value is the full name of the
                    // RadDataPager control class. Renaming either side breaks the mapping.
                    this.mappings.Add("Telerik.Web.UI.Translators.RadDataPager.RadDataPagerHtmlControl", "Telerik.WebAii.Controls.Html.RadDataPager");
                }

                return this.mappings;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the translator group locators.
        /// </summary>
        public override void LoadLocators()
        {
            // Only the data pager translator belongs to this group.
            this.Translators.Add(new DataPagerTranslator());
        }

        #endregion
    }
}
