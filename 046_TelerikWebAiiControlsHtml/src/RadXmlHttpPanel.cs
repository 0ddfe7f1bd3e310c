using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Globalization;
using System.Web;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadXmlHttpPanel control in a web page. See the ControlAssert() method documentation for a list of the controls that
    /// can be validated with this class.
    /// </summary>
    public class RadXmlHttpPanel : HtmlContainerControl
    {
        #region Private Variables

        /// <summary>
        /// Built once per instance by InitializeXmlHttpPanelLocator.
        /// </summary>
        private HtmlFindExpression xmlHttpPanelLocator;


        #endregion

        #region Constructor

        /// <summary>
        /// Creates a RadXmlHttpPanel object
        /// </summary>
        public RadXmlHttpPanel()
        {
            InitializeXmlHttpPanelLocator();
        }

        /// <summary>
        /// Creates a RadXmlHttpPanel object with a Telerik.WebAii.ObjectModel.Element object
        /// </summary>
        /// <param name="element">The element.</param>
        public RadXmlHttpPanel(Element element)
            : base(element)
        {
            InitializeXmlHttpPanelLocator();
        }

        #endregion

        #region Override Public Properties

        /// <summary>
        /// Overrides the LocatorExpression to execute a custom search for the RadXmlHttpPanel.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return xmlHttpPanelLocator;
            }
        }

        #endregion

        #region ControlAssert

        /// <summary>
        /// Returns a Telerik.WebAii.Controls.Html.RadControlAssert object that contains custom validation methods for the
        /// controls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        /// <summary>
        /// Overrides the default Client Side Locator 
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // The server-side ID is used as the client id for $find. ClientId returns the same
                // value.
                return string.Format("$find('{0}')", this.ID);
            }
        }


        #region Public Properties

        /// <summary>
        /// Get the Client Id of the RadXmlHttpPanel
        /// </summary> 
        public string ClientId
        {
            get
            {
                return this.ID;
            }
        }

        /// <summary>
        /// Get or set the visibility of the control
        /// </summary> 
        public bool Visible
        {
            get
            {
                return this.CallMethod<bool>("get_visible()");
            }
            set
            {
                // Lowercased so the script receives true or false as literals.
                string script = string.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Get or set the value of the control
        /// </summary> 
        public string Value
        {
            get
            {
                return this.CallMethod<string>("get_value()");
            }
            set
            {
                // The value is placed inside single quotes unescaped, so it must not contain a
                // single quote.
                string script = string.Format("set_value('{0}')", value.ToString());
                this.CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Get the assigned Panel div element
        /// </summary> 
        public HtmlDiv DomElement
        {
            get 
            {
                // Searches by the panel's own ID, so the result is the element with that id found
                // through this control's Find.
                return this.Find.ById<HtmlDiv>(this.ID);
            }
        }



        /// <summary>
        /// Get the class attribute applied to the element
        /// </summary> 
        public string DomElementClass
        {
            get
            {
                // Two client calls are made. An empty result from the first is reported as the
                // text "No Class" rather than as an empty string.
                if (this.CallMethod<string>("get_element().attributes.class") == "")
                    return "No Class";
                else
                    return this.CallMethod<string>("get_element().attributes.class.value");
            }
        }

        /// <summary>
        /// Get the style attribute applied to the element
        /// </summary> 
        public string DomElementStyle
        {
            get
            {
                // Same two-call pattern as DomElementClass, with "No Style" as the marker for an
                // empty result.
                if (this.CallMethod<string>("get_element().attributes.style") == "")
                    return "No Style";
                else
                    return this.CallMethod<string>("get_element().attributes.style.value");
            }
        }

        /// <summary>
        /// Get or set the html content of the element
        /// </summary> 
        public string Html
        {
            get
            {
                // The getter reads innerHTML through the _element member, while the setter goes
                // through set_html.
                return this.CallMethod<string>("_element.innerHTML");
            }
            set
            {
                // The HTML is script-string-encoded before it is placed inside the single quotes.
                string script = string.Format("set_html('{0}')", HttpUtility.JavaScriptStringEncode(value.ToString()));
                this.CallMethod<string>(script);
            }
        }


        #endregion

        #region Private Methods

        private void InitializeXmlHttpPanelLocator()
        {  
            this.xmlHttpPanelLocator = new HtmlFindExpression("class=~RadXmlHttpPanel", "TagName=div");
        }

        #endregion
    }
}
