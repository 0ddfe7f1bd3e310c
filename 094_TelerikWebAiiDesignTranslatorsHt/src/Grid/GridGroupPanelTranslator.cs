/*
 * Locates a grid's group panel, a div whose id contains "_GroupPanel", inside an element matched
 * by GridTranslator, and exposes it as a GridGroupPanel. It records no actions of its own, because
 * TranslateCommand declines every command. It serves as the parent locator for
 * GridGroupPanelItemTranslator and offers a verification of the field names in the panel.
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

   public class GridGroupPanelTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
   {
      private IFindExpression[] findExpressions;

      public override IFindExpression[] Locators
      {
         get
         {
            if (this.findExpressions == null)
            {
               // The id match is partial, so any div id that contains "_GroupPanel" qualifies.
               var findExpression = new HtmlFindExpression(string.Format("id=~{0}", "_GroupPanel"), "tagname=div");
               findExpressions = new[] { findExpression };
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
            return typeof(GridGroupPanel);
         }
      }

      public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
      {
         // Every command is declined; the panel is used only to locate items and as a target for
         // verifications.
         recordedDescriptor = null;
         return false;
      }

      public Type[] GetVerifications()
      {
         return new Type[]
            {
               typeof(GroupPanelFieldNamesVerificationDescriptor)
            };
      }
   }
}
