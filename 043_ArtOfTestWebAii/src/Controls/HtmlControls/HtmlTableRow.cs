using System;
using System.Collections.Generic;
using System.Diagnostics;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'tr'</c> HTML control.
    /// </summary>
    public class HtmlTableRow : HtmlContainerControl
    {
        private List<HtmlTableCell> _cells;

        public HtmlTableRow(Element element) : base(element) { }

        public HtmlTableRow() { }

        /// <summary>
        /// Assigns the element to this control object.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // This must always be a tr element control
            ValidateTag("tr");

            // Cells are gathered once at assignment; cells added later are not in the list.
            _cells = new List<HtmlTableCell>();
            GetCells();
        }

        /// <summary>Gets the "align" attribute value.</summary>
        public string Align
        {
            get { return GetAttributeAsString("align"); }
        }

        /// <summary>Gets the index of this row within its table.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int RowIndex
        {
            get
            {
                try
                {
                    return _element.GetValue<int>("rowIndex");
                }
                catch (Exception ex)
                {
                    throw new Exception("The rowIndex value was not of the expected type", ex);
                }
            }
        }

        /// <summary>
        /// Gets the cell at the specified index.
        /// </summary>
        /// <param name="index"></param>
        public HtmlTableCell this[int index]
        {
            get { return _cells[index]; }
        }

        /// <summary>
        /// Gets the cells of this row.
        /// </summary>
        public List<HtmlTableCell> Cells
        {
            // Returns the live list itself, so callers can change the row's cell collection.
            get { return _cells; }
        }

        private void GetCells()
        {
            foreach (Element child in _element.Children)
            {
                // Case sensitive, the same as the cell's own tag check, so cell tags must match
                // it.
                if (child.TagName.Equals("td") || child.TagName.Equals("th"))
                    _cells.Add(new HtmlTableCell(child));
            }
        }
    }
}
