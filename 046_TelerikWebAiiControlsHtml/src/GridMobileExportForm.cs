/*
 * Wraps a grid's mobile export form div as a WebAii control, so tests can find it, read its
 * client-side visibility and click its buttons. Both constructors build the locator, which matches
 * a div whose class contains "rgMobileMenu rgMobileExportForm". AssignElement validates the
 * element once it is bound and rethrows any failure. Each click method searches through the form's
 * Find for an element whose class attribute contains a fixed class string, wraps it as a control
 * and clicks it. When that lookup yields null, the method throws InvalidOperationException with a
 * message naming the button.
 */
using System;
using System.Linq;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Html
{
    public class GridMobileExportForm : HtmlDiv
    {
        #region Fields
        /// <summary>
        /// Built by InitializeExportItemLocator in both constructors and returned as
        /// LocatorExpression; "class=~" matches a class attribute that contains the given text.
        /// </summary>
        private HtmlFindExpression exportLocator;
        #endregion

        #region Constructor(s)
        public GridMobileExportForm()
        {
            this.InitializeExportItemLocator();
        }

        public GridMobileExportForm(Element element)
            : base(element)
        {
            this.InitializeExportItemLocator();
        }
        #endregion

        #region Properties
        public override IFindExpression LocatorExpression
        {
            get { return exportLocator; }
        }

        public override string ClientSideLocator
        {
            // JavaScript lookup of the client component by element ID, e.g. ID "Grid1_mef" gives
            // "$find('Grid1_mef')".
            get { return string.Format("$find('{0}')", ID); }
        }
        #endregion

        #region Methods

        public override void AssignElement(Element e)
        {
            // The element is assigned before validation, so a failing ValidateControl is still
            // reported through AssignFailed, and the bare throw then rethrows it with its stack
            // intact.
            base.AssignElement(e);

            try
            {
                base.ValidateControl();
            }
            catch (Exception ex)
            {
                base.AssignFailed(ex);

                throw;
            }
        }

        /// <summary>
        /// Clicks on the Back button of the mobile export form
        /// </summary>
        public void BackButtonMobileFormClick()
        {
            // Contains tests the raw class string, so any element carrying rgBack anywhere in its
            // class matches; this one is wrapped as HtmlButton, while the export buttons are
            // wrapped as HtmlSpan.
            HtmlControl backButton = Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgBack"); })
                       .As<HtmlButton>();

            if (backButton == null)
            {
                throw new InvalidOperationException("Back button of mobile export form is not available!");
            }
            backButton.MouseClick();
        }

        public void WordButtonMobileExportFormClick()
        {
            // Contains matches only if the three classes appear in the class attribute in this
            // order and with this spacing; the CSV, Excel and PDF methods follow the same pattern
            // with a different last class.
            HtmlControl wordButton = Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgButton rgColumnItem rgWordExport"); })
                       .As<HtmlSpan>();

            if (wordButton == null)
            {
                throw new InvalidOperationException("Export to Word button of mobile export form is not available!");
            }
            wordButton.MouseClick();
        }

        public void CsvButtonMobileExportFormClick()
        {
            HtmlControl csvButton = Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgButton rgColumnItem rgCsvExport"); })
                       .As<HtmlSpan>();

            if (csvButton == null)
            {
                throw new InvalidOperationException("Export to Csv button of mobile export form is not available!");
            }
            csvButton.MouseClick();
        }

        public void ExcelButtonMobileExportFormClick()
        {
            HtmlControl excelButton = Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgButton rgColumnItem rgExcelExport"); })
                       .As<HtmlSpan>();

            if (excelButton == null)
            {
                throw new InvalidOperationException("Export to Excel button of mobile export form is not available!");
            }
            excelButton.MouseClick();
        }

        public void PdfButtonMobileExportFormClick()
        {
            HtmlControl pdfButton = Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgButton rgColumnItem rgPdfExport"); })
                       .As<HtmlSpan>();

            if (pdfButton == null)
            {
                throw new InvalidOperationException("Export to Pdf button of mobile export form is not available!");
            }

            pdfButton.MouseClick();
        }

        public void PrintButtonMobileExportFormClick()
        {
            // Only the single class rgPrint is required here, unlike the export buttons, which
            // need the full three-class sequence.
            HtmlControl printButton = Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgPrint"); })
                       .As<HtmlSpan>();

            if (printButton == null)
            {
                throw new InvalidOperationException("Print button of mobile export form is not available!");
            }

            printButton.MouseClick();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Indicates whether the mobile export form is visible or not
        /// </summary>
        public bool isMobileExportFormVisible
        {
            get
            {
                // Visibility comes from the client component's get_visible() call, not from the
                // element's style.
                return this.CallMethod<bool>("get_visible()");
            }
        }     
        #endregion

        #region Private Methods
        private void InitializeExportItemLocator()
        {
            exportLocator = new HtmlFindExpression("class=~rgMobileMenu rgMobileExportForm", "tagname=div");
        }
        #endregion
    }
}
