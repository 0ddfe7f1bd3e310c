/*
 * Verifies whether the comments feature is enabled on a RadEditor. The constructor turns the
 * recorded boolean into Is or IsNot. ExtractData stores the editor's CommentsEnabled value under
 * the key "CommentsEnabled". Verify reads it back and compares it with true when IsOrIsNot is Is,
 * and with false otherwise. ToCode emits the same property check, and GetQuickTasks offers
 * EditorCommentsEnabledQuickTask.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Represents the verification description for RadEditor's EnabledComments functionality.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EditorCommentsEnabledVerificationDescriptor")]
    public class EditorCommentsEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public EditorCommentsEnabledVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element editor, bool state)
            : base(editor)
        {
            // True maps to Is and false maps to IsNot. Verify turns this back into the expected
            // boolean.
            this.IsOrIsNot = (state) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        public EditorCommentsEnabledVerificationDescriptor()
        {
        }

        protected override string Description
        {
            get
            {
                // An extraction step only reads the state, so its description carries no is or is
                // not.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadEditor comments enabled state";
                }

                // For example, IsNot yields "RadEditor comments functionality is not enabled."
                return string.Format("RadEditor comments functionality {0} enabled.", (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadEditorcontrol 'comments functionality' verification failed!"; }
        }

        /// <summary>
        /// Returns the QuickTasks for an explored control.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new EditorCommentsEnabledQuickTask()
            };
        }

        /// <summary>
        /// Extracts the data at runtime.
        /// </summary>
        /// <param name="targetHost">Target host.</param>
        /// <param name="dataStore">Data store to add extracted data to.</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            bool state = ControlElement.As<RadEditor>().CommentsEnabled;
            // This key must match the one that Verify reads.
            dataStore.Add("CommentsEnabled", state);
        }

        /// <summary>
        /// Performs the data validation.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool state = dataStore.GetValue<bool>("CommentsEnabled");
            // Any value other than Is counts as expecting false.
            bool expectedState = this.IsOrIsNot == SimpleBooleanLogic.Is;
            // The actual state is passed first and the expected state second.
            return GenerateVerificationResult(state, expectedState);
        }

        public override void ToCode()
        {
            // Targets RadEditor.CommentsEnabled, the same property that ExtractData reads.
            ToCode(typeof(RadEditor), "CommentsEnabled");
        }
    }
}
