/*
 * Wraps a panel bar item for test automation. Most properties and methods run the item's
 * client-side API through CallMethod, so each read queries the live page. AssignElement records
 * the owning panel bar's client id and the item's text span, and ClientSideLocator builds a script
 * expression from them. Items and the FindItem helpers search the item's descendants.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    public class RadPanelBarItemHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Built by both constructors: li elements whose class matches rpItem with a child whose
        /// class matches rpLink.
        /// </summary>
        private FindParam       slocator = null;
        /// <summary>
        /// Both fields are set by AssignElement; until then they are null.
        /// </summary>
        private string          panelBarId;
        private string          itemText;

        #region Constructors - Destructor

        public RadPanelBarItemHtmlControl()
        {
            InitializePanelBarItemLocator();
        }

        public RadPanelBarItemHtmlControl(Element element)
            : base(element)
        {
            InitializePanelBarItemLocator();
        }

        #endregion Constructors - Destructor

        public override string ClientSideLocator
        {
            get
            {
                // Only items whose rpText span was found get a locator; panel bar id RadPanelBar1,
                // tag li and tag index 4 give
                // $find('RadPanelBar1')._extractItemFromDomElement(document.getElementsByTagName('li')[4]).
                if (itemText != null)
                    return string.Format("$find('{0}')._extractItemFromDomElement(document.getElementsByTagName('{1}')[{2}])",
                        panelBarId, TagName, BaseElement.TagNameIndex);
                return null;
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
            // Null becomes empty, backslashes are doubled first and single quotes escaped after,
            // so the added escapes are not doubled: it's becomes set_text('it\'s').
            set { CallMethod<string>(String.Format("set_text('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        public string ItemValue
        {
            get { return CallMethod<string>("get_value()"); }
            set { CallMethod<string>(String.Format("set_value('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        public int Level
        {
            get { return CallMethod<int>("get_level()"); }
        }

        public int Index
        {
            get { return CallMethod<int>("get_index()"); }
        }

        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
        }

        public bool Focused
        {
            get { return CallMethod<bool>("get_focused()"); }
            set { CallMethod<bool>(string.Format("set_focused({0})", value ? "true" : "false")); }
        }

        public bool Expanded
        {
            get { return CallMethod<bool>("get_expanded()"); }
        }

        public bool Selected
        {
            get { return CallMethod<bool>("get_selected()"); }
        }

        public bool Visible
        {
            get { return IsVisible(); }
        }

        public bool HasChildren
        {
            // Runs the full Items search on every read, so the cost grows with the item's subtree.
            get { return Items.Count > 0; }
        }

        public IList<RadPanelBarItemHtmlControl> Items
        {
            get
            {
                List<RadPanelBarItemHtmlControl> items
                    = new List<RadPanelBarItemHtmlControl>(Find.AllControls<RadPanelBarItemHtmlControl>());
                // The first control found is removed; what remains counts as the item's children,
                // which HasChildren relies on.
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
                // The parent panel bar is used directly, so the item must sit inside a panel bar.
                panelBarId = Parent<RadPanelBarHtmlControl>().ClientId;             
                HtmlSpan itemSpan = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rpText" });
                // A missing rpText span leaves itemText null, which makes ClientSideLocator return
                // null.
                itemText = itemSpan == null ? null : itemSpan.InnerText;
            }
        }

        public RadPanelBarItemHtmlControl FindItemByText(string text)
        {
            return FindItem(delegate(RadPanelBarItemHtmlControl item)
            {
                return item.Text == text;
            });
        }

        public RadPanelBarItemHtmlControl FindItemByValue(string itemValue)
        {
            return FindItem(delegate(RadPanelBarItemHtmlControl item)
            {
                return item.ItemValue == itemValue;
            });
        }

        public RadPanelBarItemHtmlControl FindItem(Predicate<RadPanelBarItemHtmlControl> predicate)
        {
            // Searches this item's subtree with the predicate; the text and value predicates above
            // call the client API for each candidate.
            return Find.ByCustom<RadPanelBarItemHtmlControl>(predicate);
        }

        #region Methods

        public void Focus()
        {
            CallMethod("focus()");
        }

        public void Blur()
        {
            CallMethod("blur()");
        }

        public void FocusPreviousItem()
        {
            CallMethod("focusPreviousItem()");
        }

        public void FocusNextItem()
        {
            CallMethod("focusNextItem()");
        }

        public void FocusFirstChild()
        {
            CallMethod("focusFirstChild()");
        }

        public void FocusLastChild()
        {
            CallMethod("focusLastChild()");
        }

        public void Select()
        {
            CallMethod("select()");
        }

        public void Unselect()
        {
            CallMethod("unSelect()");
        }

        public void Expand()
        {
            // Expand and Collapse both select the item after changing its state.
            CallMethod("expand()");
            Select();
        }

        public void Collapse()
        {
            CallMethod("collapse()");
            Select();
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

        void InitializePanelBarItemLocator()
        {
            slocator = new FindParam(new string[] { "class=~rpItem" });
            slocator.Constraints = new FindParamConstraint[] 
            { 
                new FindParamConstraint(FindParamConstraintType.HasChildByCssAttributes
                    , new FindParam(new string[] { "class=~rpLink" }))
            };
            slocator.TagName = "li";
        }
    }
}
