/*
 * Locates a grid's pager row, a tr whose class contains "rgPager", and turns clicks on its
 * controls into paging descriptors. GetActionType sorts each click into a pager part by the class
 * of the div that encloses the clicked element. TranslateCommand then builds the matching action:
 * first/previous/next/last for the arrow buttons, a page number or a previous/next block of pages
 * for the numeric links, and go-to-page or page-size for the advanced part. Each descriptor also
 * carries the name of the table view that owns the pager, found through
 * GridTableViewTranslator.GridTableViewParent.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   using System;
   using System.Linq;

   using ArtOfTest.Common.Design.Extensibility;
   using ArtOfTest.Common.Design.Extensibility.Descriptors;
   using ArtOfTest.WebAii.Core;
   using ArtOfTest.WebAii.Design;
   using ArtOfTest.WebAii.Design.Translation;
   using ArtOfTest.WebAii.ObjectModel;
   using ArtOfTest.WebAii.Controls.HtmlControls;
   using Telerik.WebAii.Controls.Html;
   using Telerik.WebAii.Design.Translators.Html.Common;
   using ArtOfTest.Common;

   public class GridPagerTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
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
               var findExpression = new HtmlFindExpression("class=~rgPager", "tagname=tr");
               this.findExpressions = new[] { findExpression };
            }

            return this.findExpressions;
         }
      }

      public override Type[] ParentLocators
      {
         get
         {
            return new[] { typeof(GridTranslator) };
         }
      }

      public override Type ControlType
      {
         get
         {
            return typeof(GridPager);
         }
      }

      public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
      {
         recordedDescriptor = null;

         var commandElement = command.Element;
         if (command.BrowserCommandType == BrowserCommandType.Click)
         {
            // The table view name is resolved on every click, before the click is classified and
            // even when no action results.
            var tableViewName = GridTableViewTranslator.GridTableViewParent(translatorLocatorElement).Name;

            var currentPagerTranslatorActionType = GetActionType(commandElement);
            switch (currentPagerTranslatorActionType)
            {
               case PagerTranslatorActionType.NextPrev:
                  {
                     var gridPagingActionType = GridPagingActionType.None;
                     // An exact comparison of the class: a button whose class holds anything
                     // besides one of these four names leaves the type as None.
                     switch (commandElement.CssClassAttributeValue)
                     {
                        case "rgPageFirst":
                           gridPagingActionType = GridPagingActionType.FirstPage;
                           break;
                        case "rgPagePrev":
                           gridPagingActionType = GridPagingActionType.PreviousPage;
                           break;
                        case "rgPageNext":
                           gridPagingActionType = GridPagingActionType.NextPage;
                           break;
                        case "rgPageLast":
                           gridPagingActionType = GridPagingActionType.LastPage;
                           break;
                     }

                     // When no class matched, control breaks out of the switch and the method
                     // returns false.
                     if (gridPagingActionType != GridPagingActionType.None)
                     {
                        recordedDescriptor = new PagingAction(translatorLocatorElement, gridPagingActionType, tableViewName);
                        return true;
                     }
                  }

                  break;
               case PagerTranslatorActionType.NumberPart:
                  {
                     var pageIndex = 0;
                     // The link text is used as the page number as it stands; for example, a link
                     // reading "3" records page 3.
                     if (int.TryParse(commandElement.InnerText, out pageIndex))
                     {
                        recordedDescriptor = new PagingAction(translatorLocatorElement, pageIndex, tableViewName);
                        return true;
                     }
                     else if ("...".Equals(commandElement.InnerText))
                     {
                        // A "..." link jumps to a block of pages; its position among the links
                        // decides which direction.
                        var previousOrNextPagesType = GetNextPreviousPagesType(commandElement);
                        recordedDescriptor = new PagingAction(translatorLocatorElement, previousOrNextPagesType, tableViewName);
                        return true;
                     }
                  }

                  break;
               case PagerTranslatorActionType.Advanced:
                  {
                     var idAttributeValue = commandElement.IdAttributeValue;
                     var actionString = string.Empty;
                     // This default does not matter: when neither id matches, actionString stays
                     // empty and the method returns before the value is used.
                     var advancedPagerActionType = GridAdvancedPagerActionType.GoToPage;
                     if (idAttributeValue.Contains("_GoToPageLinkButton"))
                     {
                        advancedPagerActionType = GridAdvancedPagerActionType.GoToPage;
                        actionString = "_GoToPage";
                     }
                     else if (idAttributeValue.Contains("_ChangePageSizeLinkButton"))
                     {
                        advancedPagerActionType = GridAdvancedPagerActionType.ChangePageSize;
                        actionString = "_ChangePageSize";
                     }

                     // A button in the advanced part whose id matches neither pattern is not
                     // recorded.
                     if (string.IsNullOrEmpty(actionString))
                     {
                        return false;
                     }

                     // find page number or page size
                     var newValue = int.Parse(translatorLocatorElement.As<HtmlTableRow>().Find.ByAttributes<RadNumericTextBox>("id=~" + actionString + "TextBox").DisplayValue);
                     recordedDescriptor = new AdvancedPagerAction(translatorLocatorElement, advancedPagerActionType, newValue, tableViewName);
                     return true;
                  }
            }
         }

         // Reached for non-click commands and for clicks that GetActionType rates as None.
         return false;
      }

      public Type[] GetVerifications()
      {
         return new Type[]
                   {
                         typeof(PagerModeVerificationDescriptor),
                         typeof(PageSizeVerificationDescriptor),
                         typeof(CurrentPageIndexVerificationDescriptor),
                         typeof(PageCountVerificationDescriptor),
                         typeof(PagerInfoTextVerificationDescriptor),
                         typeof(PagerInfoTextComparisonVerificationDescriptor)
                   };
      }

      public override Type[] ControlActionTypes
      {
         get
         {
            return new[]
                  {
                     typeof(AdvancedPagerAction),
                     typeof(PagingAction)
                  };
         }
      }

      /// <summary>
      /// Determines the action type from clicked element and converts to PagerTranslatorActionType
      /// </summary>
      /// <param name="commandElement">commandElement(clicked element)</param>
      /// <returns>PagerTranslatorActionType</returns>
      private static PagerTranslatorActionType GetActionType(Element commandElement)
      {
         // The nearest div enclosing the clicked control decides which part of the pager the click
         // belongs to.
         var commandGridControl = CommonHelper.GetControl(commandElement);
         var parentControl = commandGridControl.Parent<HtmlDiv>();

         // <div class="rgWrap">...</div>
         if (!parentControl.CssClass.StartsWith("rgWrap", StringComparison.Ordinal) && parentControl.Parent<HtmlDiv>().CssClass.EndsWith("rgNumPart", StringComparison.Ordinal))
         {
            // When the nearest div is not an rgWrap div but its own parent div's class ends with
            // "rgNumPart", the link sits one level deeper inside the numeric part.
            return PagerTranslatorActionType.NumberPart;
         }

         // Removing "rgWrap" and trimming turns, for example, "rgWrap rgAdvPart" into "rgAdvPart".
         var cssClassValue = parentControl.CssClass.Replace("rgWrap", string.Empty).Trim();

         // <div class="rgArrPart2">
         if (cssClassValue.Contains("rgArrPart"))
         {
            // A contains test, so rgArrPart1 and rgArrPart2 both count as arrow parts.
            return PagerTranslatorActionType.NextPrev;
         }
         else if (cssClassValue.Equals("rgAdvPart"))
         {
            // <div class="rgAdvPart">
            return PagerTranslatorActionType.Advanced;
         }
         else if (cssClassValue.Equals("rgNumPart"))
         {
            // <div class="rgNumPart">
            return PagerTranslatorActionType.NumberPart;
         }

         // No case in TranslateCommand's switch handles None, so such clicks are not recorded.
         return PagerTranslatorActionType.None;
      }

      private static GridPagingActionType GetNextPreviousPagesType(Element element)
      {
         // Finds the div holding the numeric links, so that the last anchor in it can be compared
         // with the clicked link.
         var grid = CommonHelper.GetControl(element);
         var parentDiv = grid.Parent<HtmlDiv>();

         // find next and previous page buttons
         var lastAnchor = parentDiv.Find.AllControls<HtmlAnchor>().Last();
         // When a span inside the link is clicked, the code steps up to its parent, so the
         // comparison is made against the anchor.
         if (element.ElementType == ElementType.Span)
         {
            element = element.Parent;
         }

         // For links "..., 11, 12, ...", the first ellipsis gives PreviousPages and the last one,
         // which is the final anchor, gives NextPages.
         if (!element.Equals(lastAnchor.BaseElement))
         {
            return GridPagingActionType.PreviousPages;
         }
         else
         {
            return GridPagingActionType.NextPages;
         }
      }
   }
}
