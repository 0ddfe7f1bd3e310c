/*
 * Wraps a mobile-rendered menu item found as an li element whose class contains rmItem, and
 * otherwise relies on the behaviour inherited from RadMenuItem; both constructors set the locator
 * before the instance is used.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class RadMobileMenuItem : RadMenuItem
    {
        private IFindExpression expressionList;

        public RadMobileMenuItem()
        {
            InitializeMenuItemLocator();
        }

        public RadMobileMenuItem(Element element) : base(element)
        {
            InitializeMenuItemLocator();
        }

        #region Overridden Properties

        /// <summary>
        /// Returns this class's own field, so finds use the expression built here rather than any
        /// the base type holds.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Assigns an element to this instance.
        /// </summary>
        /// <param name="e">The element to assign</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            If.True(this.ValidateControl(), delegate { });
        }

        #endregion

        protected virtual void InitializeMenuItemLocator()
        {
            // The =~ operator matches when the class attribute contains rmItem, so elements
            // carrying extra classes still match.
            var expressionList = new HtmlFindExpression("class=~rmItem"
                                             , "tagname=li");
            this.expressionList = expressionList;
        }
    }
}
