/*
 * Verifies a tab's Index value. It compares the number read from the live tab with the expected
 * TabIndex through the numeric comparer base. ExtractData stores the live index under "TabIndex",
 * Verify reads that key back and compares it with the bound expected value, and ToCode maps
 * RadTab's Index member to the TabIndex property. TabText is read-only in the property grid and
 * only labels the description and failure message.
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using System;
    using System.ComponentModel;
    using Common;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;

    [DataContract(Name = "TabIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTabStrip")]
    [Serializable]
    public class TabIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// This is the expected index, exposed and serialized as TabIndex. It is compared with the
        /// live index and not used to find the tab.
        /// </summary>
        private int index;
        /// <summary>
        /// This is the tab text used only in messages.
        /// </summary>
        private string text;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves both fields at their defaults and registers no custom target control type.
        /// </summary>
        public TabIndexVerificationDescriptor()
        {
        }

        public TabIndexVerificationDescriptor(Element item, int index, string text)
            : base("Tab", item)
        {
            // The index passed in is the one captured when the step was created. It becomes the
            // expected value of later runs.
            this.index = index;
            this.text = text;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadTab));
        }

        #endregion

        #region Properties

        [Category("Behavior")]
        [DataMember(Name = "TabText")]
        [Description("Get or set the text of the tab.")]
        [DataDriven()]
        [ReadOnly(true)]
        public string TabText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged("TabText");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "TabIndex")]
        [Description("Get or set the index of the tab.")]
        [DataDriven()]
        public int TabIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged("TabIndex");
            }
        }

        protected override string Description
        {
            get
            {
                // An extraction step reads, for example, "'Home' index". A verification step reads
                // "'Home' index '<CompareType>' '2'.".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("'{0}' index", TabText);
                }
                else
                {
                    return String.Format("'{0}' index '{1}' '{2}'.",
                                         TabText, CompareType, TabIndex);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The failure text names the tab and the comparison but not the expected or actual
                // index.
                return String.Format("{0}: '{1}' index '{2}' verification failed",
                                         "Tab",
                                         TabText,
                                         CompareType);
            }
        }

        #endregion

        #region Methods

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The index is read from the live tab at extraction time, independent of the stored
            // field.
            int index = ControlElement.As<RadTab>().Index;

            // The "TabIndex" key must match the key that Verify reads.
            dataStore.Add("TabIndex", index);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("TabIndex");
            // The expected value comes through BindData under the TabIndex property name.
            int expected = this.BindData<int>("TabIndex");

            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Both names are passed because the RadTab member is called Index while the descriptor
            // property is TabIndex.
            ToCode(typeof(RadTab), "Index", "TabIndex");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new TabIndexQuickTask(),
            };
        }

        #endregion
    }
}
