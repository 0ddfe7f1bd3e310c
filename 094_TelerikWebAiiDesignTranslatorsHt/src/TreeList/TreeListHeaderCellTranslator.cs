/*
 * Records user actions on a tree list header cell as replayable action descriptors and offers the
 * verifications that can run against such a cell. Locators matches a th whose row has the class
 * rtlHeader, and ParentLocators places these cells under TreeListTranslator. TranslateCommand
 * tries the branches in a fixed order. A click on an id containing "InsertButton" gives an add
 * action, and any other click may give a sort action. A checkbox click or check gives a selection
 * action, and a drag-drop gives a reorder or resize action. The private helpers resolve column
 * names, test for header cells and find the cell under a drop point.
 */
using System;

// AWebAii namespaces
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.TreeList;
using ArtOfTest.WebAii.Design.Execution;

using ArtOfTest.Common.Win32;

using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Drawing;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// A control locator provider that locates the TreeListHeaderCell control.
    /// </summary>
    public class TreeListHeaderCellTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Fields (4)

        /// <summary>
        /// Cached find expressions, built on the first read of Locators and returned again on every
        /// later read.
        /// </summary>
        ArtOfTest.Common.IFindExpression[] findExpressions;
        #endregion Fields

        #region Constructors (1)

        #endregion Constructors

        #region Propterties (1)

        /// <summary>
        /// This tells when and how to recognize the control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // The expression is built only once, so every caller shares the same array
                // instance.
                if (findExpressions == null)
                {
                    HtmlFindExpression headerCell = new HtmlFindExpression("tagname=th");
                    HtmlFindExpression headerItem = new HtmlFindExpression("class=rtlHeader", "tagname=tr");

                    // Requires the th to have, at hierarchy offset -1, a tr with class rtlHeader,
                    // so cells of data rows are not located as header cells.
                    HierarchyConstraint headerItemConstraint = new HierarchyConstraint(headerItem, new int[] { -1 });
                    headerCell.AddHierarchyConstraint(headerItemConstraint);

                    findExpressions = new ArtOfTest.Common.IFindExpression[] { headerCell};
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// The translator types for immediate parents in the control hierarchy.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // Header cells are found only inside an element already located by
                // TreeListTranslator.
                return new Type[] { typeof(TreeListTranslator) };
            }
        }

        /// <summary>
        /// The control type that this locator targets.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(TreeListHeaderCell);
            }
        }

        #endregion Propterties

        #region Methods (2)

        #region Public Methods (2)

        /// <summary>
        /// Translates browser commands to control actions.
        /// </summary>
        /// <param name="translatorLocatorElement">The control translator element</param>
        /// <param name="command">The browser commmand that occured</param>
        /// <param name="recordedDescriptor">This variable is set by the method to the descriptor if success only</param>
        /// <returns>true on success, false on failure</returns>
        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Set first so that every path returning false leaves the out parameter null.
            recordedDescriptor = null;

            // The element that was acted upon when the command was invoked (captured).
            // NOTE: There is a difference between the elements that are your 
            // translator's responsibilities. The 'translatorLocatorElement' is the element
            // that was matched by your control finding expression and is the root element of your translation.
            // For instance if you were to capture events on following RadComboBox like so:
            //
            //  <div id="c">
            //      <a class="arrowButton" id="a"> </a>
            //      <div class="dropDown" id="d"> </div>
            //  </div>
            //
            // your locating expression finding element "c" is considered the 'translatorLocatorElement'
            // In your translation, the 'translatorLocatorElement' can be referenced when recording most of the control action/verification loctors.
            ArtOfTest.WebAii.ObjectModel.Element recordedElement =
                (ArtOfTest.WebAii.ObjectModel.Element)command.Element;

            string recordedElementId = recordedElement.IdAttributeValue;

            //recording TreeListSorting
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Checked before the column-name lookup, so a click on an insert button is
                // recorded as an add action and not as a sort.
                if (recordedElementId.Contains( "InsertButton"))
                {
                    recordedDescriptor = new TreeListItemAddEditDeleteAction(translatorLocatorElement,true);
                    return true;
                }

                // A null or empty name means the click was not on a sortable part, and control
                // falls through to the checkbox branch below.
                string columnName = DetermineColumnName(recordedElement, translatorLocatorElement);
                if (!string.IsNullOrEmpty(columnName))
                {
                    recordedDescriptor = new TreeListColumnSortActionDescriptor(translatorLocatorElement, columnName);
                    return true;
                }                
            }


            //recording TreeListColumnSelectAction
            if (command.BrowserCommandType == BrowserCommandType.Check || command.BrowserCommandType == BrowserCommandType.Click)
            {
                if (recordedElementId.Contains("_columnSelectCheckBox"))
                {
                    HtmlInputCheckBox checkbox;

                    // For a Click the checkbox is taken as the first child of the recorded
                    // element's parent; for a Check the recorded element is the checkbox. Checked
                    // is read after the command, so the new state is recorded.
                    if (command.BrowserCommandType == BrowserCommandType.Click)
                    {
                        checkbox = recordedElement.Parent.ChildNodes[0].As<HtmlInputCheckBox>();
                    }
                    else
                    {
                        checkbox = recordedElement.As<HtmlInputCheckBox>();
                    }

                    // The recorded element's parent; its own parent must carry rtlHeader, so
                    // checkboxes in data rows record nothing here.
                    Element trElement = recordedElement.Parent;

                    if (recordedElementId.Contains("_columnSelectCheckBox") && trElement.Parent.CssClassAttributeValue.Contains("rtlHeader"))
                    {
                        recordedDescriptor = new TreeListItemSelectionActionDescriptor(translatorLocatorElement, checkbox.Checked);
                        return true;
                    }
                }    
            }

            //recording TreeListColumnsReorderAction
            if ((command.CommandType.DesktopCommandType == DesktopCommandType.DragDrop))
            {
                // The drag may start on the th itself or on a child element inside it.
                if (IsTreeListTableHeader(recordedElement) || IsTreeListTableHeader(recordedElement.Parent))
                {
                    // The drop point is in window coordinates, so every rectangle compared with it
                    // below is first made relative to the content window.
                    ArtOfTest.Common.Design.DragDropWindowData dragDropData = command.Data as ArtOfTest.Common.Design.DragDropWindowData;
                    Point dropPoint = new Point(dragDropData.WindowDropPointX, dragDropData.WindowDropPointY);
                    TreeListHeaderCell treeHeaderCell = translatorLocatorElement.As<TreeListHeaderCell>();
                    HtmlTableRow hcHeader = (HtmlTableRow)(((HtmlControl)treeHeaderCell).Parent<HtmlTableRow>());

                    // Both expressions match on the owning tree list's Skin and require a body
                    // element at offset -1. Whether each is found in the page at translation time
                    // decides below between recording a reorder and recording a resize.
                    HtmlFindExpression myTreeListTableExpression = new HtmlFindExpression("class=~RadTreeList RadTreeList_" + ((HtmlControl)hcHeader).Parent<RadTreeList>().Skin);
                    HtmlFindExpression toolTipExpression = new HtmlFindExpression("class=~TreeListToolTip TreeListToolTip_" + ((HtmlControl)hcHeader).Parent<RadTreeList>().Skin);
                    HtmlFindExpression bodyExpression = new HtmlFindExpression("tagname=body");
                    myTreeListTableExpression.AddHierarchyConstraint(new HierarchyConstraint(bodyExpression, "-1"));
                    toolTipExpression.AddHierarchyConstraint(new HierarchyConstraint(bodyExpression, "-1"));


                    HtmlDiv headerTable = recordedElement.OwnerBrowser.Find.ByExpression<HtmlDiv>(myTreeListTableExpression);
                    HtmlSpan toolTipElement = recordedElement.OwnerBrowser.Find.ByExpression<HtmlSpan>(toolTipExpression);

                    // A reorder needs three things: the tree list allows column reordering, this
                    // cell is Reorderable, and the header table expression was found.
                    if (((HtmlControl)hcHeader).Parent<RadTreeList>().AllowColumnsReorder && treeHeaderCell.Reorderable && headerTable != null)
                    { 
                        // Header row bounds in the same coordinate space as dropPoint, used for
                        // the geometric fallback below.
                        Rectangle headerTableRect = recordedElement.OwnerBrowser.ContentWindow.MakeRelative(hcHeader.GetRectangle());

                        // Element2 is the element the drag was dropped on; it is tried first,
                        // before any lookup by geometry.
                        Element droppedOverElement = (Element)command.Element2;
                        // The target must itself be a reorderable header cell; its inner text
                        // names the column to move next to.
                        if (droppedOverElement != null && IsTreeListTableHeader(droppedOverElement) && droppedOverElement.As<TreeListHeaderCell>().Reorderable)
                        {

                            recordedDescriptor = new TreeListColumnsReorderAction(translatorLocatorElement, droppedOverElement.InnerText);
                            return true;
                        }
                        else if (headerTableRect.Contains(dropPoint))
                        {
                            HtmlTableRow hcHR = translatorLocatorElement.Parent.As<HtmlTableRow>();
                            HtmlTableCell droppedOver = FindTableCellByDropPoint(hcHR, dropPoint);
                            // Rejects a drop onto the dragged cell itself, a cell outside an
                            // rtlHeader row, and a cell that is not Reorderable. For example,
                            // dragging cell index 2 and dropping it on cell index 2 records
                            // nothing.
                            if (droppedOver != null && droppedOver.CellIndex != treeHeaderCell.CellIndex && ((HtmlControl)droppedOver.Parent<HtmlTableRow>()).CssClass.Contains("rtlHeader") && ((Control)droppedOver).BaseElement.As<TreeListHeaderCell>().Reorderable)
                            {
                                recordedDescriptor = new TreeListColumnsReorderAction(translatorLocatorElement, droppedOver.InnerText);
                                return true;
                            }
                        }   
                    }
                    else if (headerTable == null && treeHeaderCell.Resizable&& toolTipElement!= null)//if the reorder validation would fail then try to record a resize operation.
                    {
                        recordedDescriptor = new TreeListColumnsResizeAction(translatorLocatorElement, treeHeaderCell.ColumnWidth);
                        return true;
                    }
                }
            }
            // No branch matched; recordedDescriptor is still null.
            return false;
        }
        #region IVerificationProvider Members

        /// <summary>
        /// Verification descriptor types offered for a selected header cell.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { 
                typeof(TreeListColumnSortOrderVerificationDescriptor),
                typeof(TreeListColumnIndexVerificationDescriptor),
                typeof(TreeListColumnWidthVerificationDescriptor)
            };
        }

        #endregion

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] {
                    typeof(TreeListColumnSortActionDescriptor),  
                    typeof(TreeListColumnsReorderAction),   
                    typeof(TreeListColumnsResizeAction)
                };
            }
        }
        #endregion Public Methods
        #endregion Methods


        #region Helper methods
        //determines the column name when the Header cell is clicked
        private static string DetermineColumnName(Element commandElement, Element translatorElement)
        {
            // Returns the header text for a th. For a button or image input it returns an input's
            // value, or else the header text. Any other element gives null, and TranslateCommand
            // then skips the sort action. Example: header text "Unit&nbsp;Price" yields "Unit
            // Price".
            ElementType elementType = commandElement.ElementType;
            string cssClass = commandElement.CssClassAttributeValue;

            //for Th element
            if (elementType == ElementType.TableHeader)
            {
                //return name of column sorted
                //innerText of the column button
                return translatorElement.InnerText.Replace("&nbsp;", " ");
            }

            //for Input element
            if (elementType == ElementType.Input)
            {
                if (commandElement.InputElementType == InputElementType.Button || commandElement.InputElementType == InputElementType.Image)
                {

                    // For an element whose class begins with rtlSort, the name is taken from the
                    // parent's first child instead; the comparison is ordinal, so case must match
                    // exactly.
                    if (cssClass.StartsWith("rtlSort", StringComparison.Ordinal))
                    {
                        // cssClass is not recomputed for the new element; only its ElementType is
                        // checked next.
                        commandElement = commandElement.Parent.ChildNodes[0];
                    }

                    if (commandElement.ElementType == ElementType.Input)
                    {
                        //CommonHelper class have a method which will detect eitehr its HtmlInputHidden or HtmlInputText
                        return CommonHelper.GetInputControl(commandElement).Value;
                    }

                    // Reached when the chosen element is not an input, such as a first child that
                    // is plain markup.
                    return translatorElement.InnerText.Replace("&nbsp;", " ");
                }
            }
            // Null stops TranslateCommand from recording a sort for this command.
            return null;
        }

        /// <summary>
        /// True for a th directly inside an rtlHeader row; a null parent gives false instead of an
        /// exception.
        /// </summary>
        private static bool IsTreeListTableHeader(Element element)
        {
            return element.ElementType == ElementType.TableHeader && element.Parent != null &&
                element.Parent.ElementType == ElementType.TableRow && element.Parent.CssClassAttributeValue.Contains("rtlHeader");
        }

        /// <summary>
        /// Returns the first cell of the row whose window-relative rectangle contains the drop
        /// point, or null if none does. If that cell's first child is a control and the drop landed
        /// on that control, it also returns null. A drop on a cell's inner button therefore records
        /// no reorder.
        /// </summary>
        private static HtmlTableCell FindTableCellByDropPoint(HtmlTableRow tableRow, Point dropPoint)
        {

            // The browser content window converts each cell rectangle into the same coordinates as
            // dropPoint.
            ArtOfTest.Common.Win32.Window gridWin = tableRow.OwnerBrowser.ContentWindow;

            HtmlTableCell droppedOverCell = null;
            Rectangle cellRect;
            foreach (HtmlTableCell cell in tableRow.Cells)
            {
                cellRect = gridWin.MakeRelative(cell.GetRectangle());

                if (cellRect.Contains(dropPoint))
                {
                    droppedOverCell = cell;
                    // The first matching cell wins; overlapping cells later in the row are not
                    // checked.
                    break;
                }
            }
            // A cell with no children, or whose first child has ElementType.Other, is returned
            // without checking where in the cell the drop landed.
            if (droppedOverCell == null || droppedOverCell.BaseElement.ChildNodes.Count == 0 || droppedOverCell.BaseElement.ChildNodes[0].ElementType == ElementType.Other)
            {
                return droppedOverCell;
            }
            else
            {
                HtmlControl ctrl = CommonHelper.GetControl(droppedOverCell.BaseElement.ChildNodes[0]);
                Rectangle ctrlRect = gridWin.MakeRelative(ctrl.GetRectangle());
                if (!ctrlRect.Contains(dropPoint))
                {
                    return droppedOverCell;
                }


                // The drop landed on the cell's first child control, so no cell is reported.
                return null;
            }
        }
        #endregion 


    }
}
