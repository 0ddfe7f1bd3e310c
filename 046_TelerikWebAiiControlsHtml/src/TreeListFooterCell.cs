using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;

namespace Telerik.WebAii.Controls.Html
{
    #region [ TreeListFooterCell class ]

    /// <summary>
    /// This class allows you to automate the HtmlTableCell located within the footer of the Telerik RAD TreeList.
    /// </summary>
    public class TreeListFooterCell : HtmlTableCell
    {
        #region [ Fields ]

        HtmlFindExpression cellLocator;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Default contstructor.
        /// </summary>
        public TreeListFooterCell()
        {
            InitializeCellLocator();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The <see cref="Element" /> of the TreeListFooterCell.</param>
        public TreeListFooterCell(Element element)
            : base(element)
        {
            InitializeCellLocator();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Retrieves the HTML expression used to search for this control using Find class.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return cellLocator;
            }
        }

        /// <summary>
        /// Returns the text contained in this cell.
        /// </summary>
        public string CellText
        {
            get
            {
                string innerText = BaseElement.GetPreservedInnerText(true);

                // A cell that holds only "&nbsp;" is treated as empty. Otherwise each entity
                // becomes a space and the result is trimmed; for example "&nbsp;12&nbsp;" gives
                // "12".
                if (!("&nbsp;".Equals(innerText)))
                {
                    return (innerText.Replace("&nbsp;", " ")).Trim();
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        #region [ Methods ]

        /// <summary>
        /// Override to perform needed processing.
        /// </summary>
        /// <param name="e">New Element to assign.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                ValidateControl();
            }
            catch (Exception ex)
            {
                // Assign failled
                AssignFailed(ex);
                // Rethrow
                throw;
            }
        }
        #endregion

        #region [ Asserts ]
        /// <summary>
        /// Returns an assert class that you can use to check and assert this control's state.
        /// </summary>
        /// <returns>ControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        #region [ Utility Methods ]

        private void InitializeCellLocator()
        {
            // "class=-" matches a td that has no class attribute.
            cellLocator = new HtmlFindExpression("class=-",
                                  "tagname=td");
            // The -1 level constrains any ancestor, not a fixed depth, to have a class containing
            // both "Footer" and "rtl". This limits the search to cells in a tree-list footer row.
            HierarchyConstraint rowQualifier = new HierarchyConstraint(new HtmlFindExpression("class=~Footer", "class=~rtl"), -1);
            cellLocator.AddHierarchyConstraint(rowQualifier);
        }

        #endregion
    }
    #endregion
}
