/*
 * Models one ribbon item: a button, split button, menu, toggle button, drop-down menu entry or
 * quick access toolbar entry. It is found as an anchor whose class contains rrbButton with a span
 * whose class contains rrbButtonMid one level down. AssignElement caches the ribbon ID and that
 * span. ItemType classifies the item from the classes of its enclosing div and of the span, and
 * ClientSideLocator, ParentGroup and ItemIndex branch on that type. Text, Value, the image URLs
 * and Enabled read client members through CallMethod, and Click acts on the cached span.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBarItem : HtmlContainerControl
    {
        private HtmlFindExpression expressionList;
        private string ribbonID;
        /// <summary>
        /// Written on each ItemType read; when none of its branches apply, the value from the
        /// previous read, or the enum default, is returned.
        /// </summary>
        private RadRibbonBarItemType type;
        
        private HtmlContainerControl tabstrip;
        /// <summary>
        /// The rrbButtonMid span cached by AssignElement; ItemType and Click both use it.
        /// </summary>
        private HtmlSpan spanElement;

        public RadRibbonBarItem(Element element) : base(element)
        {
            InitializeRibbonBarButtonLocator();
        }

        public RadRibbonBarItem()
        {
            InitializeRibbonBarButtonLocator();
        }
                
        public override IFindExpression LocatorExpression
        {
            get { return this.expressionList; }
        }

        public override string ClientSideLocator
        {
            get 
            {
                var itemType = this.ItemType;
                // Drop-down entries are addressed through the expanded parent item, in the order
                // tab, group, parent item index, then this entry's own index.
                if( itemType == RadRibbonBarItemType.DropDownButton)
                {
                    return string.Format("$find('{0}').get_tabs().getTab('{1}').get_groups().getGroup('{2}').get_items().getItem('{3}').get_items().getItem('{4}')",
                                                ribbonID, ParentTab.BaseElement.AbsoluteSiblingTagIndex, ParentGroup.GroupIndex, ParenItem.ItemIndex, ItemIndex);
                }
                else if (this.QuickAccessEnabled)
                {
                    // Quick access entries skip tab and group: they index the toolbar's items
                    // array and read its _ribbonBarItem member.
                    return string.Format("$find('{0}').get_quickAccessToolbar().get_items()['{1}']._ribbonBarItem", this.Parent<RadRibbonBar>().ID, ItemIndex);
                }
                else
                {
                    // Ordinary items use the selected tab's sibling index, the parent group's
                    // GroupIndex and this item's ItemIndex.
                    return string.Format("$find('{0}').get_tabs().getTab('{1}').get_groups().getGroup('{2}').get_items().getItem('{3}')",
                                            ribbonID, ParentTab.BaseElement.AbsoluteSiblingTagIndex, ParentGroup.GroupIndex, ItemIndex);
                }
                    
            }
        }

        public RadRibbonBarItemType ItemType
        {
            get
            {
                var div = this.Parent<HtmlDiv>();
                // The toolbar check comes first, so an item inside the quick access toolbar is
                // classified QATItem whatever its other classes are; otherwise the nearest
                // enclosing div's class prefix separates drop-down menu entries (rrbMenu) from
                // ribbon buttons (rrbButton).
                if (this.QuickAccessEnabled)
                {
                    type = RadRibbonBarItemType.QATItem;
                }
                else if (div.CssClass.StartsWith("rrbMenu"))
                {
                    type = RadRibbonBarItemType.DropDownButton;
                }
                else if (div.CssClass.StartsWith("rrbButton"))
                {
                    // Inside a button div, the cached span's class decides the kind; for example
                    // rrbButtonMid rrbMenuButton gives Menu, and a span matching none of the three
                    // substrings gives Button.
                    var css = spanElement.CssClass;

                    if (css.Contains("rrbButtonMid rrbSplitButton"))
                    {
                        type = RadRibbonBarItemType.SplitButton;
                    }
                    else if (css.Contains("rrbButtonMid rrbMenuButton"))
                    {
                        type = RadRibbonBarItemType.Menu;
                    }
                    else if (css.Contains("rrbButtonMid rrbToggleButton"))
                    {
                        type = RadRibbonBarItemType.ToggleButton;
                    }
                    else
                    {
                        type = RadRibbonBarItemType.Button;
                    }
                }
                return type;
            }
        }

        public RadRibbonBarTab ParentTab
        {
            get
            {
                // The last tab with IsSelected true wins; null when no tab is selected.
                var tabs = new List<RadRibbonBarTab>(this.Parent<RadRibbonBar>().Find.AllControls<RadRibbonBarTab>());
                RadRibbonBarTab result = null;
                for (int i = 0; i < tabs.Count; i++)
                {
                    if (tabs[i].IsSelected == true)
                    { result = tabs[i]; }
                }
                return result;
            }
        }

        public RadRibbonBarGroup ParentGroup
        {
            get
            { 
                // A drop-down entry takes the group of whichever ribbon item currently has
                // rrbExpanded in its class, because the entry is addressed through that item; all
                // other items use their nearest enclosing group.
                if(this.ItemType == RadRibbonBarItemType.DropDownButton)
                {
                    return this.Parent<RadRibbonBar>().Find.ByCustom<RadRibbonBarItem>(item => item.CssClass.Contains("rrbExpanded")).Parent<RadRibbonBarGroup>();
                }
                else 
                {
                    return this.Parent<RadRibbonBarGroup>();
                }
            }
        }

        public RadRibbonBarItem ParenItem
        {
            get
            {
                // Searches the whole ribbon for an item whose class contains rrbExpanded;
                // ClientSideLocator uses it as the parent of drop-down entries.
                return this.Parent<RadRibbonBar>().Find.ByCustom<RadRibbonBarItem>(item => item.CssClass.Contains("rrbExpanded"));
            }
        }

        /// <summary>
        /// The position is counted among RadRibbonBarItem matches in the container, compared by
        /// absolute tag index. A miss returns 0, which is the same as the first item.
        /// </summary>
        public int ItemIndex
        {
            get
            {
                HtmlContainerControl containerControl = null;
                var itemType = this.ItemType;
                // The container sets the scope of the count: the menu div for drop-down entries,
                // the toolbar list for quick access entries, and the parent group for every other
                // type; for example, the third item of a group gives 2.
                switch (itemType)
                {
                    case RadRibbonBarItemType.DropDownButton:
                        containerControl = this.Parent<HtmlDiv>();
                        break;
                    case RadRibbonBarItemType.Button:
                        containerControl = this.ParentGroup;
                        break;
                    case RadRibbonBarItemType.QATItem:
                        containerControl = this.Parent<HtmlUnorderedList>();
                        break;
                    default:
                        containerControl = this.ParentGroup;
                        break;
                }
                var items = new List<RadRibbonBarItem>(containerControl.Find.AllControls<RadRibbonBarItem>());
                for (int i = 0; i < items.Count; i++)
                {
                    if (this.BaseElement.AbsoluteTagIndex == items[i].BaseElement.AbsoluteTagIndex)
                    {
                        return i;
                    }
                }
                return 0;
            }
        }

        public string Text
        {
            get { return this.CallMethod<string>("get_text()"); }
        }

        public string Value
        {
            get { return this.CallMethod<string>("get_value()"); }
        }

        public string ImageUrl
        {
            get { return this.CallMethod<string>("get_imageUrl()"); }
        }

        public string DisabledImageUrl
        {
            get { return this.CallMethod<string>("get_disabledImageUrl()"); }
        }

        public string ImageUrlLarge
        {
            get { return this.CallMethod<string>("get_imageUrlLarge()"); }
        }

        public string DisabledImageUrlLarge
        {
            get { return this.CallMethod<string>("get_disabledImageUrlLarge()"); }
        }

        public bool Enabled
        {
            get { return this.CallMethod<bool>("get_enabled()"); }
        }

        public bool QuickAccessEnabled
        {
            // Read from the immediate parent element's class attribute, not from this element's
            // own class.
            get { return this.BaseElement.Parent.CssClassAttributeValue.Contains("rrbQatItem"); }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Click, ItemType and ClientSideLocator rely on the span and ribbon ID stored here,
            // and both are set only when the element validates.
            if (ValidateControl())
            {
                RadRibbonBar control = this.Parent<RadRibbonBar>();
                this.ribbonID = control.ID;
                this.spanElement = this.Find.ByAttributes<HtmlSpan>("class=~rrbButtonMid");
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public virtual void Click()
        {
            spanElement.Click();
        }

        #region Private Methods

        private void InitializeRibbonBarButtonLocator()
        {
            // Initialize Find Expression
            HtmlFindExpression anchor = new HtmlFindExpression("class=~rrbButton", "tagname=a");
            // The span match is partial, so spans with extra classes such as rrbSplitButton also
            // match; RadRibbonBarToggleButton narrows this to the toggle span.
            HtmlFindExpression span = new HtmlFindExpression("class=~rrbButtonMid", "tagname=span");

            // Add the span search as a search inside the anchor element, so if there are 2 spans which are direct childs of the li,
            // the search for the span will fail
            anchor.AddHierarchyConstraint(new HierarchyConstraint(span, 1));

            this.expressionList = anchor;
        }
        #endregion // End of Private Methods
    }
}
