using System;
using System.Collections.Generic;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.Common.Design.Exceptions; //Use VerificationException

using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadTabStrip
{   
    /// <summary>
    /// Custom control that represents a single Tab of a dynamic RadTabStrip control
    /// Use this as a container for all your tab elements.
    /// </summary>
    public class RadTabHtmlControl : HtmlContainerControl
    {
        #region Fields

        // Holds the locator for this custom control
        FindParam slocator;

        /// <summary>
        /// A custom tabStrip property
        /// </summary>
        string tabStripId;

        #endregion

        #region Constructors

        /// <summary>
        /// Both constructors build the locator up front, so Locator is set before any element is
        /// assigned.
        /// </summary>
        public RadTabHtmlControl() : base() { InitializeTabLocator(); }
        public RadTabHtmlControl(Element element) : base(element) { InitializeTabLocator(); }

        #endregion

        #region Properties

        public override string ClientSideLocator
        {
            get
            {
                // Resolves the tab through the strip's client object. TagNameIndex counts tags of
                // this name across the whole document, so index 7 picks the eighth li on the page.
                // The strip id comes from AssignElement; while tabStripId is null, string.Format
                // writes an empty id.
                return string.Format("$find('{0}')._extractItemFromDomElement(document.getElementsByTagName('{1}')[{2}])",
                                tabStripId, TagName, BaseElement.TagNameIndex);
            }
        }

        public override FindParam Locator
        {
            get
            {
                // Return a copy of the original search parameter
                return this.slocator;
            }
        }

        public string Text
        {
            get
            {
                // Each call runs script on the tab's client object in the browser, so values are
                // read live on every access, not cached.
                return CallMethod<string>("get_text()");
            }
            set
            {
                CallMethod<string>(string.Format("set_text('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")));
            }
        }

        public string TabValue
        {
            get
            {
                return CallMethod<string>("get_value()");
            }

            set
            {
                CallMethod<string>(string.Format("set_value('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")));
            }
        }

        /// <summary>
        /// This property uses the ClientSide to get the level property of this tab.
        /// </summary>
        public int Level
        {
            get
            {
                return CallMethod<int>("get_level()");
            }
        }

        public int Index
        {
            get
            {
                return CallMethod<int>("get_index()");
            }
        }

        public IList<RadTabHtmlControl> Tabs
        {
            get
            {
                // A new search runs on every call, and HasChildren goes through this property, so
                // both cost a full search.
                List<RadTabHtmlControl> tabs =
                    new List<RadTabHtmlControl>(Find.AllControls<RadTabHtmlControl>());

                // Remove itself, the active tab
                tabs.RemoveAt(0);

                return tabs;
            }
        }

        public bool Enabled
        {
            get
            {
                return CallMethod<bool>("get_enabled()");
            }
            set
            {
                // bool.ToString would give "True" or "False"; the script call needs the lowercase
                // literals.
                CallMethod<bool>(string.Format("set_enabled({0})", value ? "true" : "false"));
            }
        }

        public bool Selected
        {
            get
            {
                return CallMethod<bool>("get_selected()");
            }
            set
            {
                CallMethod<bool>(string.Format("set_selected({0})", value ? "true" : "false"));
            }
        }

        public bool Visible
        {
            get { return this.IsVisible(); }
        }

        public bool HasChildren
        {
            get { return Tabs.Count > 0; }
        }

        #endregion

        #region Methods and function

        /// <summary>
        /// This method will be called when translator locator yeilds a match. 
        /// Element passed in should be assigned by default to this custom control instance. 
        /// This method allows the control to do any initial validation or extra initialization before being returned to user. 
        /// </summary>
        /// <param name="e">Element that needs to be assigned to this custom control</param>
        public override void AssignElement(Element e)
        {            
            base.AssignElement(e);

            //validate the control
            if (ValidateControl())
            {
                // The owning strip's id is taken only when validation passes; otherwise tabStripId
                // stays null.
                tabStripId = this.Parent<RadTabStripHtmlControl>().ID;
            }
        }

        public RadTabHtmlControl FindTabByText(string tabText)
        {
            // Exact, case-sensitive match; Text is read from the client object of each candidate
            // tab.
            return FindTab(tab => tab.Text == tabText);
        }

        public RadTabHtmlControl FindTab(Predicate<RadTabHtmlControl> predicate)
        {
            return Find.ByCustom<RadTabHtmlControl>(predicate);
        }

        /// <summary>
        /// Use this function to select an active tab on the client side
        /// </summary>
        public void Select()
        {
            CallMethod("select()");
        }

        /// <summary>
        /// Use this function to unselect an tab on the client side
        /// </summary>
        public void Unselect()
        {
            CallMethod("unselect()");
        }

        private void InitializeTabLocator()
        {			
			// Matches li elements whose class contains rtsLI and that hold an a element whose
			// class contains rtsLink.
			slocator = new FindParam("class=~rtsLI");
			slocator.TagName = "li";
			
			FindParam childParam = new FindParam("class=~rtsLink");
			childParam.TagName = "a";
			
			slocator.Constraints = new FindParamConstraint[] { new FindParamConstraint(1, childParam) };
		}

        #endregion
    }

}
