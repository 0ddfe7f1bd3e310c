using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents an item that could be found within a <see cref="RadFilter">RadFilter</see> control.
    /// </summary>
    public class RadFilterItem : HtmlListItem
    {
        HtmlFindExpression filterItemLocator;
        IList<RadFilterItem> items;
        FilterItemType itemType;
        HtmlAnchor deleteLink;
        HtmlAnchor expressionAnchor;

        /// <summary>
        /// Initializes a new instance of the RadFilterExpressionItemLocator class
        /// </summary>
        public RadFilterItem()
        {
            InitializeFilterItemLocator();
        }

        public RadFilterItem(Element element)
            : base(element)
        {
            InitializeFilterItemLocator();
        }

        /// <summary>
        /// Gets the search expression that points to this control
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return filterItemLocator;
            }
        }

        /// <summary>
        /// Gets the Level of the current item (starting from the rootItem). The rootItem has level 1
        /// and its child items have level 2 and so on.
        /// </summary>
        public int ItemLevel
        {
            get
            {
                // The level is the number of underscore-separated parts in the last "__" segment
                // of the ID; for example, "x__0_1" gives parts [0,1] and level 2.
                return ItemHierarchyId.Length;
            }
        }

        /// <summary>
        /// Gets the Index of the current item (starting from the parent item). 
        /// </summary>
        public int ItemIndex
        {
            get
            {
                // The index comes from the last part plus one, so "x__0_1" gives 2; a non-numeric
                // part makes int.Parse throw.
                return int.Parse(ItemHierarchyId.Last()) + 1;
            }
        }

        /// <summary>
        /// Gets the type of the item.
        /// </summary>
        public FilterItemType ItemType
        {
            get
            {
                return itemType;
            }
            internal set
            {
                itemType = value;
            }
        }

        /// <summary>
        /// Gets the delete link.
        /// </summary>
        public HtmlAnchor DeleteLink
        {
            get
            {
                if (deleteLink == null)
                {
                    deleteLink = Find.ByAttributes<HtmlAnchor>("class=rfDel");
                }
                return deleteLink;
            }
        }

        /// <summary>
        /// Gets the filter items.
        /// </summary>
        public IList<RadFilterItem> Items
        {
            get
            {
                // The list is rebuilt on every read, so it reflects the current DOM rather than a
                // cached snapshot.
                items = new List<RadFilterItem>(Find.AllControls<RadFilterItem>());
                return items;
            }
        }

        /// <summary>
        /// Gets the item hierarchy id.
        /// </summary>
        private string[] ItemHierarchyId
        {
            get
            {
                string[] temp = ID.Split(new string[] { "__" }, StringSplitOptions.None);
                // Only the text after the last "__" is used; an ID without "__" splits the whole
                // ID.
                return temp[temp.Length - 1].Split('_');
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // The type is known only after a successful assignment; until then ItemType keeps
                // its default value.
                InitializeFilterItemType();
            }
        }

        /// <summary>
        /// Return a RadControlAssert object that can be used to assert conditions on this control.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Deletes the item.
        /// </summary>
        public void Delete()
        {
            DeleteLink.Click();
        }

        /// <summary>
        /// Initializes the Type of the item.
        /// </summary>
        private void InitializeFilterItemType()
        {
            if (expressionAnchor == null)
            {
                // The anchor that decides the type sits at a node path that depends on render
                // mode, so this needs a RadFilter ancestor.
                if (Parent<RadFilter>().RenderMode == RenderMode.Lightweight)
                {
                    expressionAnchor =
                        Find.ByNodeIndexPath<HtmlAnchor>("0/0/0");
                }
                else
                {
                    expressionAnchor =
                        Find.ByNodeIndexPath<HtmlAnchor>("0/1/0");
                }
            }

            // The CSS class must equal exactly rfField for the item to count as an expression;
            // anything else is treated as a group.
            if (expressionAnchor.CssClass == "rfField")
            {
                ItemType = FilterItemType.Expression;
            }
            else
            {
                ItemType = FilterItemType.Group;
            }
        }

        /// <summary>
        /// Initializes the filter item's locator.
        /// </summary>
        void InitializeFilterItemLocator()
        {
            var filterContainer = new HtmlFindExpression("class=~rfDiv",
                                                      "tagname=div");

            // Any li whose class is not rmItem is taken, which keeps menu items out, but only when
            // it sits directly under an rfDiv div.
            filterItemLocator = new HtmlFindExpression("class=!rmItem",
                                                      "tagname=li");

            // A hierarchy distance of 1 requires the rfDiv container to be the immediate parent.
            filterItemLocator.AddHierarchyConstraint(new HierarchyConstraint(filterContainer, 1));
        }
    }
}
