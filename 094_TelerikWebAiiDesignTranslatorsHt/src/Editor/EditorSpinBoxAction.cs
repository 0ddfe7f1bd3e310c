/*
 * Defines the two recorded step types for the RadEditor spin box. EditorSpinBoxAction replays a
 * click on the increase or decrease arrow, and EditorSpinBoxSetTextAction assigns a typed value.
 * Both can run the step against the page through Execute or emit equivalent test code through
 * ToCode. Each one registers EditorSpinBox as the type of its target control. The text action also
 * merges typing that lands one keystroke after another into the previous step. Their data contract
 * names and namespace define how saved steps are stored.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
#region FensaRex-CodeBlock-Begin : EditorSpinboxAction.Usings
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
#endregion FensaRex-CodeBlock-End : EditorSpinboxAction.Usings

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    #region FensaRex-CodeBlock-Begin : EditorSpinboxAction.Class
    /// <summary>
    /// The DataContract name and namespace, together with the DataMember names below, form the
    /// stored shape of the step. Changing them stops saved tests from loading into this type.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EditorSpinBoxAction", Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor")]
    public class EditorSpinBoxAction : RadControlAction
    {
        #region Private Fields
        /// <summary>
        /// Either Increase or Decrease. It picks both the arrow that Execute clicks and the code
        /// that ToCode writes.
        /// </summary>
        private EditorSpinBoxActionType currentAction;
        #endregion Private Fields

        #region Ctor
        /// <summary>
        /// "RadEditorSpinBox" is passed as the base control name. The ControlName it yields is
        /// mapped to EditorSpinBox so the element is treated as that control type.
        /// </summary>
        public EditorSpinBoxAction(Element editorSpinBox, EditorSpinBoxActionType currentAct)
            : base("RadEditorSpinBox", editorSpinBox)
        {
            this.currentAction = currentAct;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(EditorSpinBox));
        }

        /// <summary>
        /// Parameterless constructor for creating the step when it is deserialized.
        /// </summary>
        public EditorSpinBoxAction(){}
        #endregion Ctor

        #region Over. Properties
        /// <summary>
        /// Read-only in the property grid but data-driven, so the direction can still be bound to a
        /// data column.
        /// </summary>
        [Description("The RadEditor SpinBox Action type.")]
        [Category("Behavior")]
        [ReadOnly(true)]
        [DataMember(Name = "CurrentAction")]
        [DataDriven]
        public EditorSpinBoxActionType CurrentAction
        {
            get { return currentAction; }
            set 
            { 
                currentAction = value;
                OnPropertyChanged("CurrentAction"); 
            }
        }

        /// <summary>
        /// Shown as the step text, for example "SpinBox Action -&gt; 'Increase'".
        /// </summary>
        protected override String Description
        {
            get 
            {
                return String.Format("SpinBox Action -> '{0}'", currentAction.ToString()); 
            }
        }

        /// <summary>
        /// The attributes of the recorded arrow inside the spin box, by the class the translator
        /// records it by.
        /// </summary>
        private String ArrowAttributes
        {
            // Increase maps to EditorConstants.CssEditorSpinBoxIncrease and every other value maps
            // to the decrease class. The result is an attribute string such as "class=" followed
            // by that constant.
            get { return "class=" + (currentAction == EditorSpinBoxActionType.Increase ? EditorConstants.CssEditorSpinBoxIncrease : EditorConstants.CssEditorSpinBoxDecrease); }
        }
        #endregion Over. Properties

        #region Over. Methods
        #region Over. Execute
        public override void Execute(Browser browser)
        {
            // Wraps the recorded spin box element before searching inside it for the arrow.
            EditorSpinBox spinBox = this.ControlElement.As<EditorSpinBox>();
            // The arrow the step recorded is clicked, found by its class inside the spin box.
            spinBox.Find.ByAttributes<HtmlAnchor>(ArrowAttributes).Click();
        }
        #endregion Over. Execute

        #region Over. ToCode
        /// <summary>
        /// base.ToCode runs first, and the arrow click is added after it.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // Generated as <spin box>.Find.ByAttributes<HtmlAnchor>("class=<arrow>").Click(), as Execute clicks it.
            CodeExpression arrow = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodePropertyReferenceExpression(CreateElementReference(this.ControlName), "Find"), "ByAttributes", new CodeTypeReference(typeof(HtmlAnchor))),
                new CodePrimitiveExpression(ArrowAttributes));
            // Emits the Click call on the found arrow, so the generated code does the same thing
            // as Execute.
            this.InvokeMethod(arrow, true, "Click");
        }
        #endregion Over. ToCode
        #endregion Over. Methods
    }
    #endregion FensaRex-CodeBlock-End : EditorSpinboxAction.Class

    #region FensaRex-CodeBlock-Begin : EditorSpinboxSetTextAction.Class
    /// <summary>
    /// Implements IInterceptTranslation so that consecutive typing into the same spin box can be
    /// folded into one step.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EditorSpinBoxSetTextAction", Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor")]
    public class EditorSpinBoxSetTextAction : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        #region Private Fields
        /// <summary>
        /// The value typed while recording. It is assigned to the spin box as a whole on replay.
        /// </summary>
        private String spinBoxText;
        #endregion Private Fields

        #region Ctor
        /// <summary>
        /// This constructor calls the base with the element only, unlike EditorSpinBoxAction, which
        /// also passes a control name.
        /// </summary>
        public EditorSpinBoxSetTextAction(Element editorSpinBox, String text)
            : base(editorSpinBox)
        {
            this.spinBoxText = text;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(EditorSpinBox));
        }

        /// <summary>
        /// Parameterless constructor for creating the step when it is deserialized.
        /// </summary>
        public EditorSpinBoxSetTextAction(){}
        #endregion Ctor

        #region Properties
        /// <summary>
        /// Editable and data-driven, so the value can be replaced by a data column at run time.
        /// </summary>
        [Description("The Editor SpinBox value.")]
        [Category("Behavior")]
        [DataMember(Name = "SpinBoxValue")]
        [DataDriven]
        public String SpinBoxValue
        {
            get { return spinBoxText; }
            set 
            { 
                spinBoxText = value;
                OnPropertyChanged("SpinBoxValue"); 
            }
        }
        #endregion Properties

        #region Overridden Properties
        /// <summary>
        /// Shown as the step text, for example "text '12' entered in the Editor SpinBox.".
        /// </summary>
        protected override String Description
        {
            get 
            {
                return String.Format("text '{0}' entered in the Editor SpinBox.", spinBoxText); 
            }
        }
        #endregion Overridden Properties

        #region Overridden Methods
        public override void Execute(Browser browser)
        {
            EditorSpinBox spinBox = this.ControlElement.As<EditorSpinBox>();
            // The value is set through the control's property in one assignment rather than typed
            // key by key.
            spinBox.SpinBoxValue = SpinBoxValue;
        }
        #endregion Overridden Methods

        #region IInterceptTranslation Implementation
        /// <summary>
        /// Runs before a new typing step is added. If the last step in the list
        /// targets the same elements, the new text is merged into that step and the new one is
        /// dropped. Otherwise the step is recorded as usual.
        /// </summary>
        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation) 
        {
            // Check for null (ex: starting in the middle of the test item)
            var stepVM = steps.Count > 0 ? steps[steps.Count - 1] : null;
            // With no step yet, there is nothing to
            // merge with.
            if (stepVM != null)
            {
                // Get the step and verify the descriptors' type
                AutomationDescriptor previousDescriptor = stepVM.AutoStep;
                // Merging only happens when the last step matches this one, including its target
                // elements. Any other last step falls through and the new step is kept.
                if (AutomationDescriptor.AreSameIncludingElements(previousDescriptor, currentDescriptor))
                {
                    // The current descriptor is cast directly because it is this step being
                    // intercepted. The previous one uses as.
                    EditorSpinBoxSetTextAction previousStep = previousDescriptor as EditorSpinBoxSetTextAction;
                    EditorSpinBoxSetTextAction currentStep = (EditorSpinBoxSetTextAction)currentDescriptor;

                    // The earlier step's value is replaced by the two texts combined through
                    // ConsolidateText. Later typing therefore keeps updating a single step.
                    previousStep.SpinBoxValue = AutomationDescriptor.ConsolidateText(previousStep.SpinBoxValue, currentStep.SpinBoxValue);

                    // Stop translation as we already captured this one
                    stopTranslation = true;
                    return;
                }
            }
            // Tells the recorder to keep the new step.
            stopTranslation = false;
            return;
        }
        #endregion IInterceptTranslation Implementation

        #region Over. ToCode
        public override void ToCode()
        {
            base.ToCode();
            Type controlType = typeof(EditorSpinBox);
            // The SpinBoxValue property is found by reflection so BindDataCode can emit either the
            // literal value or a data binding when the step is data-driven.
            var spinBoxValue = controlType.GetProperty("SpinBoxValue");
            // Generates code that sets SpinBoxValue on the EditorSpinBox, which mirrors what
            // Execute does.
            this.SetProperty(ControlName, controlType, BindDataCode("SpinBoxValue", spinBoxValue));
        }
        #endregion Over. ToCode
    }
    #endregion FensaRex-CodeBlock-End : EditorSpinboxSetTextAction.Class
}
