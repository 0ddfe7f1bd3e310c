/*
 * Records and replays opening the filter menu of a grid column from the grid's filter row. The
 * recording constructor stores the column name and index, and it registers
 * RadGridFilterItemHtmlControl as the control type behind ControlName. Execute converts the stored
 * element to that type and calls FilterMenuPopup with ColumnIndex, and ToCode emits the same call
 * with the same index. ColumnName only feeds the Description text.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using ArtOfTest.WebAii.Core;
using Core = ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Exceptions;
using Design = ArtOfTest.WebAii.Design;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [Serializable]
    [DataContract(Name = "FilterMenuPopupAction")]
    public class FilterMenuPopupAction : RadControlAction
    {
        private string columnName;
        private int columnIndex;

        public FilterMenuPopupAction(Element filterItem, string columnName, int columnIndex)
            : base("RadGridFilterItem", filterItem)
        {
            this.columnName = columnName;
            this.columnIndex = columnIndex;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridFilterItemHtmlControl));
        }

        /// <summary>
        /// Leaves both fields at their defaults and, unlike the other constructor, adds no entry to
        /// TargetsCustomControlTypes.
        /// </summary>
        public FilterMenuPopupAction()
            : base()
        {
        }

        /// <summary>
        /// ReadOnly(true) shows this property as read-only in the property grid, while ColumnIndex
        /// below stays editable. Both are serialized as data members.
        /// </summary>
        [DataMember,
        Description("The column name of the column with filtering menu popup."),
        Category("Behavior"), ReadOnly(true), DataDriven]
        public string ColumnName
        {
            get
            {
                return this.columnName;
            }
            set
            {
                columnName = value;
                OnPropertyChanged("ColumnName");
            }
        }

        [Description("The column index of the column with filtering menu popup."),
        Category("Behavior"), DataDriven,
        DataMember]
        public int ColumnIndex
        {
            get
            {
                return this.columnIndex;
            }
            set
            {
                columnIndex = value;
                OnPropertyChanged("ColumnIndex");
            }
        }

        protected override string Description
        {
            get { return string.Format("filter menu popup action for column '{0}'.", ColumnName); }
        }

        #region CustomAction Members

        public override void Execute(Core.Browser browser)
        {
            RadGridFilterItemHtmlControl control = ControlElement.As<RadGridFilterItemHtmlControl>();
            // Only the index identifies the column at replay time. Changing ColumnName alters the
            // description but not which menu opens.
            control.FilterMenuPopup(this.ColumnIndex);
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(RadGridFilterItemHtmlControl), true, "FilterMenuPopup",
                new object[] { columnIndex });
        }

        #endregion
    }
}
