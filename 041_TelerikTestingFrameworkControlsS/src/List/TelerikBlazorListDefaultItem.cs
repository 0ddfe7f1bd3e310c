using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.Drawer;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.List
{
    /// <summary>
    /// Class providing API for <see cref="TelerikBlazorListDefaultItem"/> component.
    /// </summary>
    public class TelerikBlazorListDefaultItem : TelerikBlazorContainerControlBase
    {
        #region Construction
        /// <summary>
        /// Intantiates a new <see cref="TelerikBlazorListDefaultItem"/> control.
        /// </summary>
        public TelerikBlazorListDefaultItem()
            : base()
        {
        }

        /// <summary>
        /// Instantiates a new <see cref="TelerikBlazorListDefaultItem"/> control.
        /// </summary>
        /// <param name="element"></param>
        public TelerikBlazorListDefaultItem(Element element)
            : base(element)
        {
        }
        #endregion

        /// <summary>
        /// Checks a list item.
        /// </summary>
        /// <param name="simulateRealClick">Controls whether to use COM or simulate the mouse cursor.</param>
        public void Select(bool simulateRealClick)
        {
            // The non-mouse path calls the DOM click() through script instead of a framework
            // click.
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
            // The -3 and -2 offsets below give the ancestor level at which the animation-container
            // constraint must match; the newer markup puts the option label one level closer.
            var matchExpression = new HtmlFindExpression(TelerikBlazorListConstants.ListOptionFindExpression);
            var listHierarchyConstraint = new HtmlFindExpression(TelerikBlazorListConstants.ListHierarchyConstraint);

            if ((int)TelerikComponentsVersion < 10000)
            {
                matchExpression.AddHierarchyConstraint(new HierarchyConstraint(listHierarchyConstraint, new int[] { -3 }));

            }
            else
            {
                matchExpression.AddHierarchyConstraint(new HierarchyConstraint(listHierarchyConstraint, new int[] { -2 }));
            }

            // The local variable hides the field, so this assignment is what makes the built
            // expression the control's locator.
            this.matchExpression = matchExpression;
        }
    }
}
