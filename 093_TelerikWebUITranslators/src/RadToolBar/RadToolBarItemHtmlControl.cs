/*
 * Wraps a tool bar item for test automation. Its properties and methods call the item's
 * client-side API through CallMethod, so each read queries the live page. AssignElement records
 * the owning tool bar's ID, which ClientSideLocator uses to build a script expression that finds
 * the item by its tag and its position among elements with that tag.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    public class RadToolBarItemHtmlControl : HtmlContainerControl
    {
        private FindParam slocator = null;
        /// <summary>
        /// Set by AssignElement; null when the item has no tool bar parent.
        /// </summary>
        private string toolBarClientId;

        #region Constructors - Destructor

        public RadToolBarItemHtmlControl()
        {
            InitializeToolBarItemLocator();
        }

        public RadToolBarItemHtmlControl(Element element)
            : base(element)
        {
            InitializeToolBarItemLocator();
        }

        #endregion Constructors - Destructor

        public override string ClientSideLocator
        {
            get
            {
                // An expression is always returned: tool bar ID ToolBar1, tag li and tag index 2
                // give
                // $find('ToolBar1')._extractItemFromDomElement(document.getElementsByTagName('li')[2]),
                // and a null ID leaves the quotes empty.
                return string.Format("$find('{0}')._extractItemFromDomElement(document.getElementsByTagName('{1}')[{2}])",
                        toolBarClientId, TagName, BaseElement.TagNameIndex);
            }
        }

        #region Properties

        /// <summary>
        /// For use by tool only.
        /// </summary>
        public override FindParam Locator
        {
            get { return slocator; }
        }

        public string Text
        {
            get { return CallMethod<string>("get_text()"); }
            // Setters turn null into an empty string and escape backslashes before single quotes,
            // so the text is embedded as one quoted script literal.
            set { CallMethod<string>(String.Format("set_text('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        public int Level
        {
            get { return CallMethod<int>("get_level()"); }
        }

        public string ItemValue
        {
            get { return CallMethod<string>("get_value()"); }
            set { CallMethod<string>(String.Format("set_value('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
            // The bool is written as a lowercase script literal, true or false.
            set { CallMethod<bool>(String.Format("set_enabled({0})", value ? "true" : "false")); }
        }

        public int Index
        {
            get { return CallMethod<int>("get_index()"); }
        }

        public string ToolTip
        {
            get { return CallMethod<string>("get_toolTip()"); }
            set { CallMethod<string>(String.Format("set_toolTip('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        public bool Clicked
        {
            get { return CallMethod<bool>("get_clicked()"); }
        }

        public bool Focused
        {
            get { return CallMethod<bool>("get_focused()"); }
        }

        public bool Hovered
        {
            get { return CallMethod<bool>("get_hovered()"); }
        }

        public bool Visible
        {
            get { return IsVisible(); }
        }

        public IList<RadToolBarItemHtmlControl> Items
        {
            get
            {
                IList<RadToolBarItemHtmlControl> items
                    = new List<RadToolBarItemHtmlControl>(Find.AllControls<RadToolBarItemHtmlControl>());
                // The first control found is dropped; the rest are returned as this item's items.
                items.RemoveAt(0);
                return items;
            }
        }

        #endregion Properties

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                RadToolBarHtmlControl toolBar = Parent<RadToolBarHtmlControl>();
                this.toolBarClientId = toolBar == null ? null : toolBar.ID;
            }
        }

        #region Methods

        public void Enable()
        {
            CallMethod("enable()");
        }

        public void Disable()
        {
            CallMethod("disable()");
        }

        public override void Click()
        {
            // Replaces the base click with the client-side click() call.
            CallMethod("click()");
        }

        public void Focus()
        {
            CallMethod("focus()");
        }

        public void Blur()
        {
            CallMethod("blur()");
        }

        public void Show()
        {
            CallMethod("show()");
        }

        public void Hide()
        {
            CallMethod("hide()");
        }

        #endregion Methods

        private void InitializeToolBarItemLocator()
        {
            // Matches li elements whose class matches rtbItem and that contain an a element whose
            // class matches rtbWrap.
            slocator = new FindParam(new string[] { "class=~rtbItem" });
            slocator.TagName = "li";
            FindParam locator = new FindParam(new string[] { "class=~rtbWrap" });
            locator.TagName = "a";

            slocator.Constraints = new FindParamConstraint[]
            {
                new FindParamConstraint(FindParamConstraintType.HasChildByCssAttributes, locator)
            };
        }
    }
}
