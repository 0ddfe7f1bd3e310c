/*
 * Verifies whether a RadImageEditor reports Undo as available. The constructor turns the expected
 * bool into Is or IsNot. ExtractData stores the control's live IsUndoAvailable value under the key
 * "IsUndoAvailable", and Verify reads that key back and compares it with the expected state.
 * GetQuickTasks offers the matching quick task, and ToCode emits code against the same control
 * property.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Design.Translators.Html.ImageEditor
{
    [Serializable()]
    [DataContract(Name = "ImageEditorIsUndoAvailableVerificationDescriptor")]
	public class ImageEditorIsUndoAvailableVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
		public ImageEditorIsUndoAvailableVerificationDescriptor(Element imageEditor, bool state)
			: base(imageEditor)
		{
			// Maps true to Is and false to IsNot. Verify later turns Is back into true, so the
			// expectation survives the round trip.
			IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Leaves IsOrIsNot at its default and registers no target control type.
        /// </summary>
        public ImageEditorIsUndoAvailableVerificationDescriptor()
        {
        }

        #region Overrided methods

        protected override String Description
        {
            get
            {
                // Extraction steps get a neutral label. Other step types state the expectation,
                // for example "ImageEditor Undo is available."
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "ImageEditor isUndoAvailable state";
                }
                else
                {
                    return string.Format("ImageEditor Undo {0} available.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return "RadImageEditorcontrol isUndoAvailable verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ImageEditorIsUndoAvailableQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // This key must equal the one Verify reads; changing either string alone makes Verify
            // look up an entry that was never stored.
            dataStore.Add("IsUndoAvailable", ControlElement.As<RadImageEditor>().IsUndoAvailable);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool runtimeValue = dataStore.GetValue<bool>("IsUndoAvailable");
            // With Is expected and a runtime value of true, runtimeValue true is compared against
            // compareAgainstIs true.
            bool compareAgainstIs = IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(runtimeValue, compareAgainstIs);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadImageEditor), "IsUndoAvailable");
        }

        #endregion
    }
}
