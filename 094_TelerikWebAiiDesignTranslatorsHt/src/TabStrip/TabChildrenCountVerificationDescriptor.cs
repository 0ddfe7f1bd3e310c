/*
 * Verifies how many child tabs a single tab has. It compares a count read from the live tab with
 * the expected TabCount through the numeric comparer base. ExtractData stores the live count under
 * the "TabCount" key, and Verify reads that same key and compares it with the bound expected
 * value, so the two keys must stay in step. TabText only labels the step in its description and
 * failure message and plays no part in the comparison. The name TabCount is also used for the
 * property, the data member and the generated code.
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using Common;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;

    [DataContract(Name = "TabChildrenCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTabStrip")]
    [Serializable]
    public class TabChildrenCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// This is the expected child count, exposed and serialized as TabCount. It is compared
        /// with the live value and never used to find the tab.
        /// </summary>
        private int count;
        /// <summary>
        /// This is a label only. It is read-only in the property grid and appears only in the
        /// description and failure text.
        /// </summary>
        private string tabText;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves both fields at their defaults. Unlike the other constructor, it registers no
        /// custom target control type.
        /// </summary>
        public TabChildrenCountVerificationDescriptor()
        {
        }

        public TabChildrenCountVerificationDescriptor(Element tabElement, int count, string text)
            : base("Tab", tabElement)
        {
            // The count passed in is the value captured when the step was created. It becomes the
            // expected value of later runs.
            this.count = count;
            tabText = text;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadTab));
        }

        #endregion

        #region Properties

        [Category("Behavior")]
        [DataMember(Name = "TabText")]
        [ReadOnly(true)]
        [Description("Get or set the tab text.")]
        [DataDriven]
        public string TabText
        {
            get
            {
                return tabText;
            }
            set
            {
                tabText = value;
                OnPropertyChanged("TabText");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "TabCount")]
        [Description("Get or set the tab count of the TabStrip.")]
        [DataDriven]
        public int TabCount
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("TabCount");
            }
        }

        protected override string Description
        {
            get
            {
                // An extraction step only names what it reads, such as "'Home' tab count". A
                // verification step adds the comparison, giving for example "'Home' tab count
                // '<CompareType>' '3'.".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("'{0}' tab count", TabText);
                }
                else
                {
                    return String.Format("'{0}' tab count '{1}' '{2}'.",
                                         TabText, CompareType, TabCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The message names the comparison but not the numbers, so the expected and actual
                // counts do not appear in it.
                return String.Format("{0}: '{1}' children count '{2}' verification failed",
                                         "Tab",
                                         TabText,
                                         CompareType);
            }
        }

        #endregion

        #region Methods

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live count comes from RadTab.TabCount at extraction time. It is never taken from
            // the stored field.
            int count = ControlElement.As<RadTab>().TabCount;

            dataStore.Add("TabCount", count);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("TabCount");
            // The expected value is obtained through BindData under the TabCount property name
            // rather than read from the field directly.
            int expected = this.BindData<int>("TabCount");

            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Only one name is passed because the RadTab member and the descriptor property are
            // both called TabCount.
            ToCode(typeof(RadTab), "TabCount");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new TabChildrenCount(),
            };
        }

        #endregion
    }
}
