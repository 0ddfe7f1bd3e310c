/*
 * Recognizes a grid group header row, a tr whose class contains "rgGroupHeader" found under a
 * table view match, and turns a recorded click on its expand/collapse button into a
 * GroupExpandCollapseAction. The action carries the text of the group and whether it expands or
 * collapses. Locators builds its find expression on first read and caches it. GetVerifications
 * lists the group-header checks that can be added for this element.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   using System;

   using ArtOfTest.Common;
   using ArtOfTest.Common.Design.Extensibility;
   using ArtOfTest.Common.Design.Extensibility.Descriptors;
   using ArtOfTest.WebAii.Core;
   using ArtOfTest.WebAii.Design;
   using ArtOfTest.WebAii.Design.Translation;
   using ArtOfTest.WebAii.ObjectModel;
   using Telerik.WebAii.Controls.Html;
   using Telerik.WebAii.Design.Translators.Html.Common;

   public class GridGroupHeaderTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
   {
      /// <summary>
      /// Filled on the first read of Locators and reused after that.
      /// </summary>
      private IFindExpression[] findExpressions;

      public override Type[] ParentLocators
      {
         get
         {
            // Group headers are searched for only inside an element matched by
            // GridTableViewTranslator.
            return new[] { typeof(GridTableViewTranslator) };
         }
      }

      public override IFindExpression[] Locators
      {
         get
         {
            if (this.findExpressions == null)
            {
               // The "=~" operator matches part of the class attribute, so a row with other
               // classes besides rgGroupHeader still matches.
               var findExpression = new HtmlFindExpression(string.Format("class=~{0}", "rgGroupHeader"), "tagname=tr");
               findExpressions = new[] { findExpression };
            }

            return this.findExpressions;
         }
      }

      public override Type ControlType
      {
         get
         {
            return typeof(GridGroupHeader);
         }
      }

      public override Type[] ControlActionTypes
      {
         get
         {
            return new Type[]
                      {
                            typeof(GroupExpandCollapseAction)
                      };
         }
      }

      public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
      {
         // A null descriptor together with false means this translator does not handle the
         // command.
         recordedDescriptor = null;
         if (command.BrowserCommandType == BrowserCommandType.Click)
         {
            var commandElement = command.Element;
            GridGroupExpandCollapseActionType groupExpandCollapseActionType;
            // The helper decides whether the clicked element is the expand/collapse button and
            // also reports which of the two actions it performs.
            if (GridHelper.IsExpandCollapseButton(commandElement, out groupExpandCollapseActionType))
            {
               // The group text is taken from the element that follows the button's parent, not
               // from the button itself.
               var groupContentElement = commandElement.Parent.GetNextSibling();
               var groupHeaderText = groupContentElement.InnerText;
               recordedDescriptor = new GroupExpandCollapseAction(
                  translatorLocatorElement, groupHeaderText, groupExpandCollapseActionType);

               return true;
            }
         }

         // Commands other than clicks, and clicks elsewhere in the header, are not handled here.
         return false;
      }

      public Type[] GetVerifications()
      {
         return new Type[] 
                  {
                     typeof(GroupExpandedVerificationDescriptor),
                     typeof(GroupHeaderTextIsOrIsNotVerificationDescriptor),
                     typeof(GroupHeaderTextComparisonVerificationDescriptor),
                     typeof(GroupHeaderDataItemCountVerificationDescriptor)
                  };
      }
   }
}
