/*
 * Recognizes the field items shown in a grid's group panel (th cells whose class contains
 * "rgGroupItem") and records three kinds of interaction with them. A click on a sort input becomes
 * a GroupItemSortAction, and a click on the ungroup input becomes an UngroupButtonAction; both
 * carry the item's field name. A drag-drop that starts on the item and ends outside the item's own
 * rectangle becomes a DragToUngroupAction, which is recorded against the parent group panel rather
 * than the item. No verifications are offered for the item.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   using System;
   using System.Drawing;

   using ArtOfTest.Common;
   using ArtOfTest.Common.Design;
   using ArtOfTest.Common.Design.Extensibility;
   using ArtOfTest.Common.Design.Extensibility.Descriptors;
   using ArtOfTest.WebAii.Core;
   using ArtOfTest.WebAii.Design;
   using ArtOfTest.WebAii.Design.Translation;
   using ArtOfTest.WebAii.ObjectModel;

   using Telerik.WebAii.Controls.Html;
   using Telerik.WebAii.Design.Translators.Html.Common;
   using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;
   public class GridGroupPanelItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
   {
      /// <summary>
      /// Filled on the first read of Locators and reused after that.
      /// </summary>
      private IFindExpression[] findExpressions;

      public override IFindExpression[] Locators
      {
         get
         {
            if (this.findExpressions == null)
            {
               var findExpression = new HtmlFindExpression(string.Format("class=~{0}", "rgGroupItem"), "tagname=th");
               findExpressions = new[] { findExpression };
            }

            return this.findExpressions;
         }
      }

      public override Type[] ParentLocators
      {
         get
         {
            // Items are searched for only inside the element that GridGroupPanelTranslator
            // matches.
            return new Type[] { typeof(GridGroupPanelTranslator) };
         }
      }

      public override Type ControlType
      {
         get
         {
            return typeof(GridGroupPanelItem);
         }
      }

      public override Type[] ControlActionTypes
      {
         get
         {
            return new[]
                      {
                         typeof(DragToUngroupAction),
                         typeof(UngroupButtonAction),
                         typeof(GroupItemSortAction)
                      };
         }
      }

      public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
      {
         recordedDescriptor = null;
         var commandElement = command.Element;
         var commandElementType = commandElement.ElementType;
         // The class attribute is read once and shared by both click checks.
         var commandElementCssClass = commandElement.CssClassAttributeValue;
         if (command.BrowserCommandType == BrowserCommandType.Click)
         {
            // The field name comes from the located item, not from the clicked input, so the two
            // click actions share it.
            var groupPanelItem = translatorLocatorElement.As<GridGroupPanelItem>();
            var fieldName = groupPanelItem.Name;

            if (commandElementType == ElementType.Input && commandElementCssClass.Contains("rgSort"))
            {
               // Sorting
               var fieldOrderStr = commandElement.CssClassAttributeValue.Replace("rgSort", string.Empty);
               // The sort order is whatever remains of the class once "rgSort" is removed; for
               // example, a class of "rgSortAsc" leaves "Asc".
               recordedDescriptor = new GroupItemSortAction(translatorLocatorElement, fieldName, fieldOrderStr);

               return true;
            }

            // An exact comparison: an input carrying any extra class besides rgUngroup is not
            // recorded as an ungroup click.
            if (commandElementType == ElementType.Input && commandElementCssClass == "rgUngroup")
            {
               // ungroup 
               recordedDescriptor = new UngroupButtonAction(translatorLocatorElement, fieldName);
               return true;
            }
         }
         else if (command.CommandType.DesktopCommandType == DesktopCommandType.DragDrop)
         {
            // MouseDragCommit

            if (IsGroupPanelItem(commandElement) || IsGroupPanelItem(commandElement.Parent))
            {
               // The drag may start on the th or on one of its children. The item's rectangle is
               // converted to coordinates relative to the browser window, so it can be compared
               // with the drop point, which is stored in window coordinates.
               var groupPanelItemRectangle = commandElement.OwnerBrowser.ContentWindow.MakeRelative(translatorLocatorElement.GetRectangle());
               // The drop coordinates come from the drag data attached to the command.
               var dragData = command.Data as DragDropWindowData;
               var dropPoint = new Point(dragData.WindowDropPointX, dragData.WindowDropPointY);

               // A drop inside the item's own rectangle is not recorded, and the method returns
               // false.
               if (!groupPanelItemRectangle.Contains(dropPoint))
               {
                  // the group item is dragged and the the drop point is out of the group panel item rectangle
                  // simply unbind the group item

                  var dragCommandElementText = commandElementType == ElementType.TableHeader ? commandElement.InnerText : commandElement.Parent.InnerText;

                  // to select the group panel control
                  var groupPanelItem = translatorLocatorElement.As<GridGroupPanelItem>();
                  // The ungroup action targets the group panel, so the code walks up from the item
                  // to find it. The text is taken from the th itself, or from the parent when a
                  // child of the th was dragged.
                  var groupPanel = groupPanelItem.Parent<GridGroupPanel>();
                  // "&nbsp;" is removed entirely, not replaced by a space.
                  recordedDescriptor = new DragToUngroupAction(groupPanel.BaseElement, dragCommandElementText.Replace("&nbsp;", string.Empty));

                  return true;
               }
            }
         }

         return false;
      }

      public Type[] GetVerifications()
      {
         // An empty array rather than null, so callers get no verifications.
         return new Type[0];
      }

      private static bool IsGroupPanelItem(Element element)
      {
         // An ordinal prefix check: the class must begin with "rgGroupItem", so a cell where that
         // class comes second does not count.
         return element.ElementType == ElementType.TableHeader && element.CssClassAttributeValue.StartsWith("rgGroupItem", StringComparison.Ordinal);
      }
   }
}
