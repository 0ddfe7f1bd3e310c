using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Validates the RadGridTableView.PageCount
    /// </summary>
    [Serializable]
    [DataContract(Name="PageCountVerificationDescriptor")]
    public class PageCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected page count; stays 0 after parameterless construction until deserialized.
        /// </summary>
        private int count;
        /// <summary>
        /// Initializes a new instance of the PageCountVerificationDescriptor class.
        /// </summary>
        /// <param name="gridTable">The RadGridTableView</param>
        /// <param name="pageCount">The expected value</param>
        public PageCountVerificationDescriptor(Element gridTable, int pageCount)
            : base("RadGridTable", gridTable)
        {
            this.count = pageCount;

            // Add custom controls targeted
            this.TargetsCustomControlTypes.Add(this.ControlName,
                typeof(RadGridTableViewHtmlControl));
        }

        public PageCountVerificationDescriptor()
        {
        }

        /// <summary>
        /// The expected page count
        /// </summary>
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name="PageCount")]
        [Description("The table view page count.")]
        public int PageCount
        {
            get { return count; }
            set { count = value;
            // Notifies the designer and data-driven binding of the change.
            OnPropertyChanged("PageCount");
            }
        }

        /// <summary>
        /// Gets a short desctiption of the rule
        /// </summary>
        protected override string Description
        {
            get
            {
                // Example: Is with 5 gives "page count is '5'."
                return string.Format("page count {0} '{1}'.", ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"), PageCount);
            }
        }

        /// <summary>
        /// Gets the quick Tasks
        /// </summary>
        /// <returns>All possible Quick Tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return
                new IQuickTask[]
				{
					new PageCountQuickTask()
				};
        }

        /// <summary>
        /// Verify
        /// </summary>
        /// <param name="targetBrowser">the browser</param>
        public override void Verify(Browser targetBrowser)
        {
            RadGridTableViewHtmlControl tableCtrl = ControlElement.As<RadGridTableViewHtmlControl>();
            // Page count is read live from the table view when the check runs.
            int actualValue = tableCtrl.PageCount;

            // Is fails on mismatch; IsNot fails only on an exact match.
            if ((IsOrIsNot == SimpleBooleanLogic.Is && PageCount != actualValue) ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && PageCount == actualValue))
            {
                string message = "RadGridTable: page count verification failed";
                string expectedValue = (IsOrIsNot == SimpleBooleanLogic.Is) ? PageCount.ToString() : "not " + PageCount;
                throw new VerificationException(targetBrowser, this, message, expectedValue, actualValue.ToString());
            }
        }

		/// <summary>
		/// Create the actual code that performs this verification
		/// </summary>
		/// <returns>Generated code</returns>
		public override void ToCode()
		{
			base.ToCode();

			// Same text as Verify so both report alike.
			string message = "RadGridTable: page count verification failed";
			this.ToCode(message,
				typeof(RadGridTableViewHtmlControl),
				"PageCount",
				PageCount,
				IsOrIsNot == SimpleBooleanLogic.Is);
		}
    }
}
