using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.Drawer;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.List
{
    /// <summary>
    /// Class providing API for <see cref="TelerikBlazorListItem"/> component.
    /// </summary>
    public class TelerikBlazorListItem : TelerikBlazorContainerControlBase
    {
        #region Construction
        /// <summary>
        /// Intantiates a new <see cref="TelerikBlazorListItem"/> control.
        /// </summary>
        public TelerikBlazorListItem()
            : base()
        {
        }

        /// <summary>
        /// Instantiates a new <see cref="TelerikBlazorListItem"/> control.
        /// </summary>
        /// <param name="element"></param>
        public TelerikBlazorListItem(Element element)
            : base(element)
        {
        }
        #endregion

        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        public int Index
        {
            get
            {
                // The index counts siblings with the same tag, not only list items.
                return BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets the text of the item.
        /// </summary>
        public new string Text
        {
            get
            {
                return BaseElement.InnerText;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // Older markup marks selection with k-selected and newer with k-state-selected; a
                // substring check on the class string is enough to tell them apart.
                if ((int)TelerikComponentsVersion < 10000)
                {
                    return BaseElement.CssClassAttributeValue.Contains(TelerikBlazorListConstants.CssListItemSelected);
                }
                else
                {
                    return BaseElement.CssClassAttributeValue.Contains(TelerikBlazorListConstants.R32021CssListItemSelected);
                }
            }
        }

        /// <summary>
        /// Checks a list item.
        /// </summary>
        /// <param name="simulateRealClick">Controls whether to use COM or simulate the mouse cursor.</param>
        public void Select(bool simulateRealClick)
        {
            if (simulateRealClick)
            {
                MouseClick();
            }
            else
            {
                CallMethod<string>("click()");
            }
        }

        /// <summary>
        /// AssignElement method is overriden because the Telerik combo box is a component composed of elements 
        /// and the control should be identifiable by its master element attributes. 
        /// </summary>
        /// <param name="e">The element located on runtime.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression matchExpression;

            if ((int)TelerikComponentsVersion < 10000)
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorListConstants.ListItemFindExpression);
                // In both markups the scroller sits two levels up; only the animation-container
                // distance changes (-5 in older, -4 in newer).
                HierarchyConstraint listScrollerHierarchyConstraint = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorListConstants.ListScrollerFindExpression), new int[] { -2 });
                matchExpression.AddHierarchyConstraint(listScrollerHierarchyConstraint);

                HierarchyConstraint listHierarchyConstraint = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorListConstants.ListHierarchyConstraint), new int[] { -5 });
                matchExpression.AddHierarchyConstraint(listHierarchyConstraint);
            }
            else
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorListConstants.R32021ListItemFindExpression);
                HierarchyConstraint listScrollerHierarchyConstraint = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorListConstants.ListScrollerFindExpression), new int[] { -2 });
                matchExpression.AddHierarchyConstraint(listScrollerHierarchyConstraint);

                HierarchyConstraint listHierarchyConstraint = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorListConstants.ListHierarchyConstraint), new int[] { -4 });
                matchExpression.AddHierarchyConstraint(listHierarchyConstraint);
            }

            this.matchExpression = matchExpression;
        }
    }
}
