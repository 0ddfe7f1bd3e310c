using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using System.Drawing;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Groups the translators of the RadTreeView control.
    /// </summary>
    /// <seealso cref="ArtOfTest.Common.Design.Extensibility.ITranslatorGroup"/>
    public class RadTreeViewTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Created lazily on first read of TypeMappings and reused after that.
        /// </summary>
        Dictionary<string, string> mappings;

        #region ITranslatorGroup Members

        /// <summary>Gets the color to use while drawing on top of identified controls.</summary>
        public override Color IdentifyColor 
        {
            get 
            { 
                // The overlay colour used to highlight tree controls found during recording.
                return Color.DarkViolet;
            }
        }

        /// <summary>
        /// Gets the image to use as the main identifier for this group of translators.
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Telerik.WebAii.Design.Translators.Html.Properties.Resources.TreeView;
            }
        }

        /// <summary>
        /// Maps the recorded type names to the runtime control types. Keys must be unique, because
        /// Dictionary.Add throws on a duplicate.
        /// </summary>
        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if (this.mappings == null)
                {
                    this.mappings = new Dictionary<string, string>();

                    this.mappings.Add("Telerik.Web.UI.Translators.RadTreeView.RadTreeViewHtmlControl", "Telerik.WebAii.Controls.Html.RadTreeView");
                    this.mappings.Add("Telerik.Web.UI.Translators.RadTreeView.RadTreeNodeHtmlControl", "Telerik.WebAii.Controls.Html.RadTreeNode");
                }
                return this.mappings;
            }
        }
        

        /// <summary>
        /// Tell all the translator locators to load the Find Expressions to be cached in memory.
        /// </summary>
        public override void LoadLocators()
        {
            // The node translator names TreeViewTranslator as its parent locator, so both must be
            // registered in this group.
            this.Translators.Add(new TreeNodeTranslator());
            this.Translators.Add(new TreeViewTranslator());
        }
        
        #endregion
    }
}
