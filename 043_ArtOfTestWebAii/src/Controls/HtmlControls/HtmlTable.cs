using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Asserts tables.
    /// </summary>
    public static class HtmlTableAssertExtensions
    {
        private static AssertTable tableAssert;

        static HtmlTableAssertExtensions()
        {
            tableAssert = new AssertTable();
        }

        /// <summary>
        /// Asserts the state of this control.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static AssertTable AssertTable(this HtmlTable control)
        {
            // Like the other assert helpers, this shares one static instance, so the target is
            // overwritten by each call.
            tableAssert.Target = control;
            return tableAssert;
        }

        /// <summary>
        /// Asserts the state of this control.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="throwOnFailure"></param>
        /// <returns></returns>
        public static AssertTable AssertTable(this HtmlTable control, bool throwOnFailure)
        {
            // Makes a separate assert so this call's throw setting does not change the shared
            // instance.
            return new AssertTable(control, throwOnFailure);
        }
    }

    /// <summary>
    /// Object Model for <c>'table'</c> HTML control.
    /// </summary>
    public class HtmlTable : HtmlContainerControl
    {
        private List<HtmlTableRow> _headRows;
        private List<HtmlTableRow> _rows;
        private List<HtmlTableRow> _bodyRows;
        private List<HtmlTableRow> _footRows;

        public HtmlTable(Element element) : base(element) { }

        public HtmlTable() { }

        /// <summary>
        /// Assigns the element to this control object.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // This must always be a table element control
            ValidateTag("table");

            // All four lists are reset before rows are gathered, so assigning a new element clears
            // stale rows.
            _rows = new List<HtmlTableRow>();
            _footRows = new List<HtmlTableRow>();
            _headRows = new List<HtmlTableRow>();
            _bodyRows = new List<HtmlTableRow>();
            GetRows();
        }

        /// <summary>Gets the "border" attribute value.</summary>
        public string Border
        {
            get { return GetAttributeAsString("border"); }
        }

        /// <summary>Gets the "caption" attribute value.</summary>
        public string Caption
        {
            get { return GetAttributeAsString("caption"); }
        }

        /// <summary>Gets the "cellPadding" attribute value.</summary>
        public string CellPadding
        {
            get { return GetAttributeAsString("cellPadding"); }
        }

        /// <summary>Gets the "cellSpacing" attribute value.</summary>
        public string CellSpacing
        {
            get { return GetAttributeAsString("cellSpacing"); }
        }

        /// <summary>Gets the "width" attribute value.</summary>
        public string Width
        {
            get { return GetAttributeAsString("width"); }
        }

        /// <summary>
        /// Gets the row at the specified index of <see cref="Rows"/>.
        /// </summary>
        /// <param name="index"></param>
        public HtmlTableRow this[int index]
        {
            get { return Rows[index]; }
        }

        /// <summary>
        /// Gets the rows within the 'tbody' element.
        /// </summary>
        public ReadOnlyCollection<HtmlTableRow> BodyRows
        {
            get { return new ReadOnlyCollection<HtmlTableRow>(_bodyRows); }
        }

        /// <summary>
        /// Gets the rows within the 'thead' element.
        /// </summary>
        public ReadOnlyCollection<HtmlTableRow> HeadRows
        {
            get { return new ReadOnlyCollection<HtmlTableRow>(_headRows); }
        }

        /// <summary>
        /// Gets the rows within the 'tfoot' element.
        /// </summary>
        public ReadOnlyCollection<HtmlTableRow> FootRows
        {
            get { return new ReadOnlyCollection<HtmlTableRow>(_footRows); }
        }

        /// <summary>
        /// Gets the body rows if any exist, otherwise the rows directly within the table.
        /// </summary>
        public ReadOnlyCollection<HtmlTableRow> Rows
        {
            get
            {
                // When a tbody exists, tr elements placed directly under the table are ignored
                // here and in AllRows.
                if (_bodyRows.Count > 0)
                    return new ReadOnlyCollection<HtmlTableRow>(_bodyRows);
                return new ReadOnlyCollection<HtmlTableRow>(_rows);
            }
        }

        /// <summary>
        /// Gets the head rows, then <see cref="Rows"/>, then the foot rows.
        /// </summary>
        public ReadOnlyCollection<HtmlTableRow> AllRows
        {
            get
            {
                List<HtmlTableRow> allRows = new List<HtmlTableRow>();
                allRows.AddRange(_headRows);
                // Uses Rows, not both lists, so rows are never counted twice; with head=1, body=3
                // and foot=1 this gives 5.
                allRows.AddRange(Rows);
                allRows.AddRange(_footRows);
                return new ReadOnlyCollection<HtmlTableRow>(allRows);
            }
        }

        /// <summary>
        /// Gets the number of cells in the first row, or 0 when there are no rows.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                // Counts only the first row's cells; colspan is ignored, so a merged header can
                // report fewer columns.
                if (Rows.Count > 0)
                    return Rows[0].Cells.Count;
                return 0;
            }
        }

        private void GetRows()
        {
            foreach (Element child in _element.Children)
            {
                // If there are several tbody elements, each one replaces the last, so only the
                // final section's rows are kept.
                if (child.TagName.Equals("thead", StringComparison.OrdinalIgnoreCase))
                    _headRows = BuildRows(child);
                else if (child.TagName.Equals("tbody", StringComparison.OrdinalIgnoreCase))
                    _bodyRows = BuildRows(child);
                else if (child.TagName.Equals("tfoot", StringComparison.OrdinalIgnoreCase))
                    _footRows = BuildRows(child);
                else if (child.TagName.Equals("tr", StringComparison.OrdinalIgnoreCase))
                    _rows.Add(new HtmlTableRow(child));
            }
        }

        private List<HtmlTableRow> BuildRows(Element element)
        {
            List<HtmlTableRow> rows = new List<HtmlTableRow>();
            foreach (Element child in element.Children)
            {
                // Only direct tr children are taken; rows of nested tables are not collected.
                if (child.TagName.Equals("tr", StringComparison.OrdinalIgnoreCase))
                    rows.Add(new HtmlTableRow(child));
            }
            return rows;
        }
    }
}
