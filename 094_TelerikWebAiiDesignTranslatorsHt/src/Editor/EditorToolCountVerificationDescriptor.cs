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
    /// Verifies the RadEditor tool count.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorToolCountVerification")]
    public class EditorToolCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Class Initialization

        /// <summary>
        /// Initializes a new instance of an EditorToolCountVerificationDescriptor object.
        /// </summary>
        public EditorToolCountVerificationDescriptor() { }

        /// <summary>
        /// Create a new EditorToolCountVerificationDescriptor with the provided target and the expected tool count.
        /// </summary>
        public EditorToolCountVerificationDescriptor(Element editor, int count)
            : base("RadEditor", editor)
        {
            // Sets the field directly, so no change notification fires while constructing.
            this.count = count;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Backing field for ToolCount, holding the expected count recorded for the step.
        /// </summary>
        private int count;

        /// <summary>
        /// The expected RadEditor tool count.
        /// </summary>
        [Category("Behavior")]
        [Description("The RadEditor tool count.")]
        [DataMember(Name="ToolCount")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataDriven]
        public int ToolCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("ToolCount");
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
                    // An extraction step shows only "tool count". Otherwise the compare type and
                    // count are added: compare type X with 12 gives "tool count 'X' '12'."
                    return "tool count";
                }
                else
                {
                    return string.Format("tool count '{0}' '{1}'.", this.CompareType, this.ToolCount.ToString());
                }
            }
        }

        /// <summary>
        /// Returns a failure message
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // Includes the expected count, e.g. "RadEditor: tool count '12' verification
                // failed".
                return string.Format("{0}: tool count '{1}' verification failed",
                    "RadEditor", this.ToolCount);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the rad editor tool count.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "ToolCount" must match the key Verify reads with GetValue<int>.
            dataStore.Add("ToolCount", ControlElement.As<RadEditor>().ToolCount);
        }

        /// <summary>
        /// Verifies that rad editor tool count is correct.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = this.ToolCount;
            int tempVal = dataStore.GetValue<int>("ToolCount");
            // Compares the reported count against the expected count using the selected compare type.
            return new VerificationResult(CompareUtils.NumberCompare(tempVal, actual, this.CompareType), FailureMessage);
        }

        /// <summary>
        /// Called when generating automation code.
        /// </summary>
        public override void ToCode()
        {
            // Generated code reads RadEditor.ToolCount, so the name must stay a real RadEditor
            // property.
            ToCode(typeof(RadEditor), "ToolCount");
        }

        /// <summary>
        /// Returns quick tasks to be displayed in the VS designer quick task window.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorToolCountQuickTask() };
        }

        #endregion
    }
}
