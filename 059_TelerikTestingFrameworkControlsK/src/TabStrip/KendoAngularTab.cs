using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.TabStrip
{
    #region Control Class

    /// <summary>
    /// Wraps one tab of a kendo-tabstrip, matched by the presence of the kendotabstriptab
    /// attribute.
    /// </summary>
    public class KendoAngularTab : KendoAngularContainerControlBase
    {
        public KendoAngularTab()
            : base()
        {
        }

        public KendoAngularTab(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Gets the text of the tab's link element.
        /// </summary>
        public string Title
        {
            get
            {
                return GetValue<string>("getElementsByClassName('k-link')[0].textContent");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the tab is disabled.
        /// </summary>
        public bool IsTabDisabled
        {
            get
            {
                // Disabled and selected state come only from the k-state-disabled and
                // k-state-active classes on the tab element.
                return GetValue<bool>("className.indexOf('k-state-disabled') != -1");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the tab is selected.
        /// </summary>
        public bool IsTabSelected
        {
            get
            {
                return GetValue<bool>("className.indexOf('k-state-active') != -1");
            }
        }

        /// <summary>
        /// Gets the zero-based index of the current tab.
        /// </summary>
        public int TabIndex
        {
            get
            {
                // The position among siblings that share the same tag, counted from zero.
                return BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Simulates user click on the current tab.
        /// </summary>
        public void Select(bool simulateRealClick = false)
        {
            // MouseClick moves the real mouse and needs the browser to be visible; Click
            // dispatches the event through the DOM.
            if (simulateRealClick)
            {
                MouseClick();
            }
            else
            {
                Click();
            }

        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            // The "=+" form matches any element that has the attribute, whatever its value.
            var findExpression = new HtmlFindExpression("kendotabstriptab=+");
            matchExpression = findExpression;
        }
    }
    #endregion
}
