using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;
using System.Drawing;

namespace Telerik.WebAii.Design.Translators.Xaml.Documents.Translators
{
    /// <summary>
    /// Implementation of ControlLocatorGroup that handles translation/identification
    /// of Telerik RadRichTextBox
    /// </summary>
    public class RichTextBoxGroup : RadControlTranslatorGroup
    {
        /// <summary>
        /// Represents the control name translated by this group
        /// </summary>
        public override string ControlName
        {
            // This name is shown to users as the control type this group handles.
            get { return "RadRichTextBox"; }
        }

        /// <summary>
        /// Gets the icon that identifies this control locator group
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.RichTextBox;
            }
        }

        /// <summary>
        /// Gets the TechnologyType this group applies to
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get
            {
                // Both flags are combined, so the same translator is offered for Silverlight and
                // WPF applications.
                return ArtOfTest.Common.TechnologyType.Silverlight | ArtOfTest.Common.TechnologyType.Wpf;
            }
        }

        /// <summary>
        /// Represents the control locators in the order that they will be checked
        /// </summary>
        public override void LoadLocators()
        {
            // Only one translator is registered, so every rich text box recording goes through
            // RichTextBoxTranslator.
            Translators.Add(new RichTextBoxTranslator());           
        }
    }
}
