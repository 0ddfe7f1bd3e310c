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
	/// Descriptor class to support verification of the table's filter item visibility.
	/// </summary>
	[Serializable]
	[DataContract(Name = "TableFilterItemVisibleVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
	public class TableFilterItemVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor	
	{	
		#region Constructor(s)

		/// <summary>
		/// Table filter item visibility verification constructor.
		/// </summary>
		/// <param name="gridTable">The data item element.</param>
		/// <param name="isVisible">Whether the tables filter item is visible.</param>
        public TableFilterItemVisibleVerificationDescriptor(Element gridTable, bool isVisible)
            : base("RadGridTable", gridTable)
        {
            // The expected visibility is stored only as Is or IsNot; no separate boolean field
            // exists.
            this.IsOrIsNot = (isVisible) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Only this constructor registers the control type; the parameterless one does not.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }
        
        /// <summary>
        /// Table filter item visibility verification default constructor.
        /// </summary>
        public TableFilterItemVisibleVerificationDescriptor() { }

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

					return "filter item visibility";

				// Example: IsNot gives "filter item is not visible.".
				return string.Format("filter item {0} visible.", ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"));
			}
		}

		/// <summary>
		/// Gets the error message upon failing verification.
		/// </summary>
		protected override string FailureMessage
		{
			get { return "RadGridTable: filter item visibility verification failed"; }
		}
		#endregion // Properties
        #endregion 

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TableFilterItemVisibleQuickTask() };
        }

        #region ExtractData_Verify_ToCode
        /// <summary>
        /// Method to support extraction.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The "IsFilterItemVisible" key is shared with Verify, and the generated code uses the
            // same property name.
            dataStore.Add("IsFilterItemVisible", this.ControlElement.As<GridTableView>().IsFilterItemVisible);
        }

        /// <summary>
        /// Method to support verification.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is maps to true and IsNot to false.
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is) ? true : false;
            bool actual = dataStore.GetValue<bool>("IsFilterItemVisible");

            // Arguments are passed as expected then actual, the reverse of the order used by the
            // other boolean descriptors here.
            return GenerateVerificationResult(expected, actual);
        }

        /// <summary>
        /// Translate the verification descriptor into code.
        /// </summary>
        public override void ToCode()
        {
            // The expected value of the generated assertion comes from IsOrIsNot rather than from
            // a separate property.
            ToCode(typeof(GridTableView), "IsFilterItemVisible");
        }

        #endregion // Extraction/Verify methods
        #endregion
    }
}
