/*
 * Extracts or verifies the text shown in a RadEditor comments box. ExtractData reads
 * CommentsBoxText from the live control and stores it under the key "CommentsTextDescriptor".
 * Verify reads that key back and compares it, using the inherited string comparison, with the
 * bound value of the property of the same name. The store key, the property name and the
 * DataMember name all use that one string, so they must stay in step. ToCode emits the equivalent
 * check, and GetQuickTasks offers EditorCommentsBoxTextQuickTask.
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
    /// Represents the verification description for RadEditor's Commented Text Box Comment's text functionality.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EditorCommentsBoxTextVerificationDescriptor")]
    public class EditorCommentsBoxTextVerificationDescriptor : StringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected comment text. It is seeded by the element-taking constructor and exposed
        /// through CommentsTextDescriptor.
        /// </summary>
        string commentText;

        /// <summary>
        /// Registers the element as RadEditorCommentsBox, the type that ExtractData wraps it as and
        /// that ToCode targets.
        /// </summary>
        public EditorCommentsBoxTextVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element editor, string text)
            : base(editor)
        {
            this.commentText = text;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorCommentsBox));
        }

        /// <summary>
        /// This constructor leaves commentText null until the property is set.
        /// </summary>
        public EditorCommentsBoxTextVerificationDescriptor()
        {
        }

        /// <summary>
        /// Returns the Text to verify.
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name="CommentsTextDescriptor")]
        [Category("Behavior")]
        [DataDriven]
        [Description("The RadEditor Comment box Text to verify.")]
        public string CommentsTextDescriptor
        {
            get { return this.commentText; }
            set
            {
                this.commentText = value;
                OnPropertyChanged("CommentsTextDescriptor");
            }
        }

        protected override string Description
        {
            get
            {
                // An extraction step only reads the value, so its description names neither a
                // comparison nor a text.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadEditor comment text";
                }

                // CompareType is quoted by hand. A comparison named X with text abc reads:
                // RadEditor Comment text 'X' 'abc'.
                return string.Format("RadEditor Comment text {0} '{1}'.", '\'' + this.CompareType.ToString() + '\'', this.CommentsTextDescriptor);
            }
        }

        protected override string FailureMessage
        {
            // Names only the comparison type, not the expected or actual text.
            get { return string.Format("{0}: Comment text '{1}' verification failed!", "RadEditor", this.CompareType); }
        }

        /// <summary>
        /// Returns the quick tasks that are available for inspected control.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new EditorCommentsBoxTextQuickTask()
            };
        }

        /// <summary>
        /// Extracts the data value at runtime.
        /// </summary>
        /// <param name="targetHost">AutomationHost for the program.</param>
        /// <param name="dataStore">DataStore of the descriptor.</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Read from the live control at extraction time, not taken from the recorded expected
            // value.
            string commentText = ControlElement.As<RadEditorCommentsBox>().CommentsBoxText;
            // Stored under the same key that Verify reads back.
            dataStore.Add("CommentsTextDescriptor", commentText);
        }

        /// <summary>
        /// Perfoms the verification at runtime.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected text comes from the data-driven property through BindData. The actual
            // text comes from the extracted store.
            string compareTo = BindData<string>("CommentsTextDescriptor");
            string result = dataStore.GetValue<string>("CommentsTextDescriptor");
            // The actual value is passed first and the expected value second.
            return GenerateVerificationResult(result, compareTo);
        }

        /// <summary>
        /// Creates the code to do the data validation at catpured time.
        /// </summary>
        public override void ToCode()
        {
            // Passes the control type, the run-time property that ExtractData reads, and the
            // descriptor property that holds the expected text.
            ToCode(typeof(RadEditorCommentsBox), "CommentsBoxText", "CommentsTextDescriptor");
        }
    }
}
