using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Button
{
    /// <summary>
    /// Represents a wrapper for TelerikBlazorButton implementation
    /// </summary>
    public class TelerikBlazorButton : TelerikBlazorContainerControlBase
    {
        #region API

        public TelerikBlazorButton()
        {
        }

        public TelerikBlazorButton(Element element) : base(element) { }

        public bool IsPrimary
        {
            get
            {
                // A plain substring test. Any class name that contains k-primary also counts.
                return CssClass.Contains(TelerikBlazorButtonConstants.CssPrimaryClass);
            }
        }

        #endregion

        /// <summary>
        /// Calls Element.As&lt;T&gt; or CastElement&lt;T&gt;. (overridden in control type derived classed to return elements of derived type).
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // The result is ignored here. The other wrappers use it to decide whether to read
            // extra state.
            this.ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            // An element that carries both k-button and telerik-blazor matches, unless its parent
            // is one of the excluded containers of the component version.
            matchExpression = new HtmlFindExpression(TelerikBlazorButtonConstants.ElementFindExpression);
            matchExpression.AddHierarchyConstraint(new HierarchyConstraint(new HtmlFindExpression(TelerikComponentsVersion < TelerikComponentsVersion.R32021
                ? TelerikBlazorButtonConstants.HirarchyConstraintFindExpression
                : TelerikBlazorButtonConstants.R32021HirarchyConstraintFindExpression), -1));
        }
    }
}
