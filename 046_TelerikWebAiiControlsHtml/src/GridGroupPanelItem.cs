namespace Telerik.WebAii.Controls.Html
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// This class provides grouping functionality for  the RadGrid control.
    /// </summary>
    public class GridGroupPanelItem : HtmlTableCell
    {
        //Private fields
        private HtmlFindExpression groupItemLocator;

        private HtmlInputControl ungroupButton;
        private HtmlInputButton sortButton;
        private string groupFieldName;
        private Element groupItem;

        /// <summary>
        /// Instantializes a new instance of this class. This constructor
        /// is usually not called explicity by users. It will be called when you
        /// call a .As(...) convertor method, or by the Actions class when you call
        /// Project.Dom.Locate or Project.DomNavigate methods.
        /// </summary>
        public GridGroupPanelItem()
        {
            this.InitializeGridGroupPanelItemLocator();
        }

        /// <summary>
        /// Instantializes a new instance of this class with the LocatorExpression property of the Control class
        /// over the given Element instance. 
        /// <param name="element">Element instance to use.</param>
        /// </summary>
        public GridGroupPanelItem(Element element)
            : base(element)
        {
            this.InitializeGridGroupPanelItemLocator();
        }

        /// <summary>
        /// The Find expression to use when locating the dom element that corresponds to 
        /// this Group Item class instance
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.groupItemLocator;
            }
        }

        #region Public Properties

        /// <summary>
        /// Returns the zero-based index of the GroupItem.
        /// </summary>
        public int Index
        {
            get
            {
                return this.BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets the name of the group Item.
        /// </summary>
        public string Name
        {
            get
            {
                if (this.groupFieldName == null)
                {
                    // The name is the text before the first '&'; text without '&' is returned
                    // whole.
                    this.groupFieldName = this.GroupItem.InnerText.Split('&')[0];
                }

                return groupFieldName;
            }
        }

        #endregion

        #region Private properties

        private Element GroupItem
        {
            get
            {
                // Found on first use and cached until AssignElement resets it.
                if (groupItem == null)
                    this.groupItem = this.Find.ByAttributes(string.Format("class=~{0}", "rgGroupItem"));

                return groupItem;
            }
        }

        private HtmlInputControl UngroupButton
        {
            get
            {
                if (ungroupButton == null)
                    ungroupButton = this.Find.ByAttributes<HtmlInputControl>(string.Format("class=~{0}", "rgUngroup"));

                return this.ungroupButton;
            }
        }

        private HtmlInputButton SortButton
        {
            get
            {
                if (sortButton == null)
                    sortButton = this.Find.ByAttributes<HtmlInputButton>(string.Format("class=~{0}", "rgSort"));

                return this.sortButton;
            }
        }
        #endregion

        /// <summary>
        /// Ungroups the item from the GridGroupPanel.
        /// </summary>
        public void Ungroup()
        {
            // Throws when the cell has no element with the rgUngroup class, because the lookup
            // then returns null.
            this.UngroupButton.Click();
        }

        /// <summary>
        /// Changes the sort order fot the current GroupItem in the RadGrid.
        /// </summary>
        public void Sort()
        {
            this.SortButton.Click();
        }

        /// <summary>
        /// Assigns the given Element instance to this GridGroupPanel invalidating the Getetee
        /// (calls base and populates all common properties).
        /// <param name="e">Element instance to use.</param>
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (this.ValidateControl())
                {
                    // All cached lookups belong to the old element and are cleared so they are
                    // found again in the new one.
                    this.groupItem = null;
                    this.sortButton = null;
                    this.ungroupButton = null;
                    this.groupFieldName = null;
                }
            }
            catch (Exception exc)
            {
                AssignFailed(exc);
                throw;
            }
        }
        #region Initialization
        private void InitializeGridGroupPanelItemLocator()
        {
            //Initialize findExpression
            this.groupItemLocator = new HtmlFindExpression(
                "class=~rgGroupItem",
                "tagname=th");
        }
        #endregion
    }
}
