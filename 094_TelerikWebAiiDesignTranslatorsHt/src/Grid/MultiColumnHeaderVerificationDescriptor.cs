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
    /// <summary>
    /// A verifciation descriptor that verifies if a given GridTable is a
    /// multi column grid.
    /// </summary>
    /// <remarks>
    /// Multi column grid headers are the grid headers that apear when the GridTableView
    /// is configured wiht multiple HeaderRows.
    /// </remarks>
    [Serializable]
    [DataContract(Name = "MultiColumnHeaderVerificationDescriptor", Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class MultiColumnHeaderVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The boolean maps to the operator: true means the step expects multi column headers,
        /// false means it expects none.
        /// </summary>
        public MultiColumnHeaderVerificationDescriptor(Element gridTable, bool isMultiColumn)
            : base("RadGridTable", gridTable)
        {
            IsOrIsNot = isMultiColumn ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // The element is resolved as a GridTableView under the "RadGridTable" control name.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }

        /// <summary>
        /// Used by deserialization. IsOrIsNot then comes from the base class's stored state.
        /// </summary>
        public MultiColumnHeaderVerificationDescriptor() { ;}

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "multi column headers are enabled.";
                else
                    return string.Format("multi column headers {0} enabled.", IsOrIsNot == SimpleBooleanLogic.Is ? "are" : "are not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadGridTable: multi column headers verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{
               new MultiColumnHeaderQuickTask()
           };
        }

        #region Descriptor Operations
        /// <summary>
        /// Extract target info
        /// </summary>
        /// <param name="targetHost">Live host performing this operation</param>
        /// <param name="dataStore">DataStore to store extracted data.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores whether the live table has multi column headers, as a bool under
            // "MultiColumnHeaderEnabled".
            dataStore.Add("MultiColumnHeaderEnabled", ControlElement.As<GridTableView>().HasMultiColumnHeaders);
        }

        /// <summary>
        /// This method is used to verify an extracted set of data against a data provided
        /// applying the same logic intended to be used during automation time.
        /// </summary>
        /// <remarks>
        /// This method allows data driven verifications, and custom verification logic.  
        /// </remarks>
        /// <param name="dataStore">Data extracted previously using ExtractData method. 
        /// This data is then used for verification</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expectation is derived from the operator alone. Is means true is expected, and
            // IsNot means false is expected.
            bool valueToVerify = this.IsOrIsNot == SimpleBooleanLogic.Is;
            bool retrieved = dataStore.GetValue<bool>("MultiColumnHeaderEnabled");

            // This compares the expected flag with the live flag. The operator already produced
            // the expected flag, so check how the base applies IsOrIsNot again before changing
            // this.
            return GenerateVerificationResult(valueToVerify, retrieved);
        }

        public override void ToCode()
        {
            ToCode(typeof(GridTableView), "HasMultiColumnHeaders");
        }
        #endregion
    }
}
