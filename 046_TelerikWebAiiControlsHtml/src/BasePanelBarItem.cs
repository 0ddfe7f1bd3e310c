using System;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a panel bar li; panelBarId and itemText are resolved in AssignElement and drive the
    /// client locator.
    /// </summary>
    public class BasePanelBarItem : HtmlContainerControl
    { 
        #region Fields

        private HtmlFindExpression expressionList;
        private string panelBarId;
        private string itemText;
        private HtmlAnchor linkElement;
        private IList<BasePanelBarItem> itemsList;        
        private HtmlSpan expandHandle;
        private HtmlDiv template;
        private string navigateUrl;

        #endregion 

        #region Initialization
     
        public BasePanelBarItem()
        {
            InitializeBasePanelBarItemLocator();
        }
                
        public BasePanelBarItem(Element element) : base(element)
        {
            InitializeBasePanelBarItemLocator();
        }    
        
        #endregion

        #region Overridden Properties

        public override string ClientSideLocator
        {
            get
            {
                // With no rpText element, the locator is null, so script calls have no object to
                // run against.
                return itemText != null
                           ? string.Format("$find('{0}')._extractItemFromDomElement({1})", panelBarId,
                                           base.GetElementByTagNameClientSideLocator)
                           : null;
            }
        }

        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the navigate URL.
        /// </summary>
        public string NavigateUrl
        {
            get { return CallMethod<string>("get_navigateUrl()"); }
            set { CallMethod<string>(string.Format("set_navigateUrl('{0}')", value)); }
        }


        /// <summary>
        /// Gets or Sets the displayed Text of an item.
        /// </summary>
        public string Text
        {
            get { return CallMethod<string>("get_text()"); }
            set { CallMethod<string>(string.Format("set_text('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        /// <summary>
        /// Gets or Sets the Value of an item as string.
        /// </summary>
        public string ItemValue
        {
            get { return CallMethod<string>("get_value()"); }
            set { CallMethod<string>(string.Format("set_value('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        /// <summary>
        /// Gets the level of an item.
        /// </summary>
        public int Level
        {
            get { return CallMethod<int>("get_level()"); }
        }

        /// <summary>
        /// Gets the index of the item in the collection
        /// </summary>
        public int Index
        {
            get { return CallMethod<int>("get_index()"); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled
        /// </summary>
        /// <value>
        /// True if is enabled; otherwise, false.
        /// </value>
        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
        }

        /// <summary>
        /// Gets or Sets whether the item is currently focused
        /// </summary>
        public bool Focused
        {
            get { return CallMethod<bool>("get_focused()"); }
            set { CallMethod<bool>(string.Format("set_focused({0})", value ? "true" : "false")); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is expanded.
        /// </summary>
        /// <returns>
        /// True if the item is expanded
        /// </returns>
        public bool Expanded
        {
            get { return CallMethod<bool>("get_expanded()"); }
        }

        /// <summary>
        /// Gets whether an item is able to be expanded (opened).
        /// </summary>
        public bool Expandable
        {
            get { return CallMethod<bool>("get_expandable()"); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is selected.
        /// </summary>
        /// <returns>
        /// True if the item is selected
        /// </returns>
        public bool Selected
        {
            get { return CallMethod<bool>("get_selected()"); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        /// <returns>
        /// True if the item is visible
        /// </returns>
        public bool Visible
        {
            get
            {
                return IsVisible();              
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has children.
        /// </summary>
        public bool HasChildren
        {
            get { return (Items.Count > 0); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance should navigate.
        /// </summary>
        /// <value>
        /// Returns true if the item has the NavigateUrl property set.
        /// </value>
        public bool ShouldNavigate
        {
            get
            {
                // Lightweight mode treats any non-empty URL as navigable; other modes treat
                // everything but "#" as navigable.
                if (Parent<BasePanelBar>().RenderMode == RenderMode.Lightweight)
                {
                    try
                    {
                        navigateUrl = NavigateUrl;
                    }
                    catch (NullReferenceException ex)
                    {
                        // Only the exact NullReferenceException type means "no URL".
                        if (ex.GetType().Equals(typeof(NullReferenceException)))
                        {
                            return false;
                        }
                        else
                        {
                            throw ex;
                        }
                    }

                    // The URL is stored in a field, so the last read value persists between calls.
                    return (navigateUrl != string.Empty);
                }
                else
                {
                    return (NavigateUrl != "#");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has a template.
        /// This will be used when collecitonbinding CollectionDataSource, SetDataSource, SetDataSourceId RadPanelBar 
        /// with a template.
        /// </summary>
        public bool HasTemplate
        {
            get
            {
                try
                {
                    // A missing template is returned as null by the search or shows up as a
                    // NullReferenceException; both give false.
                    template = Find.ByAttributes<HtmlDiv>("class=~rpTemplate");
                }
                catch (NullReferenceException ex)
                {
                    if (ex.GetType().Equals(typeof(NullReferenceException)))
                    {
                        return false;
                    }
                    else
                    {
                        throw ex;
                    }
                }                

                return !(template == null);
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public IList<BasePanelBarItem> Items
        {
            get
            {
                if (itemsList == null)
                {
                    itemsList = new List<BasePanelBarItem>(Find.AllControls<BasePanelBarItem>());
                    // The first match is this item itself, so it is removed; this assumes at least
                    // one match.
                    itemsList.RemoveAt(0); //Since the initial element is the menu Item
                }               

                return itemsList;
            }
        }      

        /// <summary>
        /// Gets a value indicating whether this instance is scrollable.
        /// </summary>
        public bool Scrollable
        {
            // True when the content is taller than its visible box, e.g. an offsetHeight of 100
            // against a scrollHeight of 150 gives -50.
            get { return HasChildren && CallMethod<int>("get_childListElement().offsetHeight") - 
                CallMethod<int>("get_childListElement().scrollHeight") < 0; }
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
            If.True(ValidateControl(), delegate 
            {
                itemsList = null;                
                // Requires a BasePanelBar ancestor; the call throws otherwise.
                panelBarId = this.Parent<BasePanelBar>().ClientId;     
                var textElement = Find.ByAttributes("class=~rpText");
                // A null itemText disables ClientSideLocator for this item.
                itemText = textElement == null ? null : textElement.GetPreservedInnerText(true);
                expandHandle = Find.ByAttributes<HtmlSpan>("class=~rpExpandHandle");
            });
        }
        #endregion

        /// <summary>
        /// Determines whether the Assert control is ready to assert
        /// </summary>
        /// <returns>ControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        } 

        /// <summary>
        /// Finds a panel bar item according to its text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns> The item according to its text.</returns>
        public BasePanelBarItem FindItemByText(string text)
        {
            return FindItem(item => item.Text == text);
        }

        /// <summary>
        /// Gets the panel bar item according to its value.
        /// </summary>
        /// <param name="itemValue">The item value.</param>
        /// <returns>The item according to its text.</returns>
        public BasePanelBarItem FindItemByValue(string itemValue)
        {
            return FindItem(item => item.ItemValue == itemValue);
        }

        /// <summary>
        /// Finds the panel bar item using a predicate.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        /// <returns> The item according to its text.</returns>
        public BasePanelBarItem FindItem(Predicate<BasePanelBarItem> predicate)
        {
            return Find.ByCustom(predicate);
        }     
     
        /// <summary>
        /// Focuses the item.
        /// </summary>
        public override void Focus()
        {
            CallMethod("focus()");
        }

        /// <summary>
        /// Removes focus from the item.
        /// </summary>
        public void Blur()
        {
            CallMethod("blur()");
        }

        /// <summary>
        /// Focuses the item above.
        /// </summary>
        public void FocusPreviousItem()
        {
            CallMethod("focusPreviousItem()");
        }

        /// <summary>
        /// Focuses the item below.
        /// </summary>
        public void FocusNextItem()
        {
            CallMethod("focusNextItem()");
        }

        /// <summary>
        /// Focuses the first child.
        /// </summary>
        public void FocusFirstChild()
        {
            CallMethod("focusFirstChild()");
        }

        /// <summary>
        /// Focuses the last child.
        /// </summary>
        public void FocusLastChild()
        {
            CallMethod("focusLastChild()");
        }

        /// <summary>
        /// Selects the item.
        /// </summary>
        public void Select()
        {
            CallMethod("select()");
        }

        /// <summary>
        /// Unselects the item.
        /// </summary>
        public void Unselect()
        {
            CallMethod("unSelect()");
        }

        /// <summary>
        /// Clicks the item handler.
        /// </summary>
        public void ClickHandler()
        {
            expandHandle.Click();
        }

        /// <summary>
        /// Expands the item.
        /// </summary>
        public void Expand()
        {
            // Expand and collapse both end by selecting the item.
            CallMethod("expand()");
            Select();
        }

        /// <summary>
        /// Collapses the item.
        /// </summary>
        public void Collapse()
        {
            CallMethod("collapse()");
            Select();
        }

        /// <summary>
        /// Shows the item.
        /// </summary>
        public void Show()
        {
            CallMethod("show()");
        }

        /// <summary>
        /// Hides the item (sets it display to none).
        /// </summary>
        public void Hide()
        {
            CallMethod("hide()");
        }

        /// <summary>
        /// Clicks and navigates to the item.        
        /// </summary>
        public void Navigate()
        {
            if (ShouldNavigate)
            {
                // The anchor is looked up again on every call rather than in AssignElement.
                linkElement = this.Find.ByAttributes("class=~rpLink").As<HtmlAnchor>();
                linkElement.Click();
            }
            else
            {
                throw new InvalidOperationException("Cannot navigate -- NavigateURL is not set!");
            }
        }     
        
        /// <summary>
        /// Clicks the item, navigating if it has a navigate URL.
        /// </summary>
        public override void Click()
        {
            if (ShouldNavigate)
            {
                Navigate();
            }
            else
            {
                // Without a URL, the click goes to the client object instead of the DOM.
                CallMethod("click()");
            }
        }

        /// <summary>
        /// Clicks the item, navigating if it has a navigate URL.
        /// </summary>
        public override void Click(bool isClosing)
        {
            if (ShouldNavigate)
            {
                Navigate();
            }
            else
            {
                base.Click(isClosing);
            }
        }          

        #region Protected Methods

        protected void InitializeBasePanelBarItemLocator()
        {
            var expressionList = new HtmlFindExpression("class=~rpItem"
                                         , "tagname=li");
            this.expressionList = expressionList;
        }
        #endregion
    }
}
