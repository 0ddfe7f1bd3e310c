using ArtOfTest.WebAii.Design;
namespace Telerik.Web.UI.Translators.RadGrid
{
    using System;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Extensibility;
    using System.ComponentModel;

    /// <summary>
    /// Verification descriptor that verifies the DetailTablesCount for a given Grid.
    /// Note: the RadGrid *should* be in HierarchyLoadMode='Client'.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DetailTablesCountVerificationDescriptor")]
    public class DetailTablesCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Count for this instance
        /// </summary>
        private int count;

        /// <summary>
        /// Initializes a new instance of the <see cref="DetailTablesCountVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="grid">RadGrid instance.</param>
        /// <param name="count">The DetailTablesCount </param>
        public DetailTablesCountVerificationDescriptor(Element grid, int count) : base(grid)
        {
            // The grid control type is registered under ControlName, so generated code can find
            // the grid as a RadGridHtmlControl.
            this.count = count;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridHtmlControl));
        }

        /// <summary>
        /// This default constructor will allow the translator to create instances declaratively.
        /// ************** DO NOT DELETE *****************
        /// </summary>
        public DetailTablesCountVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets the DetailTablesCount property for this instance.
        /// </summary>
        [DataMember(Name = "DetailTablesCount")]
        [Description("The detail tables count of the Grid.")]
        [Category("Behavior")]
        [DataDriven()]
        public int DetailTablesCount
        {
            get
            {
                return this.count;
            }

            // Raising the change notification keeps the recorder's property view in step with the
            // new value.
            set
            {
                this.count = value;
                OnPropertyChanged("DetailTablesCount");
            }
        }

        #region IVerificationDescriptor Members

        /// <summary>
        /// Gets a description of this instance.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("detail tables count {0} '{1}'.", IsOrIsNot==SimpleBooleanLogic.Is?"is":"is not", DetailTablesCount);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DetailTablesCountQuickTask() };
        }

        /// <summary>
        /// Verifies the DetailTablesCount for the Grid.
        /// </summary>
        /// <param name="targetBrowser">Target Browser instance.</param>
        /// <exception cref="ArtOfTest.WebAii.Design.Exceptions.VerificationException">This exception is thrown when verification fails.</exception>
        public override void Verify(Browser targetBrowser)
        {
            // Get the Grids DetailTablesCount.
            RadGridHtmlControl grid = this.ControlElement.As<RadGridHtmlControl>();
            // The count is read live from the page when Verify runs.
            int value = grid.DetailTablesCount;

            // Compare and verify.
            if((IsOrIsNot==SimpleBooleanLogic.Is)?(this.DetailTablesCount!=value):(this.DetailTablesCount==value) )
            {
                // Throw the appropriate error.
                string message = "RadGrid: detail tables count verification failed";

                // For IsNot the expected text reads "not 2", so the failure message shows the
                // negated expectation.
                string expected = (IsOrIsNot==SimpleBooleanLogic.Is)?DetailTablesCount.ToString():"not " + DetailTablesCount;
                throw new VerificationException(targetBrowser, this, message, expected, value.ToString());
            }
        }

        /// <summary>
        /// Generate code for the current instance.
        /// </summary>     
        public override void ToCode()
        {
            base.ToCode();

            string message = "RadGrid: detail tables count verification failed";
            // The same message and property name are passed, so generated code checks the same
            // condition as Verify.
            ToCode(message, typeof(RadGridHtmlControl), "DetailTablesCount", DetailTablesCount, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion
    }
}
