/*
 * Defines a verification that a RadTextBox is, or is not, in multi-line mode. There is no separate
 * expected value: IsOrIsNot itself encodes the expected boolean. Verify compares that boolean with
 * IsMultiline on the live control, and ToCode emits the same check. GetQuickTasks links the
 * descriptor to MultilineQuickTask.
 */
namespace Telerik.Web.UI.Translators.RadInput {
    using System;
    using System.CodeDom;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.TestAttributes;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using Telerik.Web.UI.Translators.Common;
    
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MultilineVerificationDescriptor")]
    public class MultilineVerificationDescriptor : IsOrIsNotVerificationDescriptor {
        
        public MultilineVerificationDescriptor(Element input, bool value) : 
                base("RadTextBox", input) {
            // A true value maps to Is and false maps to IsNot, which is the only place the
            // expected boolean is stored.
            this.IsOrIsNot = (value ? Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is : Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.IsNot);
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTextBoxHtmlControl));
        }

        public MultilineVerificationDescriptor() {
        }
        
        protected override string Description {
            get {
                return string.Format("{0} in multi-line mode.", (Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot) ? "is" : "is not");
            }
        }
        
        public override IQuickTask[] GetQuickTasks() {
            return new IQuickTask[] {
                    new MultilineQuickTask()};
        }
        
        public override void Verify(Browser targetBrowser) {
            RadTextBoxHtmlControl targetControl = this.ControlElement.As<RadTextBoxHtmlControl>();
            // Is means the control is expected to be multi-line.
            bool expected = (Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot);
            bool remoteValue = targetControl.IsMultiline;
            // For example, IsNot on a multi-line box gives expected False and actual True, so it
            // throws with "False" and "True".
            if ((expected != remoteValue)) {
                string message = "RadTextBoxmulti-line verification failed";
                throw new VerificationException(targetBrowser, this, message, expected.ToString(), remoteValue.ToString());
            }
        }
        
        public override void ToCode() {
            base.ToCode();
            string message = "RadTextBoxmulti-line verification failed";
            // Unlike the value-based descriptors, only the boolean is passed, because the expected
            // state is the mode itself.
            this.ToCode(message, typeof(RadTextBoxHtmlControl), "IsMultiline", ((this.IsOrIsNot == Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is)));
        }
    }
}
