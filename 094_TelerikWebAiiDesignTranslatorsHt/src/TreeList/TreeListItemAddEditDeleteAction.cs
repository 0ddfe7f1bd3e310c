using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{    
    /// <summary>
    /// The action type for the 'TreeListItemAddEditDeleteAction'.
    /// </summary>
    public enum TreeListAddEditDeleteActionType
    {
        /// <summary>
        /// Indicates a add action.
        /// </summary>
        Add, 

        /// <summary>
        /// Indicates an edit action.
        /// </summary>
        Edit,
    }

    /// <summary>
    /// The ActionDescriptor for the TreeListItemAddEditDeleteAction. Holds information for the
    /// action that has been performed. This object is used to call the Execute 
    /// method and to also emit code for the action when generating test code.
    /// </summary>
    [Serializable]
    [DataContract(Name = @"TreeListItemAddEditDeleteAction")]
    public class TreeListItemAddEditDeleteAction : RadControlAction 
    {
        private TreeListAddEditDeleteActionType type;
        private bool isRootItemAdded;
        private int index;

        /// <summary>
        /// Initializes a new instance of the TreeListItemAddEditDeleteAction
        /// </summary>
        /// <param name="dataCell">The data cell element.</param>
        /// <param name="actionType">The action type, add or edit.</param>
        /// <param name="itemIndex">The item's index.</param>
        public TreeListItemAddEditDeleteAction(Element dataCell, TreeListAddEditDeleteActionType actionType, int itemIndex)
            : base("TreeListDataItem", dataCell)
        {
            this.type = actionType;
            this.index = itemIndex;
            // Add and edit are buttons inside a data cell, so the target is registered as
            // TreeListDataCell.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListDataCell));
        }

        /// <summary>
        /// Initializes a new instance of the TreeListItemAddEditDeleteAction
        /// </summary>
        /// <param name="dataCell">The data cell element.</param>
        /// <param name="isRootItemAdded">Determines whether the action will add a new root item.</param>
        public TreeListItemAddEditDeleteAction(Element dataCell, bool isRootItemAdded)
            : base("TreeListDataItem", dataCell)
        {
            // This overload leaves ActionType at its default, Add, and ItemIndex at 0;
            // IsRootItemAdded alone decides what runs.
            this.isRootItemAdded = isRootItemAdded;
            // Root insertion is driven from the header cell, unlike add and edit, which are driven
            // from a data cell.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListHeaderCell));
        }
        
        /// <summary>
        /// Initializes a new instance of the TreeListItemAddEditDeleteAction
        /// </summary>
        public TreeListItemAddEditDeleteAction() { }

        /// <summary>
        /// The type of the action.
        /// </summary>
        [PrimaryProperty]
        [Category(@"Behavior")]
        [DataMember(Name = @"ActionType")]
        [Description(@"The action type -- either 'edit' or 'delete'.")]
        public TreeListAddEditDeleteActionType ActionType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged(@"ActionType");
            }
        }

        /// <summary>
        /// Gets or sets the index of the item - index over the collection
        /// of items that are being displayed.
        /// </summary>
        [PrimaryProperty]
        [Category(@"Behavior")]
        [DataMember(Name = @"ItemIndex")]
        [Description(@"The item index.")]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged(@"ItemIndex");
            }
        }

        /// <summary>
        /// Gets or sets a value determining whether a root item is added.
        /// </summary>
        [Category(@"Behavior")]
        [DataMember(Name = @"IsRootItemAdded")]
        [Description(@"Whether a root item is added.")]
        [DefaultValue(false)]
        public bool IsRootItemAdded
        {
            get { return isRootItemAdded; }
            set
            {
                isRootItemAdded = value;
                OnPropertyChanged(@"IsRootItemAdded");
            }
        }
        /// <summary>
        /// Provides a description of the Action
        /// </summary>
        protected override string Description
        {
            get
            {
                // A root insert ignores ItemIndex and ActionType entirely, so the description
                // leaves them out.
                if (IsRootItemAdded)
                {
                    return string.Format(@"insert root item.");
                }
                else
                {
                    string description = string.Format(@"item '{0}' '{1}' action.",
                                                        ItemIndex, ActionType.ToString());
                
                    return description;
                }
            }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            // IsRootItemAdded takes precedence over ActionType; the element is treated as a header
            // cell only on this branch.
            if (IsRootItemAdded)
            {
                var headerCell = ControlElement.As<TreeListHeaderCell>();
                headerCell.InsertRootItem();
            }
            else
            {
                var dataCell = ControlElement.As<TreeListDataCell>();

                // Only Add and Edit are handled; any other value clicks nothing.
                switch (ActionType)
                {
                    case TreeListAddEditDeleteActionType.Add:
                        dataCell.AddButtonClick();
                        break;
                    case TreeListAddEditDeleteActionType.Edit:
                        dataCell.EditButtonClick();
                        break;
                }
            }
        }

        /// <summary>
        /// Emits code to the test file that is behind the scene when
        /// generating a test file.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // This branch must match Execute so the generated test repeats the same click that
            // playback performed.
            if (IsRootItemAdded)
            {
                base.InvokeMethod(ControlName, typeof(TreeListHeaderCell), true, @"InsertRootItem");
            }
            else
            {
                string methodName = string.Empty;

                switch (ActionType)
                {
                    case TreeListAddEditDeleteActionType.Add:
                        methodName = @"AddButtonClick";
                        break;
                    case TreeListAddEditDeleteActionType.Edit:
                        methodName = @"EditButtonClick";
                        break;
                }

                // If ActionType matched no case, methodName is still empty when it reaches
                // InvokeMethod.
                base.InvokeMethod(ControlName, typeof(TreeListDataCell), true, methodName);
            }
        }
    }
}
