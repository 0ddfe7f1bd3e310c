using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// The item selection type.
    /// </summary>
    public enum ItemSelectionType
    {
        /// <summary>
        /// Single.
        /// </summary>
        Single,

        /// <summary>
        /// Single with check box.
        /// </summary>
        SingleCheckBox,
        
        /// <summary>
        /// Header check box.
        /// </summary>
        HeaderCheckBox,
    }

    /// <summary>
    /// The ActionDescriptor for the item selection action. Holds information for the
    /// action that has been performed. This object is used to call the Execute 
    /// method and to also emit code for the action when generating test code.
    /// </summary>
    [Serializable]
    [DataContract(Name = @"TreeListItemSelectionActionDescriptor")]
    public class TreeListItemSelectionActionDescriptor : RadControlAction
    {
        private ItemSelectionType selectionType;
        private bool shiftKey, ctrlKey;
        private bool isChecked;
        private bool isToggleEnabled;
        private bool selected;
        private int itemIndex;
        private int nestedLevel;
        private int levelIndex;

        /// <summary>
        /// Initializes a new instance of the TreeListItemSelectionActionDescriptor
        /// </summary>
        /// <param name="selected">Whether the item has already been selected.</param>
        public TreeListItemSelectionActionDescriptor(Element dataItem, int itemIndex, int nestedLevel, int levelIndex, bool isToggleEnabled, bool selected)
            : base("TreeListDataItem", dataItem)
        {
            this.selectionType = ItemSelectionType.Single;

            this.itemIndex = itemIndex;
            this.nestedLevel = nestedLevel;
            this.levelIndex = levelIndex;
            this.selected = selected;
            this.isToggleEnabled = isToggleEnabled;

            // Runs after the fields are set, because it reads SelectionType to decide whether
            // Checked is locked.
            SetReadOnlyProperties();
            TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListDataCell));
        }

        /// <summary>
        /// Initializes a new instance of the TreeListItemSelectionActionDescriptor
        /// </summary>
        /// <param name="isChecked">Whether the item is checked.</param>
        public TreeListItemSelectionActionDescriptor(Element dataItem, bool isChecked, int itemIndex, int nestedLevel, int levelIndex)
            : base("TreeListDataItem", dataItem)
        {
            this.selectionType = ItemSelectionType.SingleCheckBox;

            this.itemIndex = itemIndex;
            this.nestedLevel = nestedLevel;
            this.levelIndex = levelIndex;
            this.isChecked = isChecked;

            SetReadOnlyProperties();
            TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListDataCell));
        }

        /// <summary>
        /// Initializes a new instance of the TreeListItemSelectionActionDescriptor
        /// </summary>
        /// <param name="isChecked">Whether the header check box is checked.</param>
        public TreeListItemSelectionActionDescriptor(Element treeList, bool isChecked)
            : base("RadTreeList", treeList)
        {
            this.selectionType = ItemSelectionType.HeaderCheckBox;
            this.isChecked = isChecked;

            SetReadOnlyProperties();
            // The header checkbox belongs to the header cell, so it is registered as
            // TreeListHeaderCell instead of TreeListDataCell.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListHeaderCell));
        }

        /// <summary>
        /// Initializes a new instance of the TreeListItemSelectionActionDescriptor
        /// </summary>
        public TreeListItemSelectionActionDescriptor() { }

        /// <summary>
        /// Gets or sets the type of the item selection.
        /// </summary>
        [PrimaryProperty]
        [DataMember]
        [Category(@"Behavior")]
        [Description(@"The action selection type.")]
        public ItemSelectionType SelectionType
        {
            get { return selectionType; }
            set
            {
                selectionType = value;
                // The read-only flags are recomputed on every change so the property grid follows
                // the new selection type. The method only ever sets Checked to read-only and never
                // clears it.
                SetReadOnlyProperties();
                OnPropertyChanged(@"SelectionType");
            }
        }

        /// <summary>
        /// Gets or sets a value determining if the item selection check box is checked or not.
        /// </summary>
        [DataMember]
        [Category(@"Behavior")]
        [Description(@"Determines whether the check box causes the item selection is checked or not.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged(@"Checked");
            }
        }

        /// <summary>
        /// Gets or sets a value, whether the toggle selection mode is enabled or disabled 
        /// for the treelist control.
        /// </summary>
        [DataMember]
        [Category(@"Behavior")]
        [ReadOnly(true)]
        [Browsable(false)]
        [DefaultValue(false)]
        [Description(@"Determines whether toggle selection is enabled for the TreeList.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool ToggleEnabled
        {
            get { return isToggleEnabled; }
            set
            {
                isToggleEnabled = value;
                OnPropertyChanged(@"ToggleEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value, whether the item has already been selected.
        /// </summary>
        [DataMember]
        [Category(@"Behavior")]
        [ReadOnly(true)]
        [Browsable(false)]
        [Description(@"Whether the item is already selected.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                OnPropertyChanged(@"Selected");
            }
        }

        /// <summary>
        /// Gets or sets the item index.
        /// </summary>
        [PrimaryProperty]
        [DataMember]
        [Category(@"Behavior")]
        [Description(@"The index of the item that is selected or unselected. Used only for description.")]
        public int ItemIndex
        {
            get { return itemIndex; }
            set
            {
                itemIndex = value;
                OnPropertyChanged(@"ItemIndex");
            }
        }

        /// <summary>
        /// Gets or sets the level index.
        /// </summary>
        [PrimaryProperty]
        [DataMember]
        [Category(@"Behavior")]
        [Description(@"The index of the item that is selected or unselected for its level. Used for description.")]
        public int LevelIndex
        {
            get { return levelIndex; }
            set
            {
                levelIndex = value;
                OnPropertyChanged(@"LevelIndex");
            }
        }

        /// <summary>
        /// Gets or sets the nested level.
        /// </summary>
        [PrimaryProperty]
        [DataMember]
        [Category(@"Behavior")]
        [Description(@"The level of the item that is selected or unselected. Used for description.")]
        public int NestedLevel
        {
            get { return nestedLevel; }
            set
            {
                nestedLevel = value;
                OnPropertyChanged(@"NestedLevel");
            }
        }

        /// <summary>
        /// Gets or sets (sets only for validation purposes) a flag indicating
        /// if the CTRL key should be pressed during the selection.
        /// </summary>
        [DataMember(Name = @"ControlKey", EmitDefaultValue = false, IsRequired = false)]
        [Category(@"Behavior")]
        [Description(@"Whether to hold the control key while clicking")]
        [DefaultValue(false)]
        public bool ControlKey
        {
            get { return ctrlKey; }
            set
            {
                // Raises the change notification only when the value actually changes.
                if (ctrlKey != value)
                {
                    ctrlKey = value;
                    OnPropertyChanged(@"ControlKey");
                }
            }
        }

        /// <summary>
        /// Gets or sets (sets only for validation purposes) a flag indicating
        /// if the SHIFT key should be pressed during the selection.
        /// </summary>
        [DataMember(Name = @"ShiftKey", EmitDefaultValue = false, IsRequired = false)]
        [DefaultValue(false)]
        [Category(@"Behavior")]
        [Description(@"Whether to hold the shift key while clicking")]
        public bool ShiftKey
        {
            get
            {
                return shiftKey;
            }
            set
            {
                if (shiftKey != value)
                {
                    shiftKey = value;
                    OnPropertyChanged(@"ShiftKey");
                }
            }
        }
        /// <summary>
        /// Provides a description of the Action
        /// </summary>
        protected override string Description
        {
            get 
            {
                string description = string.Empty;
                
                switch (SelectionType)
                {
                    case ItemSelectionType.Single:
                        // For example, ToggleEnabled true and Selected true with item 3, level
                        // index 1, level 2 gives "item '3' (index '1' for level '2') unselecting."
                        description = 
                            string.Format(@"item '{0}' (index '{1}' for level '{2}') {3}selecting.",
                            ItemIndex, LevelIndex, NestedLevel, (ToggleEnabled && Selected) ? @"un" : string.Empty);
                        break;
                    case ItemSelectionType.SingleCheckBox:
                        description =
                            string.Format(@"check box click item '{0}' (index '{1}' for level '{2}') {3}selection.",
                            ItemIndex, LevelIndex, NestedLevel, Checked ? @"un" : string.Empty);
                        break;
                    case ItemSelectionType.HeaderCheckBox:
                        description =
                            string.Format(@"select column header check box click - {0}selecting all items.",
                            Checked ? @"un" : string.Empty); 
                        break;
                }

                return description;
            }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            // Modifier keys are pressed before the click and released after it, which produces a
            // ctrl- or shift-click.
            if (ControlKey)
            {
                this.ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.Control);
            }

            if (ShiftKey)
            {
                this.ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.Shift);
            }

            switch (SelectionType)
            {
                case ItemSelectionType.Single:
                    var selectionCell = ControlElement.As<TreeListDataCell>();
                    // When the cell holds the expand/collapse button, the click is sent to the
                    // next sibling cell so that it selects the row instead of toggling it.
                    if (selectionCell.CanExpandCollapseItem)
                    {
                        ControlElement.GetNextSibling()
                            .OwnerBrowser.Manager.Desktop.Mouse
                            .Click(MouseClickType.LeftClick, ControlElement.GetNextSibling().GetRectangle());
                    }
                    else
                    {
                        ControlElement.OwnerBrowser.Manager.Desktop.Mouse
                       .Click(MouseClickType.LeftClick, selectionCell.GetRectangle());
                    }
                    break;
                case ItemSelectionType.SingleCheckBox:
                    var checkBoxCell = ControlElement.As<TreeListDataCell>();

                    checkBoxCell.ClientSelectCheckBoxClick();
                    break;
                case ItemSelectionType.HeaderCheckBox:
                    var headerCell = ControlElement.As<TreeListHeaderCell>();

                    headerCell.ClientSelectCheckBoxClick();
                    break;
            }

            // The keys are released in the same order they were pressed: Control, then Shift.
            if (ControlKey)
            {
                this.ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp(Keys.Control);
            }

            if (ShiftKey)
            {
                this.ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp(Keys.Shift);
            }
        }

        /// <summary>
        /// Emits code to the test file that is behind the scene when
        /// generating a test file.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // Builds the expression ActiveBrowser.Manager.Desktop.KeyBoard, so the generated test
            // expects a variable named ActiveBrowser.
            CodePropertyReferenceExpression keyboardRef = new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(
                        new CodePropertyReferenceExpression(new
                                                            CodeVariableReferenceExpression("ActiveBrowser")
                                                            , "Manager"), "Desktop"), "KeyBoard");
            CodeTypeReferenceExpression keysType = new CodeTypeReferenceExpression(typeof(Keys));

            if (ControlKey)
            {
                // Key down control
                TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardRef, "KeyDown"
                           , new CodeFieldReferenceExpression(keysType, "Control")));
            }

            if (ShiftKey)
            {
                // Key down shift
                TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardRef, "KeyDown"
                            , new CodeFieldReferenceExpression(keysType, "Shift")));
            }

            switch (SelectionType)
            {
                case ItemSelectionType.Single:
                    // The generated test uses a plain Click on the cell, with no redirect to the
                    // sibling cell the way Execute does.
                    InvokeMethod(ControlName, typeof(TreeListDataCell), true, "Click");
                    break;
                case ItemSelectionType.SingleCheckBox:
                    InvokeMethod(ControlName, typeof(TreeListDataCell), true, "ClientSelectCheckBoxClick");
                    break;
                case ItemSelectionType.HeaderCheckBox:
                    InvokeMethod(ControlName, typeof(TreeListHeaderCell), true, "ClientSelectCheckBoxClick");
                    break;
            }

            // Shift is released before Control, the reverse of the press order. Execute releases
            // them in press order instead.
            if (ShiftKey)
            {
                // Key up shift
                TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardRef, "KeyUp"
                            , new CodeFieldReferenceExpression(keysType, "Shift")));
            }

            if (ControlKey)
            {
                // Key up control
                TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardRef, "KeyUp"
                            , new CodeFieldReferenceExpression(keysType, "Control")));
            }
        }

        private void SetReadOnlyProperties()
        {
            // Checked only matters for the checkbox selection types, so for Single it is made
            // read-only.
            if (SelectionType != ItemSelectionType.SingleCheckBox && SelectionType != ItemSelectionType.HeaderCheckBox)
            {
                base.DynamicReadOnlyProperties["Checked"] = true;
            }
        }
    }
}
