/*
 * Records typing into a combo box input as one action that replays by setting the text on the
 * combo control. The text lives in a data-driven, serialized property; Execute applies it at run
 * time and ToCode emits the matching SetText call. During recording, InterceptTranslation folds a
 * new step into the previous one when both describe the same action on the same element, so
 * consecutive entries become one step.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    [Serializable]
    [DataContract(Name = "ComboBoxSetTextAction")]
    public class ComboBoxSetTextAction : RadControlAction, IInterceptTranslation
    {
        private string comboText;

        public ComboBoxSetTextAction(Element combo, string text)
            : base(combo)
        {
            comboText = text;
            // Registers the combo box wrapper type under ControlName, the same pairing ToCode uses
            // when it emits the SetText call.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxHtmlControl));
        }

        public ComboBoxSetTextAction()
        { }

        [Category("Behavior")]
        [DataMember(Name = "ItemText")]
        [DataDriven]
        [Description("Get or set item text to verify.")]
        public string Text
        {
            get { return comboText; }
            set
            {
                comboText = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get
            {
                return String.Format("text '{0}' entered in combobox input", comboText);
            }
        }

        public override void Execute(Browser browser)
        {
            RadComboBoxHtmlControl comboHtmlControl = ControlElement.As<RadComboBoxHtmlControl>();
            comboHtmlControl.SetText(Text);
        }

        public void InterceptTranslation(AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            stopTranslation = false;
            // With no earlier step there is nothing to merge, and the new step is kept.
            if (steps.Count > 0)
            {
                AutomationDescriptor lastStepActuallyDescriptor = steps.Last().AutoStep;
                if (AutomationDescriptor.AreSameIncludingElements(lastStepActuallyDescriptor, currentDescriptor))
                {
                    ComboBoxSetTextAction previousStep = lastStepActuallyDescriptor as ComboBoxSetTextAction;
                    // The earlier step absorbs the new text through ConsolidateText, so two
                    // captured entries on one combo end up as a single step.
                    previousStep.Text = AutomationDescriptor.ConsolidateText(previousStep.Text, ((ComboBoxSetTextAction)currentDescriptor).Text);
                    // Stops the current descriptor from being added as a separate step.
                    stopTranslation = true;    
                }
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(RadComboBoxHtmlControl), true, "SetText", new object[] { Text });
        }
    }
}
