/*
 * Wraps a Kendo filter menu attached to a filterable grid header cell and drives its popup by
 * running script against the widget data on that th. Each popup member first asks for popup and
 * runs the widget's _init() when the reply is empty. AssignElement must succeed first, because the
 * locator reads the header field it sets.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoFilterMenu : KendoUIContainerControlBase
    {
        #region Private members

        /// <summary>
        /// Set by AssignElement only when validation passes. ClientSideLocator dereferences it, so
        /// the locator throws if validation failed.
        /// </summary>
        private HtmlContainerControl ContentFilterMenuTh;

        #endregion

        #region Public methods

        public KendoFilterMenu()
        {
        }

        public KendoFilterMenu(Element element) : base(element)
        { }

        public override string ClientSideLocator
        {
            get
            {
                // Finds the widget by the header's index among all th elements on the page: the
                // third th gives $("th:eq(2)").data("kendoFilterMenu").
                return "$(\"th:eq(" + this.ContentFilterMenuTh.BaseElement.TagNameIndex + ")\").data(\"kendoFilterMenu\")";
            }
        }

        public string FilterMenuOpened
        {
            get
            {
                ValidatePopupIsCreated();
                // Returns the script result as text, such as "true" or "false", not as a bool.
                return CallMethod<string>("popup.visible()");
            }
        }

        public void Close()
        {
            ValidatePopupIsCreated();
            string scriptToInvoke = "popup.close()";
            CallMethod<string>(scriptToInvoke);
        }

        public void Open()
        {
            ValidatePopupIsCreated();
            string scriptToInvoke = "popup.open()";
            CallMethod<string>(scriptToInvoke);
        }

        public void Toggle()
        {
            ValidatePopupIsCreated();
            string scriptToInvoke = "popup.toggle()";
            CallMethod<string>(scriptToInvoke);
        }
        #endregion


        #region Public overrides

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (this.ValidateControl())
            {
                // This control is itself the filterable header; it stays null if
                // validation fails.
                ContentFilterMenuTh = e.As<HtmlContainerControl>();
            }
        }
        #endregion
        #region Private methods

        private void ValidatePopupIsCreated()
        {
            // A null or empty reply for popup means it has not been built yet. Calling _init()
            // builds it, so the popup call that follows has a target.
            if (string.IsNullOrEmpty(CallMethod<string>("popup")))
            {
                this.CallMethod("_init()");
            }
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("class=~k-filterable",
                                                     "TagName=th");
        }
        #endregion

    }
}
