/*
 * Checks whether a grid column's sort order is, or is not, a given value. The constructor takes
 * the column name from the header cell's first child node and stores the expected order. Verify
 * reads the live order from the header cell control and throws a VerificationException on a
 * mismatch. ToCode emits the same comparison against the "SortOrder" property. Description and
 * both failure messages use the stored ColumnName, so they keep the name captured at construction.
 */
using System;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Holds state on all aspects for a single Telerik<sup>Â®</sup> ASP.NET AJAX <b>RadGrid</b> 
    /// HtmlControl to be used during an IsOrIsNot verification action.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="SortOrder")]
    public class ColumnSortOrderVerificationDescriptor
    : IsOrIsNotVerificationDescriptor
    {
        #region Private

        /// <summary>
        /// Column name used only in messages. It is set from the header cell at construction and
        /// shown read-only in the property grid.
        /// </summary>
        private string name;
        private GridColumnSortOrder order;

        #endregion

        #region Public

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="headerCell">The column header cell.</param>
        /// <param name="order">The sort order.</param>
        public ColumnSortOrderVerificationDescriptor(Element headerCell,
          GridColumnSortOrder order)
          : base("RadGridColumn", headerCell)
        {
            // Only the first child node's inner text is taken, so this indexing needs the header
            // cell to have at least one child node. Text in later child nodes is not part of the
            // name.
            this.name = headerCell.ChildNodes[0].InnerText;
            this.order = order;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridHeaderCellHtmlControl));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        // Empty constructor is needed for serialization; do not delete.
        public ColumnSortOrderVerificationDescriptor()
        {
        }

        /// <summary>
        /// The column name.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        [System.Runtime.Serialization.DataMember(Name="ColumnName")]
        [System.ComponentModel.Description("The column name.")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDriven]
        [System.ComponentModel.ReadOnly(true)]
        public string ColumnName
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                base.OnPropertyChanged("ColumnName");
            }
        }

        /// <summary>
        /// The column sorted type.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name="SortOrder")]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("The column sorted type.")]
        public GridColumnSortOrder SortOrder
        {
            get
            {
                return this.order;
            }
            set
            {
                this.order = value;
                base.OnPropertyChanged("SortOrder");
            }
        }

        /// <summary>
        /// Descriptor Description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // With None, the message leaves out the column name and order. Is gives "column is
                // sorted." and IsNot gives "column is not sorted."
                if (this.SortOrder == GridColumnSortOrder.None)
                {
                    return string.Format(
                      CultureInfo.CurrentCulture, "column {0} sorted.",
                      ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"));
                }
                // For column "Price" with IsNot, the message reads "column 'Price' sort order is
                // not '<order name>'.", where the order name comes from the enum's ToString.
                return string.Format(CultureInfo.CurrentCulture, 
                  "column '{0}' sort order {1} '{2}'.", this.ColumnName,
                  ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"),
                  this.SortOrder.ToString());
            }
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns>The quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColumnSortOrderQuickTask() };
        }

        /// <summary>
        /// Verify routine.
        /// </summary>
        /// <param name="targetBrowser">The target browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadGridHeaderCellHtmlControl element = this.ControlElement.As<RadGridHeaderCellHtmlControl>();
            GridColumnSortOrder childColumnSortType = element.SortOrder;
            bool isOrder = (IsOrIsNot == SimpleBooleanLogic.Is);
            // Is fails when the orders differ, and IsNot fails when they match. For example, an
            // expected None with IsNot fails only when the live order is also None.
            if (isOrder && SortOrder != childColumnSortType 
              || !isOrder && SortOrder == childColumnSortType)
            {
                string errorMessage = String.Format(
                  CultureInfo.CurrentCulture, "RadGridColumn: column '{0}' sort order " + 
                  "verification failed", this.ColumnName);
                // With IsNot, the expected text is "not " plus the order name. It is reported
                // beside the live order's name.
                string expected = isOrder ? this.SortOrder.ToString() :
                  "not " + this.SortOrder;
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(
                  targetBrowser, this, errorMessage, expected, 
                  childColumnSortType.ToString());
            }
        }

        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = String.Format(CultureInfo.CurrentCulture,
              "RadGridColumn: column '{0}' sort order verification failed", ColumnName);
            // Passes the stored order and the Is flag, so the generated code compares the same
            // property in the same direction as Verify.
            ToCode(message, typeof(RadGridHeaderCellHtmlControl), "SortOrder",
              this.SortOrder, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion

    }
}
