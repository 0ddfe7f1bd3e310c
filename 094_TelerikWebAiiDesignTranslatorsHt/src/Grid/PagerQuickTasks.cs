/*
 * Holds five quick tasks that read state from a grid pager: the current page index, info text,
 * mode, page count and page size. Each Initialize passes the RadGridPager control name to the
 * base, views ControlElement as GridPager, stores one value and returns whether the task applies.
 * GetTask then hands that stored value to the matching descriptor, and DisplayMessage quotes it.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   public class CurrentPageIndexQuickTask : RadControlQuickTask
   {
      private int pageIndex;

      protected override string DisplayMessage
      {
         get
         {
            return string.Format("current page index is '{0}'.", pageIndex);
         }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridPager");

         GridPager pager = ControlElement.As<GridPager>();

         pageIndex = pager.CurrentPageIndex;

         // Only the value -1 is excluded. Any other index, 0 included, is offered; 0 shows
         // "current page index is '0'.".
         return pageIndex != -1;
      }

      public override AutomationDescriptor GetTask()
      {
         return new CurrentPageIndexVerificationDescriptor(ControlElement, pageIndex);
      }
   }

   public class PagerInfoTextQuickTask : RadControlQuickTask
   {
      private string text;

      protected override string DisplayMessage
      {
         get
         {
            return string.Format("info text is '{0}'.", text);
         }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridPager");

         GridPager pager = ControlElement.As<GridPager>();

         text = pager.InfoText;

         // A pager with null or empty info text gets no task, so this comparison descriptor never
         // receives an empty expected text.
         return !string.IsNullOrEmpty(text);
      }

      public override AutomationDescriptor GetTask()
      {
         return new PagerInfoTextComparisonVerificationDescriptor(ControlElement, text);
      }
   }

   public class PagerModeQuickTask : RadControlQuickTask
   {
      private string mode;

      protected override string DisplayMessage
      {
         get
         {
            return string.Format("mode is '{0}'.", mode);
         }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridPager");

         GridPager pager = ControlElement.As<GridPager>();

         // The mode is held as a string, so the message shows it exactly as the pager returned it,
         // inside quotes.
         mode = pager.Mode;

         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new PagerModeVerificationDescriptor(ControlElement, mode);
      }
   }

   public class PageCountQuickTask : RadControlQuickTask
   {
      private int count;

      protected override string DisplayMessage
      {
         get
         {
            return string.Format("page count is '{0}'.", count);
         }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridPager");

         GridPager pager = ControlElement.As<GridPager>();

         // Offered for every count, 0 included.
         count = pager.PageCount;

         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new PageCountVerificationDescriptor(ControlElement, count);
      }
   }

   public class PageSizeQuickTask : RadControlQuickTask
   {
      private int size;

      protected override string DisplayMessage
      {
         get
         {
            return string.Format("page size is '{0}'.", size);
         }
      }

      public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
      {
         base.Initialize(currentElement, "RadGridPager");

         GridPager pager = ControlElement.As<GridPager>();

         // Like the page count, the size is offered unconditionally; size 10 shows "page size is
         // '10'.".
         size = pager.PageSize;

         return true;
      }

      public override AutomationDescriptor GetTask()
      {
         return new PageSizeVerificationDescriptor(ControlElement, size);
      }
   }
}
