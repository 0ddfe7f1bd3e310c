/*
 * Checks whether a RadDockCommand, one of a dock's command buttons, has AutoPostBack on. The flow
 * mirrors the dock-level AutoPostBack check. ExtractData stores the command's flag under
 * "CommandAutoPostBack", Verify compares that stored value with the boolean implied by IsOrIsNot,
 * and OnSentenceLoad proposes the expected choice from the live command. The store key differs
 * from the dock descriptor's "AutoPostBack" key, while ToCode still names the control property
 * "AutoPostBack".
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    [Serializable]
    [SentenceAttribute("RadDockCommand AutoPostBack", "Verify RadDockCommand AutoPostBack{IsOrIsNot}on.")]
    [DataContract(Name = "CommandAutoPostBackVerificationDescriptor")]
    public class CommandAutoPostBackVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Registers RadDockCommand, not RadDock, as the target type under ControlName, so this
        /// descriptor applies to command elements.
        /// </summary>
        public CommandAutoPostBackVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDockCommand));
        }

        /// <summary>
        /// The element passed in is a dock command element. The autoPostBack argument becomes Is
        /// for true and IsNot for false.
        /// </summary>
        public CommandAutoPostBackVerificationDescriptor(Element dockCommandElement, bool autoPostBack)
            : base(dockCommandElement)
        {
            this.IsOrIsNot = autoPostBack ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadDockCommand));
        }

        protected override string Description
        {
            get
            {

                // Extraction steps get a short noun phrase, other steps a full sentence; for
                // example, IsNot gives "RadDockCommand: AutoPostBack is not on."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "autopostback enabled state";
                }

                return string.Format("{0}: AutoPostBack {1} on.", "RadDockCommand", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadDockCommand: AutoPostBack verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CommandAutoPostBackQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores under "CommandAutoPostBack", which Verify must read back unchanged. The value
            // comes from the command's AutoPostBack property.
            dataStore.Add("CommandAutoPostBack", ControlElement.As<RadDockCommand>().AutoPostBack);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool val = dataStore.GetValue<bool>("CommandAutoPostBack");
            // Is expects true and IsNot expects false. For example, a command with AutoPostBack
            // false under Is compares false with true.
            bool compareVal = (this.IsOrIsNot == SimpleBooleanLogic.Is);
            return GenerateVerificationResult(val, compareVal);

        }

        public override void ToCode()
        {
            // The property name here is the control's own "AutoPostBack", not the store key used
            // by ExtractData and Verify.
            ToCode(typeof(RadDockCommand), "AutoPostBack");
        }

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Seeds IsOrIsNot from the live command only when a live descriptor exists and no
            // value has been set yet. For example, a command with AutoPostBack true pre-selects
            // Is.
            if (context.HasLiveDescriptor && !context.Params["IsOrIsNot"].IsSet)
            {
                RadDockCommand dockCommandElement = ControlElement.As<RadDockCommand>();
                context.Params["IsOrIsNot"].Value = dockCommandElement.AutoPostBack ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }

        #endregion
    }
}
