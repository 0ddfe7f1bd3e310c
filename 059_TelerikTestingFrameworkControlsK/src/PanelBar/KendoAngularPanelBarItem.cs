using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Linq;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.PanelBar
{
    #region Control Class

    /// <summary>
    /// Wraps a kendo-panelbar-item. Expand and Collapse read the current state first, so calling
    /// either one twice does not flip the item back.
    /// </summary>
    public class KendoAngularPanelBarItem : KendoAngularContainerControlBase
    {
        HtmlSpan linkElement;
        HtmlSpan arrowSpan;

        public KendoAngularPanelBarItem()
            : base()
        {

        }

        public KendoAngularPanelBarItem(Element element)
            : base(element)
        {
                
        }

        /// <summary>
        /// Gets a value indicating whether the PanelBarItem is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // True when any descendant carries k-state-selected, so a selected nested item
                // also makes its ancestor report selected.
                return GetValue<bool>("getElementsByClassName('k-state-selected').length > 0");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the PanelBarItem is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return GetValue<bool>("classList.contains('k-state-expanded')");
            }
        }

        /// <summary>
        /// Gets the PanelBar Item title.
        /// </summary>
        public string PanelBarItemTitle
        {
            // Throws when AssignElement did not set linkElement, for example when validation
            // failed or no k-link span was found.
            get { return linkElement.InnerText.Trim(); }
        }

        /// <summary>
        /// Gets the number of sibling PanelBarItems.
        /// </summary>
        public int SiblingsCount
        {
            // Counts all children of the parent, whatever their tag, minus this item; a lone item
            // gives 0.
            get { return BaseElement.Parent.Children.Count() - 1; }
        }

        /// <summary>
        /// Gets the zero-based index of the PanelBarItem.
        /// </summary>
        public int PanelSiblingIndex
        {
            get
            {
                return BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets the disabled state of the PanelBarItem.
        /// </summary>
        public bool IsDisabled
        {
            get
            {
                // A substring test on the class string, so any class containing k-state-disabled
                // also counts.
                return this.CssClass.Contains(KendoAngularPanelBarConstants.CssDisabledPanel);
            }
        }

        /// <summary>
        /// Selects the PanelBarItem.
        /// </summary>
        public void Select()
        {
            CallMethod<string>("click()");
        }

        /// <summary>
        /// Expands the PanelBarItem.
        /// </summary>
        public void Expand(bool simulateRealClick = false)
        {
            if (!IsExpanded)
            {
                Toggle(simulateRealClick);
            }
        }

        /// <summary>
        /// Collapses the PanelBarItem.
        /// </summary>
        public void Collapse(bool simulateRealClick = false)
        {
            if (IsExpanded)
            {
                Toggle(simulateRealClick);
            }
        }

        /// <summary>
        /// Toggles the PanelBarItem.
        /// </summary>
        public void Toggle(bool simulateRealClick = false)
        {
            if (simulateRealClick)
            {
                // The first child node is taken as the clickable header span; a different first
                // child makes the cast or the click fail.
                BaseElement.ChildNodes[0].As<HtmlSpan>().MouseClick();
            }
            else
            {
                BaseElement.ChildNodes[0].As<HtmlSpan>().Click();
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // These searches look through the whole subtree and take the first match, which
                // can sit inside a nested item.
                linkElement = Find.ByAttributes("class=~" + KendoAngularPanelBarConstants.CssPanelLinkSpan).As<HtmlSpan>();
                arrowSpan = Find.ByAttributes<HtmlSpan>("class=~" + KendoAngularPanelBarConstants.CssArrowSpan);
            }
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("tagname=" + KendoAngularPanelBarConstants.CssPanelBarItemTag);
        }
    }

    #endregion
}
