using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System;

namespace Telerik.WebAii.Controls.Html
{
    #region [ TreeListCommandItem class ]

    /// <summary>
    /// This class allows you to automate the HTML container of the Telerik Command Item..
    /// </summary>
    public class TreeListCommandItem : HtmlTableCell
    {
        #region [ Fields ]

        HtmlFindExpression cellLocator;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Default contstructor.
        /// </summary>
        public TreeListCommandItem()
        {
            InitializeCellLocator();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The <see cref="Element" /> of the TreeListCommandItem.</param>
        public TreeListCommandItem(Element element)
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
                // A validation failure is reported through AssignFailed and then rethrown, so the
                // caller still sees the exception.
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

        /// <summary>
        /// Clicks on a built-in export button(Excel/PDF/Word).
        /// </summary>
        /// <param name="export">An enum member identifying the exporting type.</param>
        public void ExportButtonClick(TreeListExportType export)
        {
            string buttonId = string.Empty;
            string btnExportId = string.Empty;

            #region [ Locate the built-In Export Buttons ]
            switch (export)
            {
                case TreeListExportType.Excel:
                    buttonId = "ExcelButton";
                    // Refreshes the cell before the search so that buttons rendered since the last
                    // read are found.
                    this.Refresh();
                    break;
                case TreeListExportType.Pdf:
                    buttonId = "PdfButton";
                    this.Refresh();
                    break;
                case TreeListExportType.Word:
                    buttonId = "WordButton";
                    this.Refresh();
                    break;
                // An unmapped value leaves buttonId empty, and the search then matches any id
                // containing "ExportTo".
                default:
                    break;
            }
            #endregion

            btnExportId = "ExportTo" + buttonId;
            // The id is matched as a substring within this cell, so container-prefixed ids such as
            // "...ExportToExcelButton" also match.
            HtmlControl button = Find.ByAttributes("id=~" + btnExportId).As<HtmlButton>();
            if (button == null)
            {
                throw new InvalidOperationException(string.Format("No export to '{0}' found!", btnExportId));
            }
            else
            {
                button.MouseClick();
            }
        }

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
            // Matches a td whose class contains rtlCommandCell, the tree-list command row cell.
            cellLocator = new HtmlFindExpression("class=~rtlCommandCell",
                                  "tagname=td");
        }

        #endregion
    }
    #endregion
}
