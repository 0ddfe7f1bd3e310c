/*
 * Locates grid column headers, th cells whose class contains "rgHeader" but not "rgExpandCol", and
 * records interactions with them. A click becomes a column sort or a column selection. A
 * right-click becomes a header context-menu popup, and checking the header's select checkbox
 * becomes a SelectingItemsAction. A drag-drop becomes a drag-to-group or a column reorder.
 * TranslateCommand first resolves the table view name and then branches on the command type.
 * DetermineColumnName returns the column name and, through its ref flag, tells the caller whether
 * the click was a sort. FindTableCellByDropPoint maps a drop point to a header cell when a reorder
 * has no explicit target element.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   using System;
   using System.Drawing;
   using System.Linq;

   using ArtOfTest.Common;
   using ArtOfTest.Common.Design;
   using ArtOfTest.Common.Design.Extensibility;
   using ArtOfTest.Common.Design.Extensibility.Descriptors;
   using ArtOfTest.WebAii.Controls.HtmlControls;
   using ArtOfTest.WebAii.Core;
   using ArtOfTest.WebAii.Design;
   using ArtOfTest.WebAii.Design.Translation;
   using ArtOfTest.WebAii.ObjectModel;
   using Telerik.WebAii.Controls.Html;
   using Telerik.WebAii.Design.Translators.Html.Common;
   using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

   public class GridTableHeaderTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
   {
      /// <summary>
      /// Filled on the first read of Locators and reused after that.
      /// </summary>
      private IFindExpression[] findExpressions;

      public override Type[] ParentLocators
      {
         get
         {
            return new[] { typeof(GridTranslator) };
         }
      }

      public override IFindExpression[] Locators
      {
         get
         {
            if (this.findExpressions == null)
            {
               // The second condition leaves out header cells of the expand column, whose class
               // includes rgExpandCol.
               var findExpression = new HtmlFindExpression("class=~rgHeader", "class=!rgExpandCol", "tagname=th");
               this.findExpressions = new[] { findExpression };
            }

            return this.findExpressions;
         }
      }

      public override Type ControlType
      {
         get
         {
            return typeof(GridTableHeader);
         }
      }

      public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
      {
         recordedDescriptor = null;

         var commandElement = command.Element;
         var commandElementType = commandElement.ElementType;
         var commandElementIdAttributeValue = commandElement.IdAttributeValue;
         var gridHeaderControl = translatorLocatorElement.As<GridTableHeader>();
         var ownerGrid = gridHeaderControl.Parent<RadGrid>();
         string tableViewName;

         // When the grid scrolls with static headers, the name is obtained through a client-side
         // call on MasterTableViewHeader instead of by walking up to a GridTableView.
         if (ownerGrid.IsScrollingEnabled && ownerGrid.StaticHeadersEnabled)
         {
            tableViewName = ownerGrid.CallMethod<string>("MasterTableViewHeader.get_name()", string.Empty);
         }
         else
         {
            var tableViewControl = translatorLocatorElement.As<GridTableHeader>().Parent<GridTableView>();
            tableViewName = tableViewControl.Name;
         }

         // DetermineColumnName sets this flag when the click was on a sort control.
         bool isSortingCommand = false;

         if (command.BrowserCommandType == BrowserCommandType.Click)
         {
            var columnName = DetermineColumnName(commandElement, translatorLocatorElement, ref isSortingCommand);

            // A null or empty name means the clicked element is not a recognized header target.
            if (!string.IsNullOrEmpty(columnName))
            {
               if (isSortingCommand)
               {
                  recordedDescriptor = new ColumnSortAction(translatorLocatorElement, columnName);
                  return true;
               }
               else
               {
                  // A plain header click is recorded as a column selection only when the grid
                  // allows column selection; otherwise nothing is recorded.
                  if (ownerGrid.AllowColumnSelection)
                  {
                     recordedDescriptor = new SelectingCellsAction(translatorLocatorElement, columnName, tableViewName, GridCellSelectionType.Column);
                     return true;
                  }
               }
            }
         }
         else if (command.BrowserCommandType == BrowserCommandType.RightClick)
         {
            var radGrid = CommonHelper.GetControl(translatorLocatorElement).Parent<RadGrid>();

            // A right-click is recorded only when the grid has the header context menu turned on.
            if (radGrid.EnableHeaderContextMenu)
            {
               // find if the menu is present
               var columnIndex = commandElement.ElementType == ElementType.Anchor ? commandElement.Parent.As<HtmlTableCell>().CellIndex : commandElement.As<HtmlTableCell>().CellIndex;
               var gridTableHeaderText = commandElement.InnerText;
               // The column index comes from the th, or from the th above the anchor when an
               // anchor was clicked; the text is the clicked element's own text.
               recordedDescriptor = new HeaderContextMenuPopupAction(translatorLocatorElement, gridTableHeaderText, columnIndex);
               return true;
            }
         }
         else if (command.BrowserCommandType == BrowserCommandType.Check)
         {

            var commandCheckBoxElement = commandElement.As<HtmlInputCheckBox>();
            var commandElementParent = commandElement.Parent;

            // Appending a space to the parent's class makes "rgHeader" match as a whole class name
            // at the end of the attribute. For example, "rgHeader" becomes "rgHeader " and
            // matches, while "rgHeaderX" does not.
            if (commandElementIdAttributeValue.Contains("SelectCheckBox") && (commandElementParent.CssClassAttributeValue + " ").Contains("rgHeader "))
            {
               var tableViewControlName = GridTableViewTranslator.GridTableViewParent(translatorLocatorElement).Name;
               // The checkbox's new Checked state is stored in the action together with the table
               // view name.
               recordedDescriptor = new SelectingItemsAction(translatorLocatorElement, commandCheckBoxElement.Checked, tableViewControlName);

               return true;
            }
         }
         else if (command.CommandType.DesktopCommandType == DesktopCommandType.DragDrop)
         {
            // The drag may start on the header th or on a child of it.
            if (IsGridTableHeader(commandElement) || IsGridTableHeader(commandElement.Parent))
            {
               var dragData = command.Data as DragDropWindowData;

               // determine if command element inside of the group panel
               // then create an drag2group descriptor

               var groupPanel = translatorLocatorElement.As<GridTableHeader>().Parent<RadGrid>().GroupPanel;
               // A grid without a group panel skips the grouping check and goes straight to the
               // reorder check.
               if (groupPanel != null)
               {
                  var groupPanelRectangle = commandElement.OwnerBrowser.ContentWindow.MakeRelative(groupPanel.GetRectangle());
                  // Both rectangles are in window-relative coordinates. A drop inside the group
                  // panel means grouping, and it takes precedence over reordering.
                  if (groupPanelRectangle.Contains(new Point(dragData.WindowDropPointX, dragData.WindowDropPointY)))
                  {
                     // drag to grouping
                     var headerText = commandElementType == ElementType.TableHeader ? commandElement.InnerText : commandElement.Parent.InnerText;
                     // Here "&nbsp;" becomes a space, as in DetermineColumnName.
                     recordedDescriptor = new DragToGroupAction(translatorLocatorElement, headerText.Replace("&nbsp;", " "));

                     return true;
                  }
               }

               var gridTableHeader = translatorLocatorElement.As<GridTableHeader>();
               var rowControl = gridTableHeader.Parent<HtmlTableRow>();

               // Reordering is recorded only when the grid allows column reordering and the
               // dragged header itself is reorderable.
               if (rowControl.Parent<RadGrid>().AllowColumnsReorder && gridTableHeader.Reorderable)
               {
                  var rowRectangle = commandElement.OwnerBrowser.ContentWindow.MakeRelative(rowControl.GetRectangle());
                  var dropPoint = new Point(dragData.WindowDropPointX, dragData.WindowDropPointY);

                  // When the command carries a second element that is a reorderable header, that
                  // element's text is used directly and no geometry is needed.
                  var dragDropCommandElement = command.Element2;
                  if (dragDropCommandElement != null && IsGridTableHeader(dragDropCommandElement) && dragDropCommandElement.As<GridTableHeader>().Reorderable)
                  {
                     recordedDescriptor = new ColumnsReorderAction(translatorLocatorElement, dragDropCommandElement.InnerText);

                     return true;
                  }
                  else
                  {
                     // Otherwise the code looks for a header cell under the drop point in this
                     // header row; a drop outside the row records nothing.
                     if (rowRectangle.Contains(dropPoint))
                     {
                        var tableRow = translatorLocatorElement.Parent.As<HtmlTableRow>();
                        var cell = FindTableCellByDropPoint(tableRow, dropPoint);
                        // The cell must be a different column, carry a header class and be
                        // reorderable. A null cell means the drop fell on no cell or on a cell's
                        // child content.
                        if (cell != null && cell.CellIndex != gridTableHeader.CellIndex && cell.CssClass.StartsWith("rgHeader", StringComparison.Ordinal) && cell.BaseElement.As<GridTableHeader>().Reorderable)
                        {
                           recordedDescriptor = new ColumnsReorderAction(translatorLocatorElement, cell.InnerText);

                           return true;
                        }
                     }
                  }
               }
            }
         }

         // Any other command type, or a drag that satisfies no branch, is not handled.
         return false;
      }

      public Type[] GetVerifications()
      {
         return new[]
               {
                     typeof(ColumnUniqueNameVerificationDescriptor), 
                     typeof(ColumnIndexVerificationDescriptor), 
                     typeof(ColumnSortOrderVerificationDescriptor), 
                     typeof(ColumnStateVerificationDescriptor),
                     typeof(CoulumnGroupNameVerificationDescriptor)
               };
      }

      public override Type[] ControlActionTypes
      {
         get
         {
            return new[]
                   {
                     typeof(ColumnSortAction),
                     typeof(ColumnsReorderAction),
                     typeof(DragToGroupAction),
                     typeof(SelectingCellsAction)
                   };
         }
      }

      private static bool IsGridTableHeader(Element element)
      {
         // An ordinal prefix test; a th whose class only contains rgHeader later in the attribute
         // does not count.
         return element.ElementType == ElementType.TableHeader && element.CssClassAttributeValue.StartsWith("rgHeader", StringComparison.Ordinal);
      }

      private static HtmlTableCell FindTableCellByDropPoint(HtmlTableRow tableRow, Point dropPoint)
      {
         // All rectangles are converted through the same content window, so they can be compared
         // with the window-relative drop point.
         var window = tableRow.OwnerBrowser.ContentWindow;
         HtmlTableCell result = null;

         // find a table cell containing this point
         foreach (HtmlTableCell cell in tableRow.Cells)
         {
            // The first cell in row order whose rectangle contains the point is taken.
            var cellRectangle = window.MakeRelative(cell.GetRectangle());
            if (cellRectangle.Contains(dropPoint))
            {
               result = cell;
               break;
            }
         }

         // child element is WebAiiElementType.Text
         if (result == null || result.BaseElement.ChildNodes.Count == 0 || result.BaseElement.ChildNodes[0].ElementType == ElementType.Other)
         {
            // Returned as is when no cell matched, when the cell has no children, or when its
            // first child is of type Other.
            return result;
         }
         else
         {
            var childControl = CommonHelper.GetControl(result.BaseElement.ChildNodes[0]);
            // When the first child's rectangle holds the drop point, the result is null, so only a
            // drop on the cell's free area selects it.
            var childRectangle = window.MakeRelative(childControl.GetRectangle());

            // return cell if child does not contain drop point
            return childRectangle.Contains(dropPoint) ? null : result;
         }
      }

      private static string DetermineColumnName(Element commandElement, Element translatorElement, ref bool sortingCommand)
      {
         // Returns the column name, or null for elements it does not recognize. sortingCommand is
         // only ever set to true here, so the caller has to start it at false.
         var commandElementType = commandElement.ElementType;
         var translatorElementType = translatorElement.ElementType;
         var commandElementClass = commandElement.CssClassAttributeValue;

         // sorting commands
         if (commandElementType == ElementType.Span || commandElementType == ElementType.Anchor)
         {
            // Clicking a span or anchor inside the header counts as a sort, and the name is the
            // header's text.
            sortingCommand = true;
            return translatorElement.InnerText.Replace("&nbsp;", " ");
         }
         else
         {
            if (commandElementType == translatorElementType && commandElementType == ElementType.TableHeader)
            {
               // A click directly on the header th is a plain header click, not a sort.
               return translatorElement.InnerText.Replace("&nbsp;", " ");
            }
            else
            {
               // Only button and image inputs are considered; a checkbox input, for example, falls
               // through and returns null.
               if (commandElementType == ElementType.Input && (commandElement.InputElementType == InputElementType.Button || commandElement.InputElementType == InputElementType.Image))
               {
                  // sorting
                  if (commandElementClass.StartsWith("rgSort", StringComparison.Ordinal))
                  {
                     // For a sort input, the element examined becomes the first child of the
                     // input's parent.
                     sortingCommand = true;
                     // as sorting is a link the tag of the actual row will be input
                     // simply move back to row to determine the column name
                     commandElement = commandElement.Parent.ChildNodes[0];
                  }

                  if (commandElement.ElementType == ElementType.Input)
                  {
                     // When that first child is an input, its value is the column name; otherwise
                     // the header text is used.
                     return CommonHelper.GetInputControl(commandElement).Value;
                  }
                  else
                  {
                     return translatorElement.InnerText.Replace("&nbsp;", " ");
                  }
               }
            }
         }

         // A null result makes TranslateCommand record nothing for the click.
         return null;
      }
   }
}
