/*
 * Records and replays one of three grid selection gestures, chosen by SelectionType: clicking a
 * data item, clicking a row's client-select check box, or clicking the header check box. Each
 * recording constructor fixes the selection type and registers the matching cell control type
 * under ControlName. That is the data cell for the first two gestures and the header cell for the
 * third. Execute converts the stored element to that control and clicks it, while ToCode emits a
 * call by name on the same type. SetReadOnlyProperties locks the Checked property for plain
 * selection.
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
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Exceptions;
using Design = ArtOfTest.WebAii.Design;
using ObjectModel = ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [Serializable]
    [DataContract(Name = "SelectingItemsAction")]
    public class SelectingItemsAction : RadControlAction
    {
        #region Accessible

        /// <summary>
        /// Decides which branch Description, Execute and ToCode take. It is set by the constructors
        /// and by the SelectionType setter.
        /// </summary>
        private GridItemSelectionType selectionType;
        private bool isChecked;
        private int itemIndex;

        public SelectingItemsAction(Element dataItem, int itemIndex)
            : base("RadGridDataItem", dataItem)
        {
            this.selectionType = GridItemSelectionType.Single;
            this.itemIndex = itemIndex;

            // Of the three recording constructors, only this one calls it, and its type is neither
            // check-box kind, so Checked is marked read-only.
            SetReadOnlyProperties();

            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataCellHtmlControl));
        }
        public SelectingItemsAction(Element dataItem, bool isChecked, int itemIndex)
            : base("RadGridDataItem", dataItem)
        {
            this.selectionType = GridItemSelectionType.SingleCheckBox;
            this.isChecked = isChecked;
            this.itemIndex = itemIndex;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataCellHtmlControl));
        }
        public SelectingItemsAction(Element gridTable, bool isChecked)
            : base("RadGridHeader", gridTable)
        {
            this.selectionType = GridItemSelectionType.HeaderCheckBox;
            this.isChecked = isChecked;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridHeaderCellHtmlControl));
        }

        public SelectingItemsAction()
            : base()
        {
        }

        #endregion

        #region Action Support

        [Description("The action selection type."),
        Category("Behavior"),
        DataMember]
        public GridItemSelectionType SelectionType
        {
            get
            {
                return this.selectionType;
            }
            set
            {
                this.selectionType = value;
                // The read-only rule is reapplied whenever the type changes, before the change
                // notification is raised.
                SetReadOnlyProperties();

                OnPropertyChanged("SelectionType");
            }
        }

        [Description("Determines whether the check box causes the item selection is checked or not."),
        RefreshProperties(RefreshProperties.All),
        Category("Behavior"),
        DataMember]
        public bool Checked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                isChecked = value;
                OnPropertyChanged("Checked");
            }
        }

        [Description("The index of the item that is selected or unselected."),
        Category("Behavior"),
        ReadOnly(true), DataDriven,
        DataMember]
        public int ItemIndex
        {
            get
            {
                return this.itemIndex;
            }
            set
            {
                this.itemIndex = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        protected override string Description
        {
            get
            {
                string description = string.Empty;
                // Checked true inserts un. Example: SingleCheckBox with ItemIndex 3 and Checked
                // true gives check box click item '3' unselection. HeaderCheckBox with Checked
                // false gives header check box click all items selecting. An unlisted type leaves
                // the empty string.
                switch (SelectionType)
                {
                    case GridItemSelectionType.Single:
                        description = string.Format("item '{0}' selection.", this.ItemIndex);
                        break;
                    case GridItemSelectionType.SingleCheckBox:
                        description = string.Format("check box click item '{0}' {1}selection.",
                            this.ItemIndex, this.Checked ? "un" : string.Empty);
                        break;
                    case GridItemSelectionType.HeaderCheckBox:
                        description = string.Format("header check box click all items {0}selecting.",
                            this.Checked ? "un" : string.Empty);
                        break;
                }
                return description;
            }
        }

        #endregion
        #region CustomAction Members

        public override void Execute(Core.Browser browser)
        {
            // Checked is not passed to either click, so the check box is clicked once whatever its
            // value, and Checked only shapes Description. ItemIndex is not used here either, since
            // the stored element already identifies the target.
            switch (SelectionType)
            {
                case GridItemSelectionType.Single:
                    RadGridDataCellHtmlControl dataControl = ControlElement.As<RadGridDataCellHtmlControl>();
                    dataControl.Click();
                    break;
                case GridItemSelectionType.SingleCheckBox:
                    RadGridDataCellHtmlControl dataCell = ControlElement.As<RadGridDataCellHtmlControl>();
                    dataCell.ClientSelectCheckBoxClick();
                    break;
                case GridItemSelectionType.HeaderCheckBox:
                    RadGridHeaderCellHtmlControl headerCell = ControlElement.As<RadGridHeaderCellHtmlControl>();
                    headerCell.ClientSelectCheckBoxClick();
                    break;
                default:
                    break;
            }
        }
        public override void ToCode()
        {
            base.ToCode();
            // Emits a method call by name on the control type for the current selection type. An
            // unlisted type emits nothing beyond base.ToCode.
            switch (SelectionType)
            {
                case GridItemSelectionType.Single:
                    InvokeMethod(ControlName, typeof(RadGridDataCellHtmlControl), true, "Click");
                    break;
                case GridItemSelectionType.SingleCheckBox:
                    InvokeMethod(ControlName, typeof(RadGridDataCellHtmlControl), true, "CheckBoxSelectClick");
                    break;
                case GridItemSelectionType.HeaderCheckBox:
                    InvokeMethod(ControlName, typeof(RadGridHeaderCellHtmlControl), true, "ClientSelectCheckBoxClick");
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Helper Members for action

        private void SetReadOnlyProperties()
        {
            // Any type other than the two check-box kinds sets the Checked entry of
            // DynamicReadOnlyProperties to true. For the check-box kinds the entry is left as it
            // was.
            if (this.SelectionType != GridItemSelectionType.SingleCheckBox
                && this.SelectionType != GridItemSelectionType.HeaderCheckBox)
            {
                this.DynamicReadOnlyProperties["Checked"] = true;
            }
        }

        #endregion
    }
}
