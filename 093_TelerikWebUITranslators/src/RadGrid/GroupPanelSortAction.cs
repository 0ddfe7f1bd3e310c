using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Represents an action of sorting a group on RadGrid Group panel
    /// </summary>
    [Serializable]
    [DataContract(Name="GroupPanelSortAction")]
    public class GroupPanelSortAction : RadControlAction
    {
        /// <summary>
        /// Initializes a new instance of the GroupPanelSortAction class.
        /// </summary>
        /// <param name="gridGroupPanel">The RadGrid Group panel</param>
        /// <param name="groupIndex">The index of the group to sort</param>
        /// <param name="groupField">The group grouping field</param>
        /// <param name="sortType">Asc/Desc sorting type</param>
        public GroupPanelSortAction(Element gridGroupPanel, int groupIndex, string groupField, string sortType)
            :base("RadGridGroupPanel", gridGroupPanel)
        {
            index = groupIndex;
            field = groupField;
            // Only the exact, case-sensitive text "Desc" gives descending order; anything else,
            // including "desc" or empty, falls back to Ascending. A null sortType throws here.
            order = (sortType.Equals("Desc")) ? GroupPanelSortOrderType.Descending : GroupPanelSortOrderType.Ascending;
            // Registers the panel control type under ControlName so replay and generated code can
            // wrap the element as RadGridGroupPanelHtmlControl.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridGroupPanelHtmlControl));
        }

		/// <summary>
		/// Initializes a new instance of the GroupPanelSortAction class.
		/// </summary>
		public GroupPanelSortAction()
        {
        }

        /// <summary>
        /// Index of the group to sort
        /// </summary>
        [Category("Behavior")]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [DataMember(Name="GroupIndex")]
        [Description("The index of the group that is to be sorted.")]
        public int GroupIndex
        {
            get { return index; }
            set { index = value; OnPropertyChanged("GroupIndex"); }
        }

        /// <summary>
        /// Gets or sets the group field
        /// </summary>
        [Category("Behavior")]
        [ReadOnly(true)]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [DataMember(Name = "GroupField")]
        [Description("The field name of the group that is to be sorted.")]
        public string GroupField 
        {
            get { return this.field; }
            set { this.field = value; OnPropertyChanged("GroupField"); }
        }

        /// <summary>
        /// Gets or sets the grouping order
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name="SortOrder")]
        [Description("The new groups sort order.")]
        public GroupPanelSortOrderType SortOrder
        {
            get { return order; }
            set {  order = value; OnPropertyChanged("SortOrder"); }
        }

        #region ActionDescriptor Implementation
        protected override string Description
        {
            get
            {
                return string.Format(
                     "sorting in '{0}' order of '{1}' groups.", 
                     SortOrder.ToString(),
                     GroupField);
            }
        }

        public override void Execute(Browser browser)
        {
            // Replay calls Sort with only the index, so SortOrder and GroupField shape the
            // description but do not steer the click.
            RadGridGroupPanelHtmlControl group = ControlElement.As<RadGridGroupPanelHtmlControl>();
            group.Sort(GroupIndex);
        }

        #endregion
        #region CodeModelProvider Implementation
        public override void ToCode()
        {
            base.ToCode();
            // Generated code and Execute both wrap the element as RadGridGroupPanelHtmlControl;
            // both pass only GroupIndex to Sort.
            InvokeMethod(ControlName, typeof(RadGridGroupPanelHtmlControl),
                            true, "Sort", GroupIndex);
        }
        #endregion

        #region Private fields

        private int index;
        private string field;
        private GroupPanelSortOrderType order;

        #endregion
       
    }
}
