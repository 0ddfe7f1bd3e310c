/*
 * Represents a recorded RadEditor step that can either replay against the live page or emit
 * equivalent code. The constructors register the element under the "RadEditor" control name.
 * Execute and ToCode branch on the same command type, and the description is built from the stored
 * text. InterceptTranslation runs while steps are being recorded and can fold a new step's text
 * into the previous step instead of appending another.
 */
using System;
using System.Collections.Generic;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using System.CodeDom;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Runtime.Serialization;
using System.Reflection;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common.Design.ProjectModel;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// A recorded step on the editor itself: setting its HTML or showing its toolbar. Only SetHtml
    /// and OnFocus (showing the toolbar) have effects in Execute, ToCode and the description; other command types do
    /// nothing.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EditorAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor")]
    public class EditorAction : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {

        /// <summary>
        /// The command type is set by a constructor or through CommandType. One value drives the
        /// Execute, ToCode and description switches, so a case added to only one of them makes
        /// replay, generated code and description disagree.
        /// </summary>
        private EditorActionType commandType;
        /// <summary>
        /// Holds the recorded text for SetHtml and is exposed as ChangedText. It stays null when
        /// the two-argument constructor is used.
        /// </summary>
        private string text;

        public EditorAction(Element editor, EditorActionType commandType)
             : base("RadEditor", editor)
        {
            this.commandType = commandType;
            // Registers RadEditor as the custom type behind this control name, the same name
            // ToCode passes to SetProperty and InvokeMethod.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        public EditorAction(Element editor, EditorActionType commandType, string changedText)
            : base("RadEditor", editor)
        {
            this.text = changedText;
            this.commandType = commandType;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        /// <summary>
        /// Leaves every field at its default. The command type and text then come only from the
        /// property setters or from the serialized data members.
        /// </summary>
        public EditorAction()
            : base()
        {
        }

        /// <summary>
        /// Command action type
        /// </summary>
        [Category("Behavior"),
         DataMember,
        Description("The command action type.")]
        public EditorActionType CommandType
        {
            get
            {
                return commandType;
            }
            set
            {
                commandType = value;
                // The setter raises change notification with the property's own name, so anything
                // bound to the step sees the new command type.
                OnPropertyChanged("CommandType");
            }
        }

        [Category("Behavior"),
        DataMember,
        Description("Changed text"),
        DataDrivenAttribute]
        public string ChangedText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                // ChangedText carries the data-driven attribute, and Execute and ToCode look it up
                // by this exact string through BindData and BindDataCode. Renaming the property
                // without updating those strings breaks the binding.
                OnPropertyChanged("ChangedText");
            }
        }
        

        protected override string Description
        {
            get
            {
                return GetDescriptionText();
            }
        }

        /// <summary>
        /// When it runs, SetHtml takes its text from data binding on ChangedText, so a bound data
        /// column replaces the recorded text.
        /// </summary>
        public override void Execute(Browser browser)
        {
            // The recorded element is converted to a RadEditor on each replay, before the command
            // type is examined.
            RadEditor editor = ControlElement.As<RadEditor>();

            switch (commandType)
            {
                case EditorActionType.SetHtml:
                    editor.Html = this.BindData<string>("ChangedText");
                    break;
                case EditorActionType.OnFocus:
                    editor.ShowToolBar();
                    break;

            }
        }

        /// <summary>
        /// Merges typing into one step. If the last step matches this descriptor, elements
        /// included, the new text is folded into that step's ChangedText. Translation then stops,
        /// so no second step is added.
        /// </summary>
        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps,
                  AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // Only the most recent step is compared. With an empty list nothing can be merged, and
            // translation continues normally.
            var currentStep = steps.Count > 0 ? steps[steps.Count - 1] : null;
            if (currentStep != null)
            {
                AutomationDescriptor previousDescriptor = currentStep.AutoStep;
                if (AutomationDescriptor.AreSameIncludingElements(previousDescriptor, currentDescriptor))
                {
                    EditorAction previousAction = previousDescriptor as EditorAction;
                    // ConsolidateText combines the earlier text with the new text. The result goes
                    // through the previous step's ChangedText setter, so that step raises change
                    // notification.
                    previousAction.ChangedText = AutomationDescriptor.ConsolidateText(previousAction.ChangedText, ((EditorAction)currentDescriptor).ChangedText);
                    stopTranslation = true;
                    return;
                }
            }

            stopTranslation = false;
        }

        public override void ToCode()
        {
            // The base ToCode runs before the command-specific statement is added.
            base.ToCode();
            switch (commandType)
            {
                case EditorActionType.SetHtml:
                    Type editorType = typeof(RadEditor);
                    // The Html property's metadata is passed to BindDataCode, so the generated
                    // assignment uses the bound ChangedText value, matching what Execute assigns
                    // during replay.
                    PropertyInfo editorProperty = editorType.GetProperty("Html");
                    SetProperty(ControlName, editorType, this.BindDataCode("ChangedText", editorProperty));
                    break;

                case EditorActionType.OnFocus:
                    // Emits the same ShowToolBar call that Execute makes, as an invocation on the
                    // named control.
                    InvokeMethod(ControlName, typeof(RadEditor), true, "ShowToolBar");
                    break;

            }
        }

        private string GetDescriptionText()
        {
            // Starts as the full text, so null, empty and short values pass through unchanged.
            string actionType = text;
            string description=string.Empty;

            switch (commandType)
            {                
                case EditorActionType.SetHtml:
                    // Text longer than 20 characters is cut to its first 20 characters and
                    // followed by "...". A 25-character string shows 20 characters plus the
                    // ellipsis, while a string of exactly 20 characters is kept whole.
                    if (!string.IsNullOrEmpty(text) && text.Length>20)
                    {
                        actionType = text.Remove(20) + "...";
                    }
                    description=string.Format("Set text: '{0}'.",actionType);
                    break;
                case EditorActionType.OnFocus:
                    // OnFocus shows the enum name, giving "Action: 'OnFocus'.". Any other command
                    // type leaves the description as the empty string.
                    description=string.Format("Action: '{0}'.",commandType.ToString());
                    break;
            }

            return description;
        }
    }
}
