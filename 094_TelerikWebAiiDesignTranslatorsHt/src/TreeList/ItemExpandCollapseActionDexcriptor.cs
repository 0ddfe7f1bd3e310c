using System;
using System.CodeDom;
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
    /// The ActionDescriptor for the expand collapse action.Holds information for the
    /// action that has been performed. This object is used to call the Execute 
    /// method and to also emit code for the action when generating test code.
    /// </summary>
    [Serializable]
    [DataContract(Name = @"ItemExpandCollapseActionDexcriptor")]
    public class ItemExpandCollapseActionDexcriptor : RadControlAction
    {
        private int itemIndex;
        private ExpandCollapseActionType action;

        /// <summary>
        /// Initializes a new instance of the TreeListItemExpandCollapseAction
        /// </summary>
        /// <param name="itemIndex">The item's index.</param>
        /// <param name="actionType">The action type, expand or collapse.</param>
        public ItemExpandCollapseActionDexcriptor(Element treeListCell, int itemIndex, ExpandCollapseActionType actionType)
            : base("TreeListDataCell", treeListCell)
        {
            this.itemIndex = itemIndex;
            this.action = actionType;
            // The element passed in is the cell itself, so it is registered as TreeListDataCell
            // with no further lookup.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListDataCell));
        }
        
        /// <summary>
        /// Initializes a new instance of the TreeListItemExpandCollapseAction
        /// </summary>
        public ItemExpandCollapseActionDexcriptor() { }

        /// <summary>
        /// The item index of the item to be expanded or collapsed.
        /// Used only for description purposes.
        /// </summary>
        [PrimaryProperty]
        [DataMember()]
        [Category(@"Behavior")]
        [Description(@"The item index of the item to be expanded or collapsed. Used only for description.")]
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
        /// Gets or sets a value determining if an item is 
        /// expanded or collapsed.
        /// </summary>
        [PrimaryProperty]
        [DataMember]
        [Category(@"Behavior")]
        [Description(@"Determines whether the action is 'Expand' or 'Collapse'.")]
        public ExpandCollapseActionType ActionType
        {
            get { return action; }
            set
            {
                action = value;
                OnPropertyChanged(@"ActionType");
            }
        }

        /// <summary>
        /// Provides a description of the Action
        /// </summary>
        protected override string Description
        {
            // ItemIndex shows up only in this text; playback never reads it.
            get { return string.Format(@"'{0}' item '{1}'.", ActionType.ToString(), ItemIndex); }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            // The same button is clicked whatever ActionType says, so the outcome depends on the
            // row's current state when the test runs.
            var expandCollapseCell = ControlElement.As<TreeListDataCell>();
            expandCollapseCell.ExpandCollapseButtonClick();
        }

        /// <summary>
        /// Emits code to the test file that is behind the scene when
        /// generating a test file.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // A single toggle call is emitted whether ActionType is Expand or Collapse, in step
            // with Execute.
            InvokeMethod(ControlName, typeof(TreeListDataCell), true, @"ExpandCollapseButtonClick");
        }
    }
}
