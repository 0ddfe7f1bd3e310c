/*
 * Defines a verification step that compares a RadEditor's content HTML with an expected string,
 * using the comparison mode chosen in CompareType. The expected text lives in html and is exposed
 * as the serialized, data-driven Html property. Verify reads the live Html from the control and
 * throws a VerificationException carrying both strings when StringCompare fails. ToCode emits the
 * same check as code, and GetQuickTasks links the descriptor to EditorHtmlQuickTask. Both
 * constructors register RadEditorHtmlControl under ControlName.
 */
namespace Telerik.Web.UI.Translators.RadEditor {
    using System;
    using System.CodeDom;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.TestAttributes;
    using System.Runtime.Serialization;
    using System.ComponentModel;

    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EditorHtmlVerificationDescriptor")]
    [ArtOfTest.WebAii.Design.Extensibility.RuleEditorAttribute("Editor Html", typeof(EditorHtmlRuleEditor))]
    public class EditorHtmlVerificationDescriptor : StringComparisonVerificationDescriptor {

        private string html;

        /// <summary>
        /// Leaves Html null and CompareType at its base default until both are set through their
        /// properties.
        /// </summary>
        public EditorHtmlVerificationDescriptor() : 
                base() {
                    // Registered here as well, so a descriptor created without an element still
                    // maps ControlName to RadEditorHtmlControl.
                    this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorHtmlControl));
        }

        public EditorHtmlVerificationDescriptor(Element radEditor, string expected, StringCompareType compareType) : 
                base("RadEditor", radEditor) {
            html = expected;
            this.CompareType = compareType;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorHtmlControl));
        }
        
        /// <summary>
        /// The RadEditor content html.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Behavior")]
        [System.ComponentModel.DescriptionAttribute("The RadEditor content html.")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDrivenAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute(Name="Html")]
        public string Html {
 				     get {
				               return html;
			               }
			         set {
                              html = value;
                              // The notification name must match the property name exactly, or
                              // listeners bound to Html will not see the change.
                              this.OnPropertyChanged("Html");
			               }
            }
		
        protected override string Description {
            get {
                // The text is built from the compare type and the expected HTML. For example,
                // compare type C and Html "<b>x</b>" give "html 'C' '<b>x</b>'.".
                return string.Format("html \'{0}\' \'{1}\'.", this.CompareType, this.Html);
            }
        }
        
        public override void Verify(Browser targetBrowser) {
            RadEditorHtmlControl targetControl = this.ControlElement.As<RadEditorHtmlControl>();
            string remoteValue = targetControl.Html;
            string expected = this.Html;
            // StringCompare only returns a bool. Failing is signalled solely by the exception
            // below; a passing check simply returns.
            if ((BaseControlAssert<RadEditorHtmlControl>.StringCompare(remoteValue, expected, this.CompareType) == false)) {
                string message = string.Format("Verification Failed");
                throw new VerificationException(targetBrowser, this, message, expected.ToString(), remoteValue.ToString());
            }
        }
        
        public override void ToCode() {
            // The property name passed here must stay "Html", the same property that Verify reads,
            // so generated code checks the same value.
            this.ToCode(typeof(RadEditorHtmlControl), "Html");
        }
        
        public override IQuickTask[] GetQuickTasks() {
            return new IQuickTask[] {
                    new EditorHtmlQuickTask()};
        }
    }
}
