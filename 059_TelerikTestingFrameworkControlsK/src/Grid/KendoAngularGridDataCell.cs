/*
 * Wraps one data cell of the grid and reports its text, its position and whether it is selected.
 * When a validated element is assigned, AssignElement records the enclosing
 * KendoAngularGridDataItem. Selected and VIndex read that parent, so they need a cell bound
 * through AssignElement with a matching row above it.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.Angular.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Grid
{
    public class KendoAngularGridDataCell : KendoAngularHtmlTableCellBase
    {
        public KendoAngularGridDataCell()
        {
        }

        public KendoAngularGridDataCell(Element element) : base(element)
        {
        }

        /// <summary>
        /// Set in AssignElement, and left null when validation fails.
        /// </summary>
        public KendoAngularGridDataItem ParentGridDataItem { get; private set; }

        public string CellText
        {
            get
            {
                return InnerText.Trim();
            }
        }

        public bool Selected
        {
            get
            {
                // Check if cell is selected because it's context is selected (row selected)
                if (ParentGridDataItem.CssClass.Contains(KendoAngularGridConstants.CssSelectedItem))
                {
                    return true;
                }
                // Check if cell is selected (cell selected)
                return CssClass.Contains(KendoAngularGridConstants.CssSelectedItem);
            }
        }

        public int HIndex
        {
            // The horizontal position comes from the base class CellIndex, while VIndex uses the
            // parent row's item index.
            get { return CellIndex; }
        }

        public bool Groupable
        {
            // The script result comes back as text and is parsed by Convert.ToBoolean. That call
            // accepts true or false in any case, returns false for null and throws FormatException
            // for other text.
            get { return System.Convert.ToBoolean(CallMethod<string>("options.groupable")); }
        }

        public int VIndex
        {
            get { return ParentGridDataItem.ItemIndex; }
        }

        public void ClickItem()
        {
            // Uses a real mouse click rather than a script click.
            MouseClick();
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                ParentGridDataItem = Parent<KendoAngularGridDataItem>();
            }
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(KendoAngularGridConstants.DataCellFindExpression);
        }
    }
}
