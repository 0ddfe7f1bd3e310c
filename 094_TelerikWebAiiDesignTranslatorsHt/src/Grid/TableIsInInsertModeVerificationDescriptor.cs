using System;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Descriptor class to support verification of grid table's insert mode.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TableIsInInsertModeVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class TableIsInInsertModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructor(s)

        /// <summary>
        /// Table insert mode verification constructor.
        /// </summary>
        /// <param name="gridTable">The grid reference.</param>
        /// <param name="insertModeValue">The value to verify.</param>
        public TableIsInInsertModeVerificationDescriptor(Element gridTable, bool insertModeValue)
            : base("RadGridTable", gridTable)
        {
            // The expected insert state is held entirely in IsOrIsNot.
            this.IsOrIsNot = (insertModeValue) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Registration happens only here; the parameterless constructor leaves
            // TargetsCustomControlTypes untouched.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }

        /// <summary>
        /// Table insert mode verification default constructor.
        /// </summary>
        public TableIsInInsertModeVerificationDescriptor()
        {
        }

        #endregion

        #region Properties

        #region CommonVerificationDescriptor Members

        /// <summary>
        /// Gets the description of this descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)

                    return "table insert mode state";

                // Example: Is gives "table is in insert mode.".
                return string.Format("table {0} in insert mode.", ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"));
            }
        }

        /// <summary>
        /// Gets the error message upon failing verification.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "RadGridTable: table insert mode verification failed"; }
        }
        #endregion // Properties
        #endregion 

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TableIsInInsertModeQuickTask() };
        }

        #region ExtractData_Verify_ToCode
        /// <summary>
        /// Method to support extraction.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Insert mode is judged by GridTableView.IsItemInserted, stored under the key that
            // Verify reads.
            dataStore.Add("IsItemInserted", this.ControlElement.As<GridTableView>().IsItemInserted);
        }

        /// <summary>
        /// Method to support verification.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actual = dataStore.GetValue<bool>("IsItemInserted");
            // Is means the table should be inserting an item, and IsNot means it should not.
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is) ? true : false;

            // Here actual comes first, as in the multi-column sorting descriptor.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Translate the verification descriptor into code.
        /// </summary>
        public override void ToCode()
        {
            // The generated code asserts IsItemInserted using the IsOrIsNot setting of this
            // descriptor.
            ToCode(typeof(GridTableView), "IsItemInserted");
        }
        #endregion // Extraction/Verify methods
        #endregion
    }
}
