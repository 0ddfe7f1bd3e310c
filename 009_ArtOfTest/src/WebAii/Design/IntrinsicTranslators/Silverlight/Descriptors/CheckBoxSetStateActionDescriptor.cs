using System;
using System.CodeDom;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;
using System.Threading;
using ArtOfTest.WebAii.Silverlight.UI;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Describes a checkbox state action
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class CheckBoxSetStateActionDescriptor : XamlActionDescriptor
    {
        /// <summary>
        /// Null means indeterminate. It is stored through CheckBoxState, the only DataMember here.
        /// </summary>
        private bool? _state;

        /// <summary>
        /// Sets the state of a checkbox
        /// </summary>
        public CheckBoxSetStateActionDescriptor(FrameworkElement target, bool? state, bool recaptureCheckBoxState)
            : base("target", target)
        {
            this._state = state;
            if (recaptureCheckBoxState)
            {
                AutoResetEvent wh = new AutoResetEvent(false);
                // The handle is never signalled, so CaptureCheckBoxState runs once on a
                // thread-pool thread after the 100 ms timeout and may overwrite the passed state.
                ThreadPool.RegisterWaitForSingleObject(wh, CaptureCheckBoxState, target, 100, true);
            }
        }
        
        public override string PrimaryTargetKey
        {
            get
            {
                return "target";
            }
        }
        void CaptureCheckBoxState(object data, bool timedOut)
        {
            // cb is null when the target is not a CheckBox.
            var cb = ((FrameworkElement)data).As<CheckBox>();
            try
            {

                bool? newState = cb.IsChecked;
                if (_state != newState)
                {
                    this._state = cb.IsChecked;
                    // The notification is raised under CheckBoxState, the property that exposes
                    // _state.
                    this.OnPropertyChanged("CheckBoxState");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Executes the live action/condition evaluation on the current Element and its corresponding WebAii.
        /// This method is meant to be used only in recorders, or actions movers in the designer.       
        /// </summary>
        public override void Execute(SilverlightApp hostApp)
        {
            // This step has no offset support; the click path always uses SmartUserClick.
            CheckBox cb = ((FrameworkElement)Targets["target"]).CastAs<CheckBox>();
            if (SimulateRealUser)
            {
                cb.SmartUserClick();
            }
            else
            {
                // Assigning null puts the check box in the indeterminate state.
                cb.IsChecked = _state;
            }
        }
        /// <summary>
        /// Generates a CodeDom representation of the corresponding action or condition to be invoked on the underlying Element. 
        /// This method is meant to be used only in recorders, or actions movers in the designer.       
        /// </summary>
        /// <returns>A CodeStatement corresponding to a method invoke expression.</returns>
        public override void ToCode()
        {
            CodeExpression targetExp = CreateElementReference("target");
            TestMethod.Statements.Add(new CodeCommentStatement(FriendlyDescription));
            if (SimulateRealUser)
            {
                // The generated code calls SmartUserClick, matching Execute.
                TestMethod.Statements.Add(new CodeMethodInvokeExpression(
                    targetExp, "SmartUserClick"));
            }
            else
            {
                // _state is emitted as a literal of true, false or null. For example, Checked
                // yields IsChecked = true.
                TestMethod.Statements.Add(new CodeAssignStatement(
                    new CodePropertyReferenceExpression(
                        targetExp,
                        "IsChecked"),
                        new CodePrimitiveExpression(_state)));
            }
        }
        public override string FriendlyDescription
        {
            get
            {
                // Both forms name the primary target; only the programmatic form shows the state.
                if (SimulateRealUser)
                    return String.Format("Click on {0}", PrimaryTarget.FindExpressionInfo.FriendlyName);
                else return string.Format("Set {0} state to {1}", PrimaryTarget.FindExpressionInfo.FriendlyName,
                    CheckBoxState);
            }
        }
        /// <summary>
        /// Gets or sets the state of the checkbox
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "CheckBoxState")]
        public ToggleButtonState CheckBoxState
        {
            get
            {
                // Mapping: null gives Indeterminate, false gives Unchecked, true gives Checked.
                if (_state == null)
                    return ToggleButtonState.Indeterminate;
                switch (_state)
                {
                    case false:
                        return ToggleButtonState.Unchecked;
                    case true:
                        return ToggleButtonState.Checked;
                }
                throw new InvalidOperationException();

            }
            set
            {
                // change records whether _state really differs, so setting the current value
                // raises no notification. A value outside the three cases leaves _state unchanged.
                bool change = false;
                switch (value)
                {
                    case ToggleButtonState.Indeterminate:
                        // New value is null, so if current value is not null, do change.
                        if (_state != null) change = true;
                        _state = null;
                        break;
                    case ToggleButtonState.Checked:
                        // New value is true, so if current value is not true, do change.
                        if (_state == null || _state == false) change = true;
                        _state = true;
                        break;
                    case ToggleButtonState.Unchecked:
                        // New value is false, so if current value is not false, do change.
                        if (_state == null || _state == true) change = true;
                        _state = false;
                        break;

                }
                if (change)
                    OnPropertyChanged("CheckBoxState");
            }
        }
    }
}
