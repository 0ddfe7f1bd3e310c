using System;

using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Verifies RadEditor's ToolBarMode.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorToolBarModeVerificationDescriptor")]
    public class EditorToolBarModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Class Initialization

        /// <summary>
        /// Initializes a new instance of an EditorToolBarModeVerificationDescriptor object
        /// </summary>
        public EditorToolBarModeVerificationDescriptor() { }

        /// <summary>
        /// Initializes a new instance of an EditorToolBarModeVerificationDescriptor with the provided parameters
        /// </summary>
        public EditorToolBarModeVerificationDescriptor(Element radEditor, EditorToolBarMode expected)
            : base("RadEditor", radEditor)
        {
            // Sets the field directly, so no change notification fires during construction.
            mode = expected;
            // Maps the control name passed to the base constructor onto the RadEditor type.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Serialized under the data member name "ToolbarMode", which differs in case from the
        /// property name. Renaming either one changes the stored contract or the change
        /// notification.
        /// </summary>
        private EditorToolBarMode mode;

        /// <summary>
        /// Current RadEditor ToolBarMode.
        /// </summary>
        [DataMember(Name="ToolbarMode")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataDriven]
        [Description("Current RadEditor toolbar mode.")]
        [Category("Behavior")]
        public EditorToolBarMode ToolBarMode
        {
            get { return mode; }
            set
            {
                mode = value;
                OnPropertyChanged("ToolBarMode");
            }
        }

        /// <summary>
        /// Returns a string designed to be displayed as descriptive html for this descriptor
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    // An extraction step shows only the subject. Otherwise the expected mode is
                    // named, e.g. "toolbar mode is: X."
                    return "toolbar mode";
                }
                else
                {
                    return string.Format("toolbar mode is: {0}.", this.ToolBarMode.ToString());
                }
            }
        }

        /// <summary>
        /// Returns a failure message
        /// </summary>
        protected override string FailureMessage { get { return "RadEditor: toolbar mode verification failed"; } }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the RadEditor ToolBarMode .
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "ToolBarMode" must match the key read back in Verify.
            dataStore.Add("ToolBarMode", ControlElement.As<RadEditor>().ToolBarMode);
        }

        /// <summary>
        /// Verifies that RadEditor ToolBarMode is correct.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // "actual" is the expected mode recorded in the step, and tempVal is the mode
            // extracted from the live editor.
            Telerik.WebAii.Controls.Html.EditorToolBarMode actual = this.mode;
            Telerik.WebAii.Controls.Html.EditorToolBarMode tempVal = dataStore.GetValue<Telerik.WebAii.Controls.Html.EditorToolBarMode>("ToolBarMode");

            // Plain enum equality; IsOrIsNot decides whether the same or a different mode passes.
            return new VerificationResult((tempVal == actual) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        /// <summary>
        /// Called when generating automation code.
        /// </summary>
        public override void ToCode()
        {
            // The enum type and value are passed so the generated code can compare against that
            // specific EditorToolBarMode member.
            ToCode(typeof(RadEditor), "ToolBarMode", typeof(EditorToolBarMode), this.ToolBarMode);
        }

        /// <summary>
        /// Returns quick tasks to be displayed in the VS designer quick task window.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorToolBarModeQuickTask() };
        }

        #endregion
    }
}
