namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
	using System.Drawing;
    using System.Collections.Generic;
    using ArtOfTest.Common.Design.Extensibility;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Defines a group of related translators for a specific control (i.e. RadRibbonBar or RadGrid)
    /// </summary>
    public class ComboBoxTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Filled lazily by TypeMappings and kept for the lifetime of the group.
        /// </summary>
        Dictionary<string, string> mappings;

        /// <summary>
        /// Gets the image displayed in WebAii Designer to identify the control.
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                // This is the icon the designer shows for every translator in this group.
                return Properties.Resources.RibbonBar;
            }
        }

        /// <summary>
        /// Gets or sets the color for the highlighter used while identifing a control.
        /// </summary>
        public override Color IdentifyColor
        {
            get
            {
                // Always returns green, whatever value the setter passed to the base.
                return Color.Green;
            }
            set
            {
                base.IdentifyColor = value;
            }
        }

        /// <summary>
        /// Gets the collection of control type mappings associated with this translator group.
        /// </summary>
        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                // Built once on first read. Dictionary.Add throws on a duplicate key, so each
                // source type name here must stay unique.
                if (this.mappings == null)
                {
                    this.mappings = new Dictionary<string, string>();
                    // Keys are type names under Telerik.Web.UI.Translators.RadRibbonBar, and each
                    // value is the matching Telerik.WebAii.Controls.Html type.
                    this.mappings.Add("Telerik.Web.UI.Translators.RadRibbonBar.RadRibbonBarHtmlControl", "Telerik.WebAii.Controls.Html.RadRibbonBar");
                    this.mappings.Add("Telerik.Web.UI.Translators.RadRibbonBar.RadRibbonBarApplicationTabHtmlControl", "Telerik.WebAii.Controls.Html.RadRibbonBarApplicationTab");
                    this.mappings.Add("Telerik.Web.UI.Translators.RadRibbonBar.RadRibbonBarButtonHtmlControl", "Telerik.WebAii.Controls.Html.RadRibbonBarButton");
                    this.mappings.Add("Telerik.Web.UI.Translators.RadRibbonBar.RadRibbonBarItemHtmlControl", "Telerik.WebAii.Controls.Html.RadRibbonBarItem");
                    this.mappings.Add("Telerik.Web.UI.Translators.RadRibbonBar.RadRibbonBarMenuHtmlControl", "Telerik.WebAii.Controls.Html.RadRibbonBarMenu");
                    this.mappings.Add("Telerik.Web.UI.Translators.RadRibbonBar.RadRibbonBarSplitButtonHtmlControl", "Telerik.WebAii.Controls.Html.RadRibbonBarSplitButton");
                    this.mappings.Add("Telerik.Web.UI.Translators.RadRibbonBar.RadRibbonBarTabHtmlControl", "Telerik.WebAii.Controls.Html.RadRibbonBarTab");
                    this.mappings.Add("Telerik.Web.UI.Translators.RadRibbonBar.RadRibbonBarToggleButtonHtmlControl", "Telerik.WebAii.Controls.Html.RadRibbonBarToggleButton");
                }
                return this.mappings;
            }
        }

        /// <summary>
        /// Implement this methods to load all the translators for this group's associated control.
        /// </summary>
        public override void LoadLocators()
        {
            // Every type named in a ParentLocators list here (RibbonBarTranslator and
            // RibbonBarGroupTranslator) is registered in this group.
            base.Translators.Add(new RibbonBarTranslator());
            base.Translators.Add(new RibbonBarTabTranslator());
            base.Translators.Add(new RibbonBarGroupTranslator());
            base.Translators.Add(new RibbonBarButtonTranslator());
            base.Translators.Add(new RibbonBarToggleButtonTranslator());
            base.Translators.Add(new RibbonBarSplitButtonTranslator());
            base.Translators.Add(new RibbonBarMenuTranslator());            
            base.Translators.Add(new RibbonBarApplicationTabTranslator());
            base.Translators.Add(new QATMenuItemTranslator());
            base.Translators.Add(new RibbonBarContextualTabGroupTranslator());
        }
    }
}
