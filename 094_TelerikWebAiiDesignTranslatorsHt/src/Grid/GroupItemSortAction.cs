/*
 * Replays a sort click on a field in a grid's group panel. The constructor stores the group field,
 * turns the recorded sort text into a GroupPanelSortOrderType, and registers GridGroupPanelItem.
 * Execute and ToCode both call Sort on that item with no argument. The field and the order appear
 * only in the Description text.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Controls;
using Telerik.WebAii.Controls.Html;
using System.Windows.Forms;
using System.ComponentModel;
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// The contract name differs from the class name. Saved steps are matched by it, so it must
    /// stay even if the class is renamed.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(
        Name = "GroupPanelSortAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class GroupItemSortAction : RadControlAction
    {
        string field;
        GroupPanelSortOrderType order;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="gridGroupItem"></param>
        public GroupItemSortAction(Element gridGroupItem, string groupField, string sortType)
            : base("RadGridGroupItem", gridGroupItem)
        {            
            this.field = groupField;
            // Only the exact, case-sensitive text "Desc" gives Descending. "desc", "Asc" or an
            // empty string all give Ascending, and a null sortType throws NullReferenceException.
            this.order = sortType.Equals("Desc") ? GroupPanelSortOrderType.Descending : GroupPanelSortOrderType.Ascending;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupPanelItem));
        }
        public GroupItemSortAction() :
            base()
        {           

        }

        /// <summary>
        /// The field name of the group that is to be sorted. Used only for description.
        /// </summary>
        [Category("Behavior")]
        [Description("The field name of the group that is to be sorted. Used only for description.")]
        [System.Runtime.Serialization.DataMemberAttribute(Name="GroupField")]        
        [PrimaryProperty()]
        public string GroupField
        {
            get { return this.field; }
            set
            {
                this.field = value;
                this.OnPropertyChanged("GroupField");
            }
        }

        /// <summary>
        /// The new groups sort order.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="SortOrder")]        
        [Category("Behavior")]
        [Description("The new groups sort order.")]
        public GroupPanelSortOrderType SortOrder
        {
            get { return order; }
            set
            {
                this.order = value;
                this.OnPropertyChanged("SortOrder");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                // For SortOrder Descending and field "Country" this reads "sorting in 'Descending'
                // order of 'Country' groups.".
                return string.Format("sorting in '{0}' order of '{1}' groups.", this.SortOrder.ToString(), this.GroupField);
            }
        }


        public override void Execute(Browser browser)
        {
            GridGroupPanelItem groupItem = this.ControlElement.As<GridGroupPanelItem>();
            // Sort is called with no argument, so the item that gets sorted comes from the
            // recorded element.
            groupItem.Sort();
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(GridGroupPanelItem), true, "Sort");
        }
    }
}
