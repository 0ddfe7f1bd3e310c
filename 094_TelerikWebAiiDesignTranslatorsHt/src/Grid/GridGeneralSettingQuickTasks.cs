/*
 * Groups quick tasks that read grid-wide settings from a RadGrid rather than from a single row,
 * column or cell. Each class follows the same path. Initialize calls the base with only the
 * element, views ControlElement as RadGrid, copies one or two settings into fields and reports
 * whether the task applies; DisplayMessage and GetTask then read those fields. Several classes
 * share one descriptor type and select the setting to check through an enum value. The resizing,
 * column reorder and row selection descriptors each serve two or three of these tasks.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Pairs with AllowRowResizeQuickTask: both build a ResizingSettingsVerificationDescriptor and
    /// differ only in the grid property read and the ResizingType value.
    /// </summary>
    public class AllowColumnResizeQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isAllowed;

        protected override string DisplayMessage
        {
            get { return string.Format("column resizing {0} allowed.", isAllowed ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Unlike the column and item tasks, no control name is passed here.
            base.Initialize(currentElement);

            RadGrid grid = ControlElement.As<RadGrid>();

            isAllowed = grid.AllowColumnResize;

            // Returning true for both values lets either the allowed or the not-allowed state be
            // verified.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ResizingSettingsVerificationDescriptor(ControlElement, ResizingType.AllowColumnResize, isAllowed);
        }
    }

    /// <summary>
    /// Shares ColumnsReorderVerificationDescriptor with ReorderColumnsOnClientQuickTask; the
    /// ColumnsReorderType value tells the descriptor which of the two flags to check.
    /// </summary>
    public class AllowColumnsReorderQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isAllowed;

        protected override string DisplayMessage
        {
            get { return string.Format("columns reorder {0} allowed.", isAllowed ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadGrid grid = ControlElement.As<RadGrid>();

            isAllowed = grid.AllowColumnsReorder;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnsReorderVerificationDescriptor(ControlElement, ColumnsReorderType.AllowColumnsReorder, isAllowed);
        }
    }

    /// <summary>
    /// One of three tasks that feed RowSelectionVerificationDescriptor. This one passes
    /// SelectionType.Multiple, while row selection and drag to select pass Single and DragToSelect.
    /// </summary>
    public class AllowMultiRowSelectionQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isAllowed;

        protected override string DisplayMessage
        {
            get { return string.Format("multi-row selection {0} allowed.", isAllowed ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadGrid grid = ControlElement.As<RadGrid>();

            isAllowed = grid.AllowMultiRowSelection;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new RowSelectionVerificationDescriptor(ControlElement, SelectionType.Multiple, isAllowed);
        }
    }

    /// <summary>
    /// Same as the column resize task, but it reads AllowRowResize and passes
    /// ResizingType.AllowRowResize.
    /// </summary>
    public class AllowRowResizeQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isAllowed;

        protected override string DisplayMessage
        {
            get { return string.Format("row resizing {0} allowed.", isAllowed ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadGrid grid = ControlElement.As<RadGrid>();

            isAllowed = grid.AllowRowResize;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ResizingSettingsVerificationDescriptor(ControlElement, ResizingType.AllowRowResize, isAllowed);
        }
    }

    /// <summary>
    /// The message calls this client row selection, and the descriptor receives
    /// SelectionType.Single for it.
    /// </summary>
    public class AllowRowSelectionQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isAllowed;

        protected override string DisplayMessage
        {
            get { return string.Format("client row selection {0} allowed.", isAllowed ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadGrid grid = ControlElement.As<RadGrid>();

            isAllowed = grid.AllowRowSelection;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new RowSelectionVerificationDescriptor(ControlElement, SelectionType.Single, isAllowed);
        }
    }

    /// <summary>
    /// Verifies the number of detail tables. It derives from RadControlQuickTask rather than the
    /// is-or-is-not base because a count is not a yes/no state.
    /// </summary>
    public class DetailTableCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("detail table count is '{0}'.", count); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadGrid grid = ControlElement.As<RadGrid>();

            count = grid.DetailTableCount;

            // A grid with no detail tables gets no task. A count of 2 returns true and shows
            // "detail table count is '2'.".
            return count > 0;
        }

        public override AutomationDescriptor GetTask()
        {
            return new DetailTableCountVerificationDescriptor(ControlElement, count);
        }
    }

    /// <summary>
    /// Reads EnableDragToSelectRows and hands it to the row selection descriptor as
    /// SelectionType.DragToSelect.
    /// </summary>
    public class DragToSelectEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isEnabled;

        protected override string DisplayMessage
        {
            get { return string.Format("drag to select rows {0} enabled.", isEnabled ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadGrid grid = ControlElement.As<RadGrid>();

            isEnabled = grid.EnableDragToSelectRows;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new RowSelectionVerificationDescriptor(ControlElement, SelectionType.DragToSelect, isEnabled);
        }
    }

    /// <summary>
    /// Shares the column reorder descriptor with AllowColumnsReorderQuickTask and selects
    /// ColumnsReorderType.ReorderColumnsOnClient.
    /// </summary>
    public class ReorderColumnsOnClientQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isEnabled;

        protected override string DisplayMessage
        {
            get { return string.Format("columns reorder on the client {0} enabled.", isEnabled ? "is" : "is not"); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadGrid grid = ControlElement.As<RadGrid>();

            isEnabled = grid.ReorderColumnsOnClient;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnsReorderVerificationDescriptor(ControlElement, ColumnsReorderType.ReorderColumnsOnClient, isEnabled);
        }
    }

    /// <summary>
    /// Verifies scrolling together with the static headers setting, and passes both flags to one
    /// descriptor.
    /// </summary>
    public class GridScrollingQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool scrollingEnabled;
        private bool staticHeadersEnabled;


        protected override string DisplayMessage
        {
            get
            {
                // With both flags on, the message reads "scrolling with static headers is
                // enabled.".
                string staticHeaders = staticHeadersEnabled ? "with static headers" : string.Empty;
                return string.Format("scrolling {0} {1} enabled.", staticHeaders, scrollingEnabled ? "is" : "is not");
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadGrid grid = ControlElement.As<RadGrid>();

            scrollingEnabled = grid.IsScrollingEnabled;
            staticHeadersEnabled = grid.StaticHeadersEnabled;

            // The task applies only when scrolling is on, so a grid without scrolling gets no task
            // even though staticHeadersEnabled has been read.
            return scrollingEnabled;
        }

        public override AutomationDescriptor GetTask()
        {
            return new GridScrollingVerificationDescriptor(ControlElement, scrollingEnabled, staticHeadersEnabled);
        }
    }
}
