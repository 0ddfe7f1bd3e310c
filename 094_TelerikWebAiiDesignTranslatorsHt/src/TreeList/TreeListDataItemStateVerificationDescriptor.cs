/*
 * Verifies that a TreeList data item is or is not selected, expanded or in edit mode. The quick
 * tasks in this document build it through the four-argument constructor with the live state, so it
 * starts out expecting what the page currently shows. At run time ExtractData reads the chosen
 * state from the live item into the value store under DataItemState, and Verify compares it with
 * the Is or IsNot setting. When a live descriptor is attached, OnSentenceLoad and
 * OnParameterChanged fill the sentence editor's parameters from the live item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Verifies RadTreeListDataItem state
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListDataItemStateVerificationDescriptor")]
    [Sentence("TreeLsit DataItem State", "Data item {ItemIndex}{IsOrIsNot}{DataItemState}")]
    public class TreeListDataItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fiedls

        /// <summary>
        /// Data item index, exposed and serialized as ItemIndex.
        /// </summary>
        private int index;
        /// <summary>
        /// Which state is checked, exposed as DataItemState. It picks the branch taken in
        /// ExtractData, OnParameterChanged and ToCode.
        /// </summary>
        private TreeListDataItemStateType state;

        #endregion        

        #region Ctor
        /// <summary>
        /// Parametrized ctor
        /// </summary>
        /// <param name="treeListItem"></param>
        /// <param name="itemIndex"></param>
        /// <param name="state"></param>
        /// <param name="stateValue"></param>
        public TreeListDataItemStateVerificationDescriptor(Element treeListItem, int itemIndex, 
            TreeListDataItemStateType state, bool stateValue)
            : base("TreeListDataItem", treeListItem)
        {
            index = itemIndex;
            this.state = state;
            // True sets Is and false sets IsNot, so the expectation equals the state passed in.
            IsOrIsNot = stateValue ? SimpleBooleanLogic.Is: SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListDataItem));            
        }
        
        /// <summary>
        /// Default Ctor
        /// </summary>
        public TreeListDataItemStateVerificationDescriptor()
            : base("TreeListDataItem")
        {            
            // Leaves index and state at their default values; this constructor only registers the
            // type mapping.
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListDataItem));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets data item index
        /// </summary>
        [Category("Behavior")]
        [Description("The data item index.")]
        [PrimaryProperty]
        [SentenceParam("index?", IsReadOnly = true)]
        [DataMember(Name = "ItemIndex")]
        public int ItemIndex
        {
            // There is no range check: the value is stored as given and announced through
            // OnPropertyChanged.
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }


        /// <summary>
        /// Gets or sets data item state
        /// </summary>
        [Category("Behavior")]
        [Description("The item state value.")]
        [SentenceParam("state?", IsExtractedValue = true)]
        [DataMember(Name = "DataItemState")]
        public TreeListDataItemStateType DataItemState
        { 
            get { return state; } 
            set 
            {
                state = value;
                OnPropertyChanged("DataItemState");
            } 
        }
        
        /// <summary>
        /// Gets description
        /// </summary>
        protected override string Description
        {
            get 
            {
                // Action steps get the short form with only the index, such as item '5'.
                if (base.StepType == AutomationDescriptorType.Action)
                {
                    return string.Format("item '{0}'", ItemIndex);
                }                
                // Otherwise the name of the state is added. Example: index 5, IsNot and Expanded
                // give item '5' is not 'Expanded'.
                string state = this.DataItemState.ToString();
                return string.Format("item '{0}' {1} '{2}'.", ItemIndex, 
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", state);
            }
        }

        /// <summary>
        /// Gets the failure messag
        /// </summary>
        protected override string FailureMessage
        {
            get 
            {
                // Example: item 3 with Edited gives TreeListDataItem: data item 3 state 'Edited'
                // verification failed!
                return string.Format("TreeListDataItem: data item {0} state '{1}' verification failed!",
                    ItemIndex, DataItemState);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets list of available quick tasks
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Lists all three item state quick tasks, in the order selected, expanded, edited.
            List<IQuickTask> tasks = new List<IQuickTask>();
            tasks.Add(new TreeListdDataItemSelectedQuickTask());
            tasks.Add(new TreeListDataItemExpandedQuickTask());
            tasks.Add(new TreeListDataItemEditedQuickTask());
            return tasks.ToArray();
        }

        /// <summary>
        /// Gets the actual data from live element
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live item is read when extraction runs, not when the descriptor was built.
            TreeListDataItem item = ControlElement.As<TreeListDataItem>();
            switch (this.DataItemState)
            {
                // Selected, Expanded and Edited each store the matching bool from the live item.
                case TreeListDataItemStateType.Selected:
                    dataStore.Add("DataItemState", item.Selected);
                    break;
                case TreeListDataItemStateType.Expanded:
                    dataStore.Add("DataItemState", item.Expanded);
                    break;
                case TreeListDataItemStateType.Edited:
                    dataStore.Add("DataItemState", item.Edited);
                    break;
                // Any other state value stores nothing under DataItemState.
                default:                               
                    break;
            }
        }

        /// <summary>
        /// Verifies the results
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is expects true and IsNot expects false. Example: IsNot with an item that is not
            // expanded reads false; false equals false, so the check passes.
            bool expectedValue = this.IsOrIsNot == Common.SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("DataItemState");
            return new VerificationResult(actual == expectedValue, this.FailureMessage);            
        }

        /// <summary>
        /// Converts descirptor to code
        /// </summary>/
        public override void ToCode()
        {
            // The state name goes to the base ToCode together with the TreeListDataItem type.
            ToCode(typeof(TreeListDataItem), DataItemState.ToString());
        }

        /// <summary>
        /// Provides extended editor info
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Changes "State" parameter value depending on the choice
        /// </summary>
        /// <param name="param"></param>
        /// <param name="context"></param>
        public void OnParameterChanged(ArtOfTest.Common.Design.Extensibility.SentenceParam param, 
            ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Without a live descriptor the parameters are left unchanged.
            if (context.HasLiveDescriptor)
            {
                TreeListDataItem item = ControlElement.As<TreeListDataItem>();
                // Only a change of DataItemState moves IsOrIsNot; changes to other parameters
                // leave it as set.
                if (param.Property.Name == "DataItemState")
                {
                    // Choosing a state sets IsOrIsNot to the live item's current value. Example:
                    // picking Selected on a selected item sets Is, so the sentence passes against
                    // the page as it is.
                    switch ((TreeListDataItemStateType)param.Value)
                    {
                        case TreeListDataItemStateType.Expanded:                          
                            context.Params["IsOrIsNot"].Value = item.Expanded ?
                                SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;                            
                            break;
                        case TreeListDataItemStateType.Selected:                          
                            context.Params["IsOrIsNot"].Value = item.Selected ?
                                SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;                            
                            break;
                        case TreeListDataItemStateType.Edited:                            
                            context.Params["IsOrIsNot"].Value = item.Edited ?
                                SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;                            
                            break;
                        default:
                            break;
                    }
                }                
            }
        }

        /// <summary>
        /// Loads sentence parameters
        /// </summary>
        /// <param name="context"></param>
        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                // Only unset parameters are filled, so values already chosen in the sentence are
                // kept.
                if (!context.Params["ItemIndex"].IsSet)
                {
                    // The index comes from the live item rather than from the stored field.
                    context.Params["ItemIndex"].Value = ControlElement.As<TreeListDataItem>().Index;
                }
                if (!context.Params["DataItemState"].IsSet)
                {
                    // The state comes from this descriptor's own DataItemState.
                    context.Params["DataItemState"].Value = DataItemState;
                }           
            }
        }
        #endregion
    }
}
