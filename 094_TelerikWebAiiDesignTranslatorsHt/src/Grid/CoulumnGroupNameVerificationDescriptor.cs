/*
 * A string-comparison step checks the group name of a RadGrid column header. ExtractData stores
 * the header's GroupName under the GroupName key. Verify compares that stored entry with the bound
 * GroupName property using the base string operator, and GetQuickTasks points back to
 * ColumnGroupNameQuickTask, which creates this step.
 */
using System;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    [Serializable]
    [DataContract(Name = "CoulumnGroupNameVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class CoulumnGroupNameVerificationDescriptor : StringComparerVerificationDescriptor
    {
        private string name;
        /// <summary>
        /// Passes "RadGridColumn" to the base and registers GridTableHeader for that control name,
        /// the wrapper used in ExtractData.
        /// </summary>
        public CoulumnGroupNameVerificationDescriptor(Element headerCell, string name)
            : base("RadGridColumn", headerCell)
        {
            this.name = name;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        /// <summary>
        /// Leaves the name null and registers no control type.
        /// </summary>
        public CoulumnGroupNameVerificationDescriptor() { }

        [Category("Behavior")]
        [Description("The column group name.")]
        [DataDriven]
        [DataMember(Name = "GroupName")]
        [SentenceParam("", IsExtractedValue = true)]
        public string GroupName
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged("GroupName");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "group name";
                else
                    return string.Format("group name '{0}' '{1}'.", CompareType.ToString(), GroupName);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // A fixed text with no operator or values.
                return "RadGridColumn: group name verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{
               new ColumnGroupNameQuickTask()
           };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            GridTableHeader header = ControlElement.As<GridTableHeader>();
            dataStore.Add("GroupName", header.GroupName);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string target = dataStore.GetValue<string>("GroupName");
            string value = BindData<string>("GroupName");
            // Stored header name first, bound expected name second, in the same order as the gauge
            // descriptors.
            return GenerateVerificationResult(target, value);
        }

        public override void ToCode()
        {
            // Only the control type and property are given, without a parameter name.
            ToCode(typeof(GridTableHeader), "GroupName");
        }
    }
}
