using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TabStrip
{
    public class TelerikBlazorTab : TelerikBlazorContainerControlBase
    {
        #region API

        public TelerikBlazorTab()
        {
        }

        public TelerikBlazorTab(Element element) : base(element) { }

        /// <summary>
        /// Gets the title (header) of the tab.
        /// </summary>
        public string Title
        {
            get
            {
                return this.InnerText;
            }
        }

        /// <summary>
        /// Gets whether TelerikBlazorTab is disabled
        /// </summary>
        public bool IsTabDisabled
        {
            get
            {
                // Below 9997 the disabled and active classes are k-disabled and k-active. From
                // 9997 on they are the k-state- variants, despite the R22022 names.
                if ((int)TelerikComponentsVersion < 9997)
                    return this.GetValue<bool>("className.indexOf('" + TelerikBlazorTabStripConstants.CssDisabledTab + "') != -1");

                return this.GetValue<bool>("className.indexOf('" + TelerikBlazorTabStripConstants.R22022CssDisabledTab + "') != -1");
            }
        }

        public bool IsTabSelected
        {
            get
            {
                if ((int)TelerikComponentsVersion < 9997)
                    return this.GetValue<bool>("className.indexOf('" + TelerikBlazorTabStripConstants.CssActiveTab + "') != -1");

                return this.GetValue<bool>("className.indexOf('" + TelerikBlazorTabStripConstants.R22022CssActiveTab + "') != -1");
            }
        }

        public int TabIndex
        {
            get
            {
                // Counted among siblings with the same tag, so this is not necessarily the tab's
                // position among the strip's tabs.
                return this.BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Selects this TelerikBlazorTab by simulating a mouse click or a programmatic click 
        /// </summary>
        /// <param name="simulateRealClick">Determines whether to use real native click or actions click. False is default.</param>
        public void Select(bool simulateRealClick = false)
        {
            if (simulateRealClick)
            {
                this.MouseClick();
            }
            else
            {
                // Clicks the first span inside the tab element. If the tab has no span, this fails
                // in the page script.
                CallMethod("getElementsByTagName('span')[0].click()");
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
            this.ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            var findExpression = new HtmlFindExpression("role=tab");
            // A tab matches only if a tab strip root sits at the ancestor depth given by -3.
            // Markup with different nesting will not match.
            var tabStripHeaderConstraint = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorTabStripConstants.TabStripElementFindExpression), -3);
            findExpression.AddHierarchyConstraint(tabStripHeaderConstraint);
            matchExpression = findExpression;
        }
    }
}
