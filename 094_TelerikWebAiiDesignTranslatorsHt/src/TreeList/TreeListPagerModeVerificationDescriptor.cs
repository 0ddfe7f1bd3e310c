using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Telerik.WebAii.Controls.Html;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
 

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{

    /// <summary>
    /// RadTreeList pager mode comparison descriptor
    /// </summary>
    [Serializable]
    [DataContractAttribute(Name = "TreeListPagerModeVerification")]
    public class TreeListPagerModeVerificationDescriptor :
        StringComparerVerificationDescriptor
    {
        private string mode;

        public TreeListPagerModeVerificationDescriptor(Element pager, string mode)
            : base("RadTreeListPager", pager)
        {
            // Record the pager mode seen when the step was created; it is the expected value.
            this.mode = mode;
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListPager));
        }

        /// <summary>
        /// Initialize the TreeListPagerModeVerificationDescriptor class.
        /// </summary>
        public TreeListPagerModeVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the mode value.
        /// </summary>
        [Description("The pager mode.")]
        [Category("Behavior")]
        [PrimaryProperty]
        [DataMember(Name = "Mode")]
        [SentenceParam("", IsExtractedValue = true)]
        public string Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
                OnPropertyChanged("Mode");
            }
        }

        /// <summary>
        /// Gets a string that describes the verification statement.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                if (StepType ==
                ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                {
                    return "mode";
                }
                else
                {
                    // The sentence is formatted as "mode '<compare>' '<expected mode>'.".
                    return string.Format("mode '{0}' '{1}'.",
                        CompareType, Mode);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadTreeListPager: mode verification failed");
            }
        }

        #region Methods

        public override 
        ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TreeListPagerModeQuickTask() };
        }

        /// <summary>
        /// Extracts the data into the data store that will be used as the expected value
        /// when doing the verification.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(
           ArtOfTest.Common.IAutomationHost targetHost,
           DescriptorValueStore dataStore)
        {
            // Convert the base element to TreeListPager control in order to
            // interact with TreeListPager specific methods.
            TreeListPager treeListPager = ControlElement.As<TreeListPager>();
            // The key "Mode" must match the key Verify reads back.
            dataStore.Add("Mode", treeListPager.Mode);
        }

        /// <summary>
        /// Perform the verification based on the extracted value and the expected
        /// value held by the "Mode" member of this descriptor.
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(
            DescriptorValueStore dataStore)
        {
            // Get the value that was previously extracted
            string extractedMode = dataStore.GetValue<string>("Mode");

            //Get the actual value of the Mode property of this descriptor
            string actualMode = Mode;

            // The expected side is the Mode property itself and is not passed through BindData, so
            // it is not data-bound.
            return GenerateVerificationResult(extractedMode, actualMode);
        }

        /// <summary>
        /// Specify the C# code that will perform the verification during cook-time
        /// </summary>
        public override void ToCode()
        {
            // The generated code compares TreeListPager.Mode with this step's Mode (or the data
            // column bound to it).
            base.ToCode(typeof(TreeListPager), "Mode", "Mode");
        }
        #endregion
    }
}
