/*
 * Wraps the application tab of a ribbon bar, found as an li whose class contains
 * rrbApplicationTab. On assignment it copies the tab's caption from its rrbTabText span and keeps
 * the rrbTablabel anchor. Click acts on that anchor rather than on the li. Text is therefore the
 * caption captured at assignment, while Opened reads the live class attribute on each call.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBarApplicationTab : HtmlContainerControl
    {
        HtmlFindExpression expressionList;
        string tabText;
        HtmlAnchor linkElement;

        #region Constructors
        public RadRibbonBarApplicationTab(Element element)
            : base(element)
        {
            InitializeRibbonBarApplicationTabLocator();
        }

        public RadRibbonBarApplicationTab()
        {
            InitializeRibbonBarApplicationTabLocator();
        }
        #endregion

        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }

        #region Client side API
        /// <summary>
        /// Gets the text of the tab.
        /// </summary>
        public string Text
        {
            get
            {
                return this.tabText;
            }
        }

        /// <summary>
        /// Gets whether the tab is opened: like the ribbon's menus and split buttons, an opened tab carries the
        /// expanded class.
        /// </summary>
        public bool Opened
        {
            get
            {
                return this.BaseElement.CssClassAttributeValue.Contains(RibbonBarConstants.CssItemExpanded);
            }
        }
        #endregion

        #region Basic Overrides

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // Both lookups expect the span and the anchor to exist inside the tab. The caption
                // text is copied once, here.
                this.tabText = this.Find.ByAttributes("class=~rrbTabText").As<HtmlSpan>().TextContent;
                this.linkElement = this.Find.ByAttributes("class=~rrbTablabel").As<HtmlAnchor>();
            }
        }

        /// <summary>
        /// Clicks the inner label anchor kept during assignment instead of the list item itself.
        /// </summary>
        public override void Click()
        {
            this.linkElement.Click();
        }

        #endregion

        #region AssertThat
        /// <summary>
        /// Assert that the given control has correct attribute values
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        #region Init Helpers
        private void InitializeRibbonBarApplicationTabLocator()
        {
            expressionList = new HtmlFindExpression("class=~rrbApplicationTab", "TagName=li");
        }
        #endregion
    }
}
