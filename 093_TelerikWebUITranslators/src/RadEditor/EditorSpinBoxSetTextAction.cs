/*
 * Recorded action that sets the text of a RadEditor spin box. Execute writes Text into the
 * control's SpinBoxValue, and ToCode emits a SetText call with that text. InterceptTranslation
 * merges a new set-text step into the previous one when both target the same element, so a run of
 * typing becomes a single step.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Linq;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadEditor
{
    [Serializable]
    [DataContract(Name = "EditorSpinBoxSetTextAction")]
    public class EditorSpinBoxSetTextAction : RadControlAction, IInterceptTranslation
    {
        private string spinBoxText;

        public EditorSpinBoxSetTextAction(Element editorSpinBox, string text)
            : base(editorSpinBox)
        {
            spinBoxText = text;
            // Registers ControlName as a RadEditorSpinBoxHtmlControl for generated code.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorSpinBoxHtmlControl));
        }

        public EditorSpinBoxSetTextAction() 
        { }

        /// <summary>
        /// Serialized under the name "ItemText", not "Text"; changing that name would stop saved
        /// steps from supplying this value.
        /// </summary>
        [DataMember(Name = "ItemText")]
        [Description("Get or set item text to verify.")]
        [DataDriven]
        [Category("Behavior")]
        public string Text
        {
            get { return spinBoxText; }
            set
            {
                spinBoxText = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get { return String.Format("text '{0}' entered in the EditorSpinBox", spinBoxText); }
        }

        public override void Execute(Browser browser)
        {
            RadEditorSpinBoxHtmlControl editorSpinBox = ControlElement.As<RadEditorSpinBoxHtmlControl>();
            editorSpinBox.SpinBoxValue = Text;
        }

        public void InterceptTranslation(AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // With no earlier steps, there is nothing to merge.
            if (steps.Count > 0)
            {
                AutomationDescriptor last = steps.Last().AutoStep;
                // Only the last step is checked, and only when it matches this descriptor, element
                // included.
                if (AutomationDescriptor.AreSameIncludingElements(last, currentDescriptor))
                {
                    EditorSpinBoxSetTextAction editorSpinBoxSetTextAction = last as EditorSpinBoxSetTextAction;
                    // ConsolidateText combines the earlier text with the new text, and the result
                    // replaces the earlier step's Text.
                    editorSpinBoxSetTextAction.Text = AutomationDescriptor.ConsolidateText(editorSpinBoxSetTextAction.Text, ((EditorSpinBoxSetTextAction)currentDescriptor).Text);
                    // Signals that the current descriptor was absorbed into the earlier step.
                    stopTranslation = true;
                    return;
                }
            }
            stopTranslation = false;
        }

        public override void ToCode()
        {
            base.ToCode();

            InvokeMethod(ControlName,
                            typeof(EditorSpinBoxSetTextAction),
                            true,
                            "SetText",
                            Text);
        }
    }
}
