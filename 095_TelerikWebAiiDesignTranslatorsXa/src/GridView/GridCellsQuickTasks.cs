/*
 * Quick tasks for grid view parts: cells, header and footer rows, the new row, rows, the group
 * panel and the grid itself. Each Initialize casts the selected element to the matching grid
 * interface and reads one current value. It passes a tag, the element and that value to the base
 * Initialize. GetTask then builds a verification descriptor from ControlElement, Value and a
 * property name. Every Initialize returns true except the tooltip task, which returns false when
 * the cell has no tooltip text. CellIsEditable also keeps the cell's text and index, which feed
 * its description and its verification.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    #region ' CellIsEditable '

    /// <summary>
    /// Offers an is or is-not check on whether a grid cell is editable.
    /// </summary>
    public class CellIsEditable : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Cell text from Initialize, shown in DescriptionStart.
        /// </summary>
        private string text;
        /// <summary>
        /// Cell index from Initialize, passed to CellIsOrIsNotVerification.
        /// </summary>
        private int index;

        /// <summary>
        /// Cell text "42" gives the description start "'42'".
        /// </summary>
        protected override string DescriptionStart { get { return string.Format("'{0}'", text, index); } }
        protected override string PropertyDescription { get { return "editable"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // Passes the property name "IsEditable" with the captured index, so the verification
            // reads the cell at that index.
            return new CellIsOrIsNotVerification(this.ControlElement, this.Value,
                "IsEditable", index, DescriptionStart, PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            // Expects a grid view cell element; the cast and property reads below depend on it.
            FrameworkElement element = currentElement as FrameworkElement;
            IGridViewCell cell = element.CastAs<IGridViewCell>();
            // The editable state at this moment becomes the expected value.
            bool isEditable = cell.IsEditable;
            // Text and index are stored before the base Initialize, so DescriptionStart and
            // GetTask see them.
            this.text = cell.Text;
            this.index = cell.Index;

            // Tag "gridviewcell" names the element kind the verification will locate.
            Initialize(
                "gridviewcell",
                element,
                isEditable);

            // Offered for every cell, editable or not, since both states can be verified.
            return true;
        }

        #endregion
    }
    #endregion

    #region ' GridViewCellTextQuickTask '

    /// <summary>
    /// Verifies a grid cell's text against the text it had when the task was offered.
    /// </summary>
    public class GridViewCellTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "text"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // The "Text" property name must match what CellStringPropertyVerification reads.
            return new CellStringPropertyVerification(
                this.ControlElement, this.Value,
                "Text", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            IGridViewCell gridCell = element.CastAs<IGridViewCell>();
            // The current text becomes the expected value.
            string text = gridCell.Text;

            Initialize(
                "gridviewcell",
                element,
                text);

            return true;
        }

        #endregion
    }
    #endregion

    #region ' GridViewCellToolTipTextQuickTask '

    /// <summary>
    /// Verifies a cell's tooltip text, offered only for cells that have one.
    /// </summary>
    public class GridViewCellToolTipTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "tooltip text"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // Same verification class as the text task, distinguished only by the property name
            // "ToolTipText".
            return new CellStringPropertyVerification(
                this.ControlElement, this.Value,
                "ToolTipText", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            IGridViewCell gridCell = element.CastAs<IGridViewCell>();
            string text = gridCell.ToolTipText;
            // Null or empty tooltip text returns false before the base Initialize runs, so no
            // value is captured.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            Initialize(
                "gridviewcell",
                element,
                text);

            return true;
        }

        #endregion
    }
    #endregion

    #region ' FooterCellCountQuickTask '

    public class FooterCellCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "footer cell count"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // "FooterCells.Count" is a dotted property path, not a single member name.
            return new FooterRowIntegerPropertyVerification(
                this.ControlElement, this.Value,
                "FooterCells.Count", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            // The footer cell count at this moment becomes the expected value.
            int count = element.CastAs<IGridViewFooterRow>().FooterCells.Count;
            
            Initialize(
                "gridviewfooterrow",
                element,
                count);

            return true;
        }

        #endregion
    }
    #endregion

    #region ' FooterRowVisibilityQuickTask '

    public class FooterRowVisibilityQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "footer row visibility"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // The property name "ComputedVisibility" selects the computed visibility rather than a
            // declared setting.
            return new FooterRowVisibilityPropertyVerification(
                this.ControlElement, this.Value,
                "ComputedVisibility", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            // Visibility comes from the ArtOfTest.WebAii.Silverlight.UI namespace, which is why it
            // is written fully qualified.
            ArtOfTest.WebAii.Silverlight.UI.Visibility computedVisibility =
                element.CastAs<IGridViewFooterRow>().ComputedVisibility;

            Initialize(
                "gridviewfooterrow",
                element,
                computedVisibility);

            return true;
        }

        #endregion
    }
    #endregion

    #region ' HeaderCellCountQuickTask '

    public class HeaderCellCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "header cell count"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // The dotted path "HeaderCells.Count" must match what the header row verification
            // handles.
            return new GridViewHeaderRowIntegerPropertyVerification(
                this.ControlElement, this.Value,
                "HeaderCells.Count", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            // The current header cell count becomes the expected value, with tag
            // "gridviewheaderrow".
            int count = element.CastAs<IGridViewHeaderRow>().HeaderCells.Count;

            Initialize(
                "gridviewheaderrow",
                element,
                count);

            return true;
        }

        #endregion
    }
    #endregion

    #region ' GridViewHeaderCellTextQuickTask '

    public class GridViewHeaderCellTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "text"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // Header cells reuse CellStringPropertyVerification with "Text", while Initialize tags
            // the element "gridviewheadercell".
            return new CellStringPropertyVerification(
                this.ControlElement, this.Value,
                "Text", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            IGridViewHeaderCell gridCell = element.CastAs<IGridViewHeaderCell>();
            string text = gridCell.Text;

            Initialize(
                "gridviewheadercell",
                element,
                text);

            return true;
        }

        #endregion
    }
    #endregion

    #region ' NewRowVisibilityQuickTask '

    public class NewRowVisibilityQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "new row visibility"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // Builds NewRowVisibilityPropertyVerification, whose GetValueByProperty handles
            // "ComputedVisibility".
            return new NewRowVisibilityPropertyVerification(
                this.ControlElement, this.Value,
                "ComputedVisibility", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            // The new row's current computed visibility becomes the expected value.
            ArtOfTest.WebAii.Silverlight.UI.Visibility computedVisibility =
                element.CastAs<IGridViewNewRow>().ComputedVisibility;

            Initialize(
                "gridviewnewrow",
                element,
                computedVisibility);

            return true;
        }

        #endregion
    }
    #endregion

    #region ' CellCountQuickTask '

    public class CellCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "cell count"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // The dotted path "Cells.Count" counts the cells of one row.
            return new RowIntegerPropertyVerification(
                this.ControlElement, this.Value,
                "Cells.Count", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            // Applies to any element castable to IGridViewRow, tagged "gridviewrow".
            int cellsCount = element.CastAs<IGridViewRow>().Cells.Count;

            Initialize(
                "gridviewrow",
                element,
                cellsCount);

            return true;
        }

        #endregion
    }
    #endregion

    #region ' GroupPanelItemCountQuickTask '

    public class GroupPanelItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "group panel item count"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // "Items.Count" is the name GroupPanelIntegerPropertyVerification maps and reads.
            return new GroupPanelIntegerPropertyVerification(
                this.ControlElement, this.Value,
                "Items.Count", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            // The group panel's current item count becomes the expected value.
            int count = element.CastAs<IGridViewGroupPanel>().Items.Count;

            Initialize(
                "gridviewgrouppanel",
                element,
                count);

            return true;
        }

        #endregion
    }
    #endregion

    #region ' GroupRowCountQuickTask '

    public class GroupRowCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "group row count"; } }

        #region [QuickTask Members]
        public override AutomationDescriptor GetTask()
        {
            // Counts group rows on the whole grid, so the tag is "radgridview" rather than a row
            // tag.
            return new GridViewIntegerPropertyVerification(
                this.ControlElement, this.Value,
                "GroupRows.Count", PropertyDescription);
        }
        #endregion

        #region [ITranslatorQuickTask Members]

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = currentElement as FrameworkElement;
            // The group row count at this moment becomes the expected value.
            int count = element.CastAs<IRadGridView>().GroupRows.Count;

            Initialize(
                "radgridview",
                element,
                count);

            return true;
        }

        #endregion
    }
    #endregion
}
