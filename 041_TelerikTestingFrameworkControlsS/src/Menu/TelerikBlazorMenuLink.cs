/*
 * Wraps a link inside a Telerik Blazor menu and selects it by hovering and, optionally, clicking.
 * CreateFindExpression builds the match expression. It accepts elements with the k-menu-link class
 * and adds two hierarchy constraints, one against a k-menu-item element and one against a
 * telerik-blazor element. Because CreateFindExpression is static and internal, code in the same
 * assembly can build the same expression without an instance.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Menu
{
    public partial class TelerikBlazorMenuLink : TelerikBlazorContainerControlBase
    {
        public TelerikBlazorMenuLink() : base() { }

        public TelerikBlazorMenuLink(Element element) : base(element) { }

        protected override void InitializeMatchExpression()
        {
            this.matchExpression = CreateFindExpression();
        }

        internal static HtmlFindExpression CreateFindExpression()
        {
            HtmlFindExpression linkFindExpression = new HtmlFindExpression(TelerikBlazorMenuLinkConstants.LinkFindExpressions);

            // Both constraints pass Int32.MinValue as the offset.
            HierarchyConstraint hierarchyConstraintToItem = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorMenuLinkConstants.MenuItemFindExpressions), Int32.MinValue);
            linkFindExpression.AddHierarchyConstraint(hierarchyConstraintToItem);

            HierarchyConstraint hierarchyConstraintToBlazorControl = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorMenuLinkConstants.BlazorParentExpressions), Int32.MinValue);
            linkFindExpression.AddHierarchyConstraint(hierarchyConstraintToBlazorControl);

            return linkFindExpression;
        }

        public void Select(bool click = true, bool simulateRealClick = true)
        {
            // Hovering comes first, so the link is hovered even when click is false. When click is
            // true, simulateRealClick picks MouseClick and false picks Click.
            this.MouseHover();

            if(click)
            {
                if (simulateRealClick)
                {
                    this.MouseClick();
                }
                else
                {
                    this.Click();
                }
            }
        }
    }
}
