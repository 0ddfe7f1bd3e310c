using System;
using System.Runtime.Serialization;
using ComponentModel = System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Grid item count verification.
    /// </summary>
    [Serializable]
    [RuleEditor("Grid Item count", typeof(ItemsCountVerificationRuleEditor))]
    [DataContract(Name = "ItemsCountVerificationDescriptor")]
    public class ItemsCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Holds the expected count.
        /// </summary>
        int count;

        /// <summary>
        /// Holds the type of the counted items.
        /// </summary>
        ItemCountType countType;

        /// <summary>
        /// Prepares a new object for verifying the grid items count.
        /// </summary>
        /// <param name="gridTable">The grid table element.</param>
        /// <param name="countType">The type of items to count.</param>
        /// <param name="itemsCount">The expected items count.</param>
        public ItemsCountVerificationDescriptor(Element gridTable, ItemCountType countType, int itemsCount)
            :base("RadGridTable", gridTable)
        {
            this.count = itemsCount;
            this.countType = countType;

            // Maps the "RadGridTable" control name to the grid table view type for Verify and code
            // generation.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridTableViewHtmlControl));            
        }

        /// <summary>
        /// Constructs a new instance of ItemsCountVerificationDescriptor class.
        /// DO NOT invoke this constructor. It is ONLY used for serialization purposes.
        /// </summary>
        public ItemsCountVerificationDescriptor()
        {
            // Unlike some other descriptors, the serialization constructor also sets the mapping,
            // so a loaded descriptor can resolve its control type.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridTableViewHtmlControl));    
        }

        /// <summary>
        /// Gets or sets the expected grid items count.
        /// </summary>
        [DataMember(Name = "ItemsCount")]
        [ComponentModel.Description("The items count.")]
        [ComponentModel.Category("Behavior")]
        [DataDriven]
        public int ItemsCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("ItemsCount");
            }
        }

        [DataMember]
        [ComponentModel.Category("Behavior")]
        [ComponentModel.Description("The type of the counted items.")]
        public ItemCountType CountType
        {
            get
            {
                return this.countType;
            }
            set
            {
                this.countType = value;
                OnPropertyChanged("CountType");
            }
        }

        /// <summary>
        /// Gets this verification description.
        /// </summary>
        protected override string Description
        {
            // The count type becomes the start of the text, for example "Selected items count is
            // '3'.".
            get { return string.Format(CountType.ToString() + " items count {0} '{1}'.",
                    (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not",
                    this.ItemsCount);
            }
        }

        /// <summary>
        /// Verifies the grid table item count against the expected value.
        /// </summary>
        /// <param name="targetBrowser">The target browser to verify against.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadGridTableViewHtmlControl actualGrid = ControlElement.As<RadGridTableViewHtmlControl>();

            // -1 is kept only if CountType is none of the three handled values, which then makes
            // an Is check fail for any count of zero or more.
            int actualItemsCount = -1;

            switch (CountType)
            {
                case ItemCountType.Selected:
                    // When row selection is not allowed, the count is taken as 0 without reading
                    // SelectedItems.
                    actualItemsCount = actualGrid.AllowRowSelection ? actualGrid.SelectedItems.Count : 0;
                    break;
                case ItemCountType.Virtual:
                    actualItemsCount = actualGrid.VirtualItemCount;
                    break;
                case ItemCountType.Data:
                    actualItemsCount = actualGrid.DataItems.Count;
                    break;
            }

            // With Is, a mismatch fails; with IsNot, an equal count fails.
            if (this.IsOrIsNot == SimpleBooleanLogic.Is ? ItemsCount != actualItemsCount : ItemsCount == actualItemsCount)
            {
                string failureMessage = "RadGridTable: " + CountType.ToString() + " items count verification failed";
                string expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? this.ItemsCount.ToString() : "not " + this.ItemsCount;
                throw new VerificationException(targetBrowser, this, failureMessage, expected, actualItemsCount.ToString());
            }
        }

        /// <summary>
        /// Gets an array of Types that represent the target controls saved quick tasks.
        /// </summary>
        /// <returns>An array of Quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Only the selected items count has a matching quick task; virtual and data counts are
            // set in the rule editor.
            return new IQuickTask[] { new SelectedItemsCountQuickTask()};
        }

        /// <summary>
        /// Adds code representing this verification to the current Unit Test Method in the Unit Test Editor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string actualItemCountPropertyPath = string.Empty;
            string actualItemCountString = string.Empty;
            // The property path must reach the same value Verify reads for each count type. In the
            // generated code, a Selected count does not apply the AllowRowSelection rule that
            // Verify uses.
            switch (CountType)
            {
                case ItemCountType.Selected:
                    actualItemCountPropertyPath = "SelectedItems.Count";
                    actualItemCountString = "selected";
                    break;
                case ItemCountType.Virtual:
                    actualItemCountPropertyPath = "VirtualItemCount";
                    actualItemCountString = "virtual";
                    break;
                case ItemCountType.Data:
                    actualItemCountPropertyPath = "DataItems.Count";
                    actualItemCountString = "data";
                    break;
            }

            // For an unhandled count type the name is empty, giving "RadGridTable:  items count
            // verification failed".
            string failureMessage = "RadGridTable: " + actualItemCountString + " items count verification failed";

            ToCode(failureMessage, typeof(RadGridTableViewHtmlControl), actualItemCountPropertyPath, this.ItemsCount, this.IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
