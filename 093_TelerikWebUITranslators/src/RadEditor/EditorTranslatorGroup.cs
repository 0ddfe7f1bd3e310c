/*
 * Groups the RadEditor translators under one icon. IdentifyIcon returns the Editor image from the
 * resources, and LoadLocators fills the group's Translators collection with six translator
 * instances.
 */
namespace Telerik.Web.UI.Translators.RadEditor
{
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using System.Drawing;
                       
    /// <summary>
    /// Translator group that contains translators for RadEditor.
    /// </summary>
    public class EditorTranslatorGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Gets the identify icon for the RadEditor Translator group.
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Editor;
            }
        }
        
        /// <summary>
        /// Loads the locators.
        /// </summary>
        public override void LoadLocators()
        {            
            // Each translator is cast to IControlLocator as it is added.
            // EditorModeCommandTranslator, added below, names EditorTranslator as its parent
            // locator, so both are kept in this same group.
            this.Translators.Add((IControlLocator)new EditorTranslator());
            this.Translators.Add((IControlLocator)new EditorSplitButtonTranslator());
            this.Translators.Add((IControlLocator)new EditorCommandTranslator());
            this.Translators.Add((IControlLocator)new EditorDropDownTranslator());
            this.Translators.Add((IControlLocator)new EditorModeCommandTranslator());
            this.Translators.Add((IControlLocator)new EditorSpinBoxTranslator());
        }
    }
}
