/*
 * Types text into a RadAutoCompleteBox input and merges consecutive typing steps into one. Execute
 * binds the Text value, so data-driven runs can substitute it, then calls SetText with the typing
 * speed. ToCode emits the same call, with bound text code. During recording, InterceptTranslation
 * compares a new descriptor with the last recorded step. When the two match, elements included, it
 * folds the new text into that earlier step and stops translating the new one.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI;

namespace Telerik.WebAii.Design.Translators.Html.AutoCompleteBox
{
    [DataContract(Name = "AutoCompleteBoxSetTextAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadAutoCompleteBox")]
    [Serializable]
    public class AutoCompleteBoxSetTextAction : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        string AutoCompleteText;
        /// <summary>
        /// The default typing speed is 150, in milliseconds per the TypingSpeed description, and is
        /// used when the property is not changed.
        /// </summary>
        int typeSpeed = 150;

        public AutoCompleteBoxSetTextAction(Element AutoComplete, string text)
            : base(AutoComplete)
        {
            this.AutoCompleteText = text;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        public AutoCompleteBoxSetTextAction()
        { }

        /// <summary>
        /// Serialized under the name ItemText, so stored steps carry that key rather than Text.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set item text to verify.")]
        [DataMember(Name = "ItemText")]
        [DataDriven]
        public string Text
        {
            get { return AutoCompleteText; }
            set
            {
                AutoCompleteText = value;
                OnPropertyChanged("Text");
            }
        }

        [Category("Behavior")]
        [DataMember]
        [Description("The typing speed to use when SimulateRealTyping is set. (msec)")]
        public int TypingSpeed
        {
            get { return typeSpeed; }
            set
            {
                typeSpeed = value;
                OnPropertyChanged("TypingSpeed");
            }

        }

        #region Overrides

        protected override string Description
        {
            get
            {
                return string.Format("text '{0}' entered in AutoCompletebox input", AutoCompleteText);
            }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
                RadAutoCompleteBox Box = ControlElement.As<RadAutoCompleteBox>();
                // The speed comes from the field that TypingSpeed sets, while the text is bound so
                // data-driven values apply.
                Box.SetText(BindData<string>("Text"), typeSpeed);
        }

        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // With no recorded steps there is nothing to merge with, so translation goes on
            // normally.
            var currentStep = steps.Count > 0 ? steps[steps.Count - 1] : null;
            if (currentStep != null)
            {
                AutomationDescriptor savedStep = currentStep.AutoStep;

                // Only an earlier step equal to this one, elements included, is merged into; any
                // other case records a new step.
                if (AutomationDescriptor.AreSameIncludingElements(savedStep, currentDescriptor))
                {
                    // Consolidate the 2 steps
                    AutoCompleteBoxSetTextAction orgStep = (AutoCompleteBoxSetTextAction)savedStep;
                    // The earlier step takes the result of ConsolidateText on its own text and the
                    // new text. Its Text setter then raises the change notification.
                    orgStep.Text = AutomationDescriptor.ConsolidateText(orgStep.Text,
                                                                                            ((AutoCompleteBoxSetTextAction)currentDescriptor).Text);

                    // True tells the recorder not to translate the current descriptor any further,
                    // because its text now lives in the earlier step.
                    stopTranslation = true;
                    return;
                }
            }

            stopTranslation = false;
        }

        public override void ToCode()
        {
            base.ToCode();

            // Text goes in as bound data code and typeSpeed as a plain value, mirroring the two
            // arguments Execute passes.
            this.InvokeMethod(ControlName, typeof(RadAutoCompleteBox), true, "SetText",
                              new object[]{ this.BindDataCode("Text"), typeSpeed });
        }



        #endregion
    }
}
