/*
 * Recognizes the filter row inside a grid and turns a click on a column's filter button into a
 * filter menu action. Locators finds the row, and ParentLocators limits the search to elements
 * under a grid. TranslateCommand maps the click to the text of the matching cell in the preceding
 * row. No verifications are offered.
 */
using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using Telerik.Web.UI.Translators.RadMenu;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class GridFilterItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused after that.
        /// </summary>
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // Matches a tr whose class attribute contains GridFilterRow_, whatever follows
                    // it.
                    FindParam fParam = new FindParam(new string[] { "class=~GridFilterRow_" });
                    fParam.TagName = "tr";

                    findParams = new FindParam[] { fParam };
                }

                return findParams;
            }
        }
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(GridTranslator) };
            }
        }

        #region IActionTranslator Members

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element capturedElement = command.Element;
            ElementType elementType = capturedElement.ElementType;
            string cssClass = capturedElement.GetAttributeValueOrEmpty("class");
            // All three conditions must hold: the command is a click, the target is an anchor, and
            // its class is exactly rgFilter. Anything else returns false with a null descriptor.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click &&
                    elementType == ElementType.HtmlAnchor &&
                    cssClass.Equals("rgFilter"))
            {
                int cellIndex = capturedElement.Parent.As<HtmlTableCell>().CellIndex;
                int rowIndex = translatorLocatorElement.As<HtmlTableRow>().RowIndex;
                // Takes the child at position rowIndex - 1 of the filter row's parent and reads
                // the cell at the same index as the clicked cell. For example, with rowIndex 2 and
                // the button in cell 3, this is the InnerText of cell 3 in child 1.
                string controlId = ((HtmlContainerControl)translatorLocatorElement.Parent.ChildNodes[rowIndex - 1].As<HtmlTableRow>().Cells[cellIndex]).InnerText;

                recordedDescriptor = new FilterMenuPopupAction(translatorLocatorElement, controlId, cellIndex);

                return true;
            }

            return false;
        }

        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { };
        }

        #endregion
    }
}
