/*
 * Supplies the rule editor for checking a RadEditor's HTML content. InitParams builds the two
 * parameters from the live editor and stores them in fields. InitDescriptor copies a saved
 * descriptor's HTML into one of them, SaveDescriptor writes both back, and Validate gates saving.
 * InitParams has to run before the other three methods, because they dereference those fields.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using Telerik.Web.UI.Translators.RadSlider;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace Telerik.Web.UI.Translators.RadEditor
{
    [global::System.CLSCompliant(false)]
    public class EditorHtmlRuleEditor : RuleEditor<EditorHtmlVerificationDescriptor>
    {
        #region Fields (2) 

        private RuleParameterEditor<string> editorHtml;
        private StringCompareParameter compareMode;

        #endregion Fields 

        #region Properties (1) 

        public override string ElementTargetsKey
        {
            get { return "RadEditor"; }
        }

        #endregion Properties 

        #region Methods (4) 

        public override void InitDescriptor(EditorHtmlVerificationDescriptor descriptor)
        {
            this.editorHtml.SelectedValue = descriptor.Html;
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            var radEditor = element.As<RadEditorHtmlControl>();
            this.compareMode = new StringCompareParameter();
            // Seeded with the editor's current HTML, so a new rule starts out expecting the
            // content that is on the page now.
            this.editorHtml = new RuleParameterEditor<string>(radEditor.Html, radEditor.Html, true);

            // The array order is compare mode first, then the HTML.
            return new IRuleParameter[] { compareMode, editorHtml };
        }

        public override void SaveDescriptor(ref EditorHtmlVerificationDescriptor descriptor)
        {
            descriptor.Html = this.editorHtml.SelectedValue;
            descriptor.CompareType = this.compareMode.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // Only the compare mode is checked here. The HTML parameter was already seeded in
            // InitParams.
            if (this.compareMode.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }

        #endregion Methods 
    }
}
