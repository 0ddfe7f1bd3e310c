/*
 * Records and replays typing into an input control as a single value assignment. Execute writes
 * the bound InputValue into the control's InputValue, and ToCode emits a matching property
 * assignment. InterceptTranslation compares the newest recorded step with the current descriptor.
 * When both are the same action on the same element, it merges the new text into that earlier step
 * through ConsolidateText and stops translation of the current descriptor instead of keeping a
 * second step.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadInput
{
    [DataContract(Name = "SetInputValueAction")]
    [Serializable]
    public class SetInputValueAction : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        private string inputValue;
        public SetInputValueAction(Element input, string value) : base (input)
        {
            inputValue = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadInputHtmlControl));
        }

        /// <summary>
        /// Leaves inputValue null until InputValue is set.
        /// </summary>
        public SetInputValueAction()
        {
        }

        [Category("Behavior"), Description("Get or set the value of the input.")]
        [DataMember]
        [ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute]
        public string InputValue 
        {

            get
            {
                return inputValue;
            }
            set
            {
                inputValue = value;
                OnPropertyChanged("InputValue");
            }
        }

        protected override string Description
        {
            get
            {
                return string.Format("value '{0}' entered.", InputValue);
            }
        }


        public override void Execute(Browser browser)
        {
            RadInputHtmlControl input = ControlElement.As<RadInputHtmlControl>();
            // Reads the value through BindData with the same key that ToCode passes to
            // BindDataCode, rather than reading the field directly.
            input.InputValue = BindData<string>("InputValue");
        }

        public override void ToCode()
        {
            base.ToCode();
            SetProperty(ControlName, typeof(RadInputHtmlControl), BindDataCode("InputValue"));
        }

        #region IInterceptTranslation Members
        public void InterceptTranslation(
                    AutomationStepList steps,
                    AutomationDescriptor currentDescriptor,
                    out bool stopTranslation)
        {
            // An empty list has no earlier step to merge into, so the code falls through and lets
            // translation continue.
            if(steps.Count > 0)
            {
                AutomationDescriptor lastRecordedDescriptor = steps.Last().AutoStep;
                if (AutomationDescriptor.AreSameIncludingElements(lastRecordedDescriptor,currentDescriptor))
                {

                    ((SetInputValueAction)lastRecordedDescriptor).InputValue =
                        ConsolidateText(((SetInputValueAction)lastRecordedDescriptor).InputValue, ((SetInputValueAction)currentDescriptor).InputValue);
                    // The current descriptor's text now lives in the earlier step, so translation
                    // of this descriptor is stopped.
                    stopTranslation = true;
                    return;
                }
            }

            stopTranslation = false;
        }
        #endregion
    }
}
