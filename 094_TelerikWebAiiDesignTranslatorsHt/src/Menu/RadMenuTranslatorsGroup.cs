using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    /// <summary>
    /// Registers the menu translators and their highlight colour, icon and type mappings with the
    /// designer.
    /// </summary>
    public class RadMenuTranslatorsGroup : RadTranslatorGroup
    {
        #region Private members

        private Dictionary<string, string> mappings;

        #endregion

        #region Public members

        /// <summary>
        /// Color that will be used when highlighting controls for this Translator
        /// if this value is null, Black will be used
        /// </summary>
        public override System.Drawing.Color IdentifyColor
        {
            get { return System.Drawing.Color.RosyBrown; }
        }

        /// <summary>
        /// Image that will be used in the UI
        /// if this value is null, the IdentifyColor will be used
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            get { return Telerik.WebAii.Design.Translators.Html.Properties.Resources.Menu; }
        }

        /// <summary>
        /// Mappings between RadControl extended classes and AdvancedControls classes
        /// </summary>
        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                // The mapping is created on first access and reused afterwards.
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    // Keys are fully qualified control class names and values are the RadMenu and
                    // RadMenuItem type names they map to.
                    mappings.Add("Telerik.Web.UI.Translators.RadMenu.RadMenuHtmlControl", typeof(RadMenu).ToString());
                    mappings.Add("Telerik.Web.UI.Translators.RadMenu.RadMenuItemHtmlControl", typeof(RadMenuItem).ToString());
                }
                return mappings;
            }
        }
        #endregion

        #region Public methods

        public override void LoadLocators()
        {
            // The item translator is added before the menu translator; whether this order affects
            // matching depends on the base group.
            base.Translators.Add(new RadMenuItemTranslator());
            base.Translators.Add(new RadMenuTranslator());
        }

        #endregion
    }
}
