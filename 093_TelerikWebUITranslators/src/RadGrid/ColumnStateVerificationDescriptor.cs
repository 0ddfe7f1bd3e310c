/*
 * Checks whether a grid column is, or is not, resizable, reorderable or visible. The column's name
 * is taken from the header cell's first child text when recording. It is used only in messages and
 * is read-only in the property grid. Verify reads the selected state from the live header cell
 * wrapper and compares it with the Is or IsNot expectation. ToCode passes the state's enum name as
 * the property to check, so each GridColumnStateType member name must match a property of
 * RadGridHeaderCellHtmlControl. A custom rule editor is attached for editing the rule.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [Serializable]
    [DataContract(Name="ColumnStateVerificationDescriptor")]
    [RuleEditorAttribute("Grid Column State", typeof(ColumnStateVerificationRuleEditor))]
    public class ColumnStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string _colName;
        private GridColumnStateType _state;

        public ColumnStateVerificationDescriptor(Element headerCell, GridColumnStateType state, bool value)
            : base("RadGridColumn", headerCell)
        {
            // Reads ChildNodes[0], so the header cell must have at least one child node. The name
            // comes from that node's inner text.
            _colName = headerCell.ChildNodes[0].InnerText;
            _state = state;
            // A true value means the state is expected to hold, and false means it is expected not
            // to hold.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadGridHeaderCellHtmlControl));
        }

        public ColumnStateVerificationDescriptor()
        {
            // The parameterless constructor registers the same custom type, so a descriptor built
            // this way still resolves its target as a header cell wrapper.
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadGridHeaderCellHtmlControl));
        }

        #region Properties

        [Category("Behavior")]
        [Description("The column name.")]
        [ReadOnly(true)]
        [DataDrivenAttribute]
        [DataMember(Name = "ColumnName")]
        public string ColumnName
        {
            get { return _colName; }
            // Raises a change notification so bound views see the new name.
            set { _colName = value; this.OnPropertyChanged("ColumnName"); }
        }

        [DataMember(Name="ColumnState")]
        [Description("The column state type.")]
        [Category("Behavior")]
        public GridColumnStateType ColumnState
        {
            get { return _state; }
            set { _state = value; this.OnPropertyChanged("ColumnState"); }
        }

        protected override string Description
        {
            // For column Name, IsNot and Visible, this reads "column 'Name' is not 'Visible'.".
            get { return string.Format("column '{0}' {1} '{2}'.", this.ColumnName, this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.ColumnState.ToString()); }
        }

        #endregion

        #region GetQuickTasks

        public override IQuickTask[] GetQuickTasks()
        {
            // All three quick tasks are offered, one for each state the switch in Verify handles.
            return new IQuickTask[] 
            {
                new ColumnResizableQuickTask (),
                new ColumnReorderableQuickTask(),
                new ColumnVisibleQuickTask ()
            };
        }
        #endregion

        #region Verify & ToCode

        public override void Verify(Browser targetBrowser)
        {
            RadGridHeaderCellHtmlControl t = ControlElement.As<RadGridHeaderCellHtmlControl>();

            // Starts as false, so a state outside the three cases is treated as not holding: Is
            // then fails and IsNot passes.
            bool actual = false;
            switch (ColumnState)
            {
                case GridColumnStateType.Resizable:
                    actual = t.Resizable;
                    break;
                case GridColumnStateType.Reorderable:
                    actual = t.Reorderable;
                    break;
                case GridColumnStateType.Visible:
                    actual = t.Visible;
                    break;
            }

            // Is and IsNot become the bool the state must equal.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
            if (expected != actual)
            {
                // For column Name and Visible, the message reads "RadGridColumn: column 'Name'
                // Visible verification failed".
                string errMessage = string.Format("RadGridColumn: column '{0}' {1} verification failed", this.ColumnName, this.ColumnState.ToString());
                throw new VerificationException(targetBrowser, this, errMessage,
                                       expected.ToString(),
                                       actual.ToString());
            }
        }
        
        public override void ToCode()
        {
            base.ToCode();

            string errMessage = string.Format("RadGridColumn: column '{0}' {1} verification failed", this.ColumnName, this.ColumnState.ToString());

            // The enum name, for example "Resizable", is used as the property name in the
            // generated assertion.
            ToCode(errMessage, typeof(RadGridHeaderCellHtmlControl), this.ColumnState.ToString(), (this.IsOrIsNot == SimpleBooleanLogic.Is));
        }
        #endregion
    }
}
