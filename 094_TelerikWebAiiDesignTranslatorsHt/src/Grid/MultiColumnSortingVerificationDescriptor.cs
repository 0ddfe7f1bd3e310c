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
    /// Descriptor class to support verification of grid's multi-column sorting.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MultiColumnSorting", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class MultiColumnSortingVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructor(s)

        /// <summary>
        /// Multi-column sorting verification constructor.
        /// </summary>
        /// <param name="gridTable">The grid reference.</param>
        /// <param name="isAllowed">The value to verify.</param>
        public MultiColumnSortingVerificationDescriptor(Element gridTable, bool isAllowed)
            : base("RadGridTable", gridTable)
        {
            // Allowed maps to Is, so the IsOrIsNot setting alone determines the expected state.
            this.IsOrIsNot = (isAllowed) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Only this constructor registers GridTableView; the default constructor leaves the
            // mapping empty.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }

        /// <summary>
        /// Multi-column sorting verification default constructor.
        /// </summary>
        public MultiColumnSortingVerificationDescriptor()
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

                    return "multi-column sorting allowed state";

                // Example: IsNot gives "multi-column sorting is not allowed.".
                return string.Format("multi-column sorting {0} allowed.", ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"));
            }
        }

        /// <summary>
        /// Gets the error message upon failing verification.
        /// </summary>
        protected override string FailureMessage
        {
            // This message says "enabled" while the description says "allowed"; both refer to
            // AllowMultiColumnSorting.
            get { return "RadGridTable: multi-column sorting enabled verification failed"; }
        }
        #endregion // Properties
        #endregion 

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MultiColumnSortingQuickTask() };
        }

        #region ExtractData_Verify_ToCode
        /// <summary>
        /// Method to support extraction.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The value is read from the grid's AllowMultiColumnSorting property and stored under
            // the key that Verify reads.
            dataStore.Add("AllowMultiColumnSorting", this.ControlElement.As<GridTableView>().AllowMultiColumnSorting);
        }

        /// <summary>
        /// Method to support verification.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actual = dataStore.GetValue<bool>("AllowMultiColumnSorting");
            // IsOrIsNot maps to a boolean: Is becomes true and IsNot becomes false.
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is) ? true : false;

            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Translate the verification descriptor into code.
        /// </summary>
        public override void ToCode()
        {
            // The generated code checks the same property name used in extraction.
            ToCode(typeof(GridTableView), "AllowMultiColumnSorting");
        }

        #endregion // Extraction/Verify methods
        #endregion
    }
}
