using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Verification descriptor that verifies the comments text of the comment.
    /// </summary>
    [Serializable, DataContract(Name = "EditorCommentTextVerificationDescriptor")]
    public class EditorCommentTextVerificationDescriptor : StringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected comment text; stays null after the parameterless constructor until the property
        /// is set or deserialized.
        /// </summary>
        private string commentText;

        /// <summary>
        /// Create a new instance of <see cref="EditorCommentTextVerificationDescriptor"/>.
        /// </summary>
        /// <param name="editor">The Editor Element to verify.</param>
        /// <param name="text">Comment Text.</param>
        public EditorCommentTextVerificationDescriptor(Element editor, string text)
            : base(editor)
        {
            this.commentText = text;
            // Maps ControlName to RadEditorComment; ExtractData and ToCode both work with the
            // element as that type.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadEditorComment));
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditorCommentTextVerificationDescriptor()
        {
        }

        /// <summary>
        /// The Comment to verify.
        /// </summary>
        [Category("Behavior"),
        Description("The Comment to verify."),
        SentenceParam("", IsExtractedValue = true),
        DataMember(Name = "CommentTextDescriptor"), DataDriven]
        public string CommentTextDescriptor
        {
            get { return this.commentText; }
            set
            {
                this.commentText = value;
                // The name raised here must equal the property name, which is also the data store
                // key in ExtractData and Verify and the last argument to ToCode.
                this.OnPropertyChanged("CommentTextDescriptor");
            }
        }

        /// <summary>
        /// Returns the description of this verification descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Wait steps use a fixed text that leaves out the compare type and the value.
                if (this.StepType == AutomationDescriptorType.Wait)
                {
                    return "RadEditor comment text";
                }
                else
                {
                    // The format quotes only {1}, so the compare type gets its quotes by
                    // concatenation; compare type X with text "Hi" gives: RadEditor Comment text
                    // 'X' 'Hi'.
                    return string.Format("RadEditor Comment text {0} '{1}'.", '\'' + this.CompareType.ToString() + '\'', this.CommentTextDescriptor);
                }
            }
        }

        /// <summary>
        /// Returns the message to be shown if verification failed.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // The quoted value is the compare type, not the comment text.
                return string.Format("{0}: Comment text '{1}' verification failed!", "RadEditor", this.CompareType);
            }
        }

        /// <summary>
        /// Returns the bubbles that were created for this verification descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // A new quick task on each call; its GetTask builds this descriptor type again.
            return new IQuickTask[] { new EditorCommentTextQuickTask() };
        }

        /// <summary>
        /// Extract data to be used for verification.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Live comment of the page element, stored under the same key that Verify reads back.
            string Comment = ControlElement.As<RadEditorComment>().Comment;

            // Add extracted values to datastore
            dataStore.Add("CommentTextDescriptor", Comment);
        }

        /// <summary>
        /// Do the verification of the comment.
        /// </summary>
        /// <param name="dataStore">Current data store.</param>
        /// <returns>Verification results.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Expected value from the property, resolved through binding for data-driven runs.
            string currentValue = this.BindData<string>("CommentTextDescriptor");
            // Value stored by ExtractData; it goes to the comparison first, the expected value
            // second.
            string recordedValue = dataStore.GetValue<string>("CommentTextDescriptor");

            // method to compare values
            return this.GenerateVerificationResult(recordedValue, currentValue);
        }

        public override void ToCode()
        {
            // "Comment" names the RadEditorComment member for generated code;
            // "CommentTextDescriptor" names the property that holds the expected value.
            base.ToCode(typeof(RadEditorComment), "Comment", "CommentTextDescriptor");
        }
    }

    /// <summary>
    /// Verification descriptor that verifies the commented text of the comment.
    /// </summary>
    [Serializable, DataContract(Name = "EditorCommentedTextVerificationDescriptor")]
    public class EditorCommentedTextVerificationDescriptor : StringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected commented text, null until set when built with the parameterless constructor.
        /// </summary>
        private string commentedText;

        /// <summary>
        /// Create a new instance of <see cref="EditorCommentedTextVerificationDescriptor"/>.
        /// </summary>
        /// <param name="editor">The Editor Element to verify.</param>
        /// <param name="text">CommentedText Text.</param>
        public EditorCommentedTextVerificationDescriptor(Element editor, string text)
            : base(editor)
        {
            this.commentedText = text;
            // Same target registration as the comment descriptor; both verify a RadEditorComment
            // element.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadEditorComment));
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditorCommentedTextVerificationDescriptor()
        {
        }

        /// <summary>
        /// The commented text to verify.
        /// </summary>
        [Category("Behavior"),
        Description("The Commented to verify."),
        SentenceParam("", IsExtractedValue = true),
        DataMember(Name = "CommentedTextDescriptor"), DataDriven]
        public string CommentedTextDescriptor
        {
            get { return this.commentedText; }
            set
            {
                this.commentedText = value;
                // Must equal the property name, the store key and the last ToCode argument;
                // renaming only one of them breaks the link.
                this.OnPropertyChanged("CommentedTextDescriptor");
            }
        }

        /// <summary>
        /// Returns the description of this verification descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Wait)
                {
                    return "RadEditor commented text";
                }
                else
                {
                    // Compare type X and text "abc" give: RadEditor Commented text 'X' 'abc'.
                    return string.Format("RadEditor Commented text {0} '{1}'.", '\'' + this.CompareType.ToString() + '\'', this.CommentedTextDescriptor);
                }
            }
        }

        /// <summary>
        /// Returns the message to be shown if verification failed.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // Quotes the compare type, not the commented text.
                return string.Format("{0}: Commented text '{1}' verification failed!", "RadEditor", this.CompareType);
            }
        }

        /// <summary>
        /// Returns the bubbles that were created for this verification descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorCommentedTextQuickTask() };
        }

        /// <summary>
        /// Extract data to be used for verification.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads CommentedText, not Comment, from the same element type.
            string CommentedText = ControlElement.As<RadEditorComment>().CommentedText;

            // Add extracted values to datastore
            dataStore.Add("CommentedTextDescriptor", CommentedText);
        }

        /// <summary>
        /// Do the verification of the comment.
        /// </summary>
        /// <param name="dataStore">Current data store.</param>
        /// <returns>Verification results.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string currentValue = this.BindData<string>("CommentedTextDescriptor");
            // Live value from ExtractData, compared first against the expected value.
            string recordedValue = dataStore.GetValue<string>("CommentedTextDescriptor");

            // method to compare values
            return this.GenerateVerificationResult(recordedValue, currentValue);
        }

        public override void ToCode()
        {
            // The member name "CommentedText" must exist on RadEditorComment for the generated
            // code.
            base.ToCode(typeof(RadEditorComment), "CommentedText", "CommentedTextDescriptor");
        }
    }
}
