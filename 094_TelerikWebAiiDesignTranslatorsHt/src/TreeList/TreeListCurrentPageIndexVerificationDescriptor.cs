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
    /// RadTreeList current page index comparison descriptor
    /// </summary>
    [Serializable]
    [DataContractAttribute(Name = "TreeListCurrentPageIndexVerificationDescriptor")]
    public class TreeListCurrentPageIndexVerificationDescriptor 
        : NumberComparerVerificationDescriptor
    {
        private int index;

        public TreeListCurrentPageIndexVerificationDescriptor(Element pager, int pageIndex)
            : base("RadTreeListPager", pager)
        {
            // Record the page index seen when the step was created; it is the expected value.
            index = pageIndex;
            // Map the control name to TreeListPager so ControlElement can be converted to it.
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListPager));
        }

        /// <summary>
        /// Initialize the TreeList CurrentPageIndexVerificationDescriptor class.
        /// </summary>
        public TreeListCurrentPageIndexVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the Page index.
        /// </summary>
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "PageIndex")]
        [Description("The current page index.")]
        [DataDriven]
        public int PageIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged("PageIndex");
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
                    return "current page index";
                }
                else
                {
                    // The full sentence shows the compare type before the expected index, e.g.
                    // "current page index 'Equal' '2'.".
                    return string.Format("current page index '{0}' '{1}'.",
                        CompareType, PageIndex);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The failure message names the compare type, not the expected index.
                return string.Format("{0}: current page index '{1}' verification failed",
                    "RadTreeListPager", CompareType);
            }
        }

        #region Methods

        public override 
        ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TreeListCurrentPageIndexQuickTask() };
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
            // The key "PageIndex" must match the key Verify reads back.
            dataStore.Add("PageIndex", treeListPager.CurrentPageIndex);
        }

        /// <summary>
        /// Perform the verification based on the extracted value and the expected
        /// value that is bound to "PageIndex" member of this descriptor.
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(
            DescriptorValueStore dataStore)
        {
            // Get the value that was previously extracted
            int extractedValue = dataStore.GetValue<int>("PageIndex");

            //Get the actual value of the PageIndex property of this descriptor
            int actualValue = BindData<int>("PageIndex");

            // The page read at run time is compared with the bound, data-driven PageIndex.
            return GenerateVerificationResult(extractedValue, actualValue);
        }

        /// <summary>
        /// Specify the C# code that will perform the verification during cook-time
        /// </summary>
        public override void ToCode()
        {
            // The generated code reads CurrentPageIndex of TreeListPager and compares it against
            // this step's PageIndex.
            base.ToCode(typeof(TreeListPager), "CurrentPageIndex", "PageIndex");
        }
        #endregion

    }
}
