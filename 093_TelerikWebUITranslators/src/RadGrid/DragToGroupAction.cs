/*
 * Records a drag of a grid column header onto the group panel, so the grid is grouped by that
 * column. The field name is kept only as a read-only, data-driven property for the step
 * description. Execute replays the drag through the header cell wrapper's DragToGroup. ToCode
 * writes a call to the same method after the base code generation.
 */
using System;
using System.CodeDom;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.ComponentModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [Serializable]
    [DataContract(Name = "DragToGroupAction")]
    public class DragToGroupAction : RadControlAction
    {
        /// <summary>
        /// Not passed to DragToGroup; the header cell element alone decides which column is
        /// dragged.
        /// </summary>
        private string groupField;
        public DragToGroupAction(Element headerCellElement, string groupField)
            : base("RadGridHeader", headerCellElement)
        {
            this.groupField = groupField;
            // Makes the RadGridHeader target resolve as a header cell wrapper, which Execute and
            // the generated call need.
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadGridHeaderCellHtmlControl));
        }

        public DragToGroupAction() { }

        #region Properties

        [Description("The name of the column/field that is dragged to be grouped.")]
        [ReadOnly(true)]
        [Category("Behavior")]
        [DataDrivenAttribute]
        [DataMember]
        public string FieldName
        {
            get { return groupField; }
            // Raises a change notification so bound views see the new field name.
            set { groupField = value; this.OnPropertyChanged("FieldName"); }
        }

        protected override string Description
        {
            // For field Country, this reads "drag to group by 'Country'.".
            get { return string.Format("drag to group by '{0}'.", FieldName); }
        }

        #endregion

        #region Execute & ToCode

        public override void Execute(Browser browser)
        {
            RadGridHeaderCellHtmlControl headerCell = ControlElement.As<RadGridHeaderCellHtmlControl>();
            headerCell.DragToGroup();
        }
        public override void ToCode()
        {
            base.ToCode();
            // Emits a DragToGroup call on the header cell wrapper for this control name, mirroring
            // Execute.
            this.InvokeMethod(ControlName, typeof(RadGridHeaderCellHtmlControl), true, "DragToGroup");
        }

        #endregion
    }
}
