using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Html
{
    #region [ RadToolBarItem class ]
    /// <summary>
    /// This class allows you to automate the HTML container of the items in the Telerik RadToolBar.
    /// </summary>
    public class RadToolBarItem : HtmlContainerControl
    {
        #region [ Fields ]
        HtmlFindExpression expressionList;
        int index;
        string cssArrowClass;
        string toolBarClientId;
        IList<RadToolBarItem> itemList;
        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Default contstructor.
        /// </summary>
        public RadToolBarItem()
        {
            InitializeToolBarItemLocator();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The <see cref="Element" /> of the RadToolBarItem.</param>
        public RadToolBarItem(Element element)
            : base(element)
        {
            InitializeToolBarItemLocator();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Use to get the constant expression of the find expression that would be used to locate this 
        /// Element when it exists in the DOM.
        /// Example a constant expresion would be "MyTagName=Div class=MyDiv1"
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Depends on toolBarClientId, which is set only in AssignElement from the
                // enclosing RadToolBar. Without a parent toolbar the script resolves against
                // $find('').
                return string.Format("$find('{0}')._extractItemFromDomElement({1})",
                    toolBarClientId, GetElementByTagNameClientSideLocator);
            }
        }

        /// <summary>
        /// Retrieves the HTML expression used to search for this control using Find class.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }
        /// <summary>
        /// Gets/sets the text of this RadToolBarItem.
        /// </summary>
        public string Text
        {
            get
            {
                return CallMethod<string>("get_text()");
            }
            set
            {
                CallMethod<string>(string.Format("set_text('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")));
            }
        }

        /// <summary>
        /// Gets the level of this RadToolBarItem.
        /// </summary>
        public int Level
        {
            get
            {
                return CallMethod<int>("get_level()");
            }
        }

        /// <summary>
        /// Gets/sets the value of this RadToolBarItem.
        /// </summary>
        public string ItemValue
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
        /// Gets/sets whether this RadToolBarItem is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return CallMethod<bool>("get_enabled()");
            }
            set
            {
                CallMethod<bool>(string.Format("set_enabled({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets the index of this RadToolBarItem.
        /// </summary>
        public int Index
        {
            get
            {
                return CallMethod<int>("get_index()");
            }
        }

        /// <summary>
        /// Gets/sets the tool tip of this RadToolBarItem.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return CallMethod<string>("get_toolTip()");
            }
            set
            {
                CallMethod<string>(string.Format("set_toolTip('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")));
            }
        }

        /// <summary>
        /// Gets whether this RadToolBarItem is focused.
        /// </summary>
        public bool Focused
        {
            get
            {
                return CallMethod<bool>("get_focused()");
            }
        }

        /// <summary>
        /// Gets whether this RadToolBarItem is hovered.
        /// </summary>
        public bool Hovered
        {
            get
            {
                return CallMethod<bool>("get_hovered()");
            }
        }

        /// <summary>
        /// Indicates whether this RadToolBarItem is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return IsVisible();
            }
        }

        /// <summary>
        /// Gets the collection of child RadToolBarItems of this RadToolBarItem.
        /// </summary>
        public IList<RadToolBarItem> Items
        {
            get
            {
                if (itemList == null)
                {
                    // This finds every item below this element at any depth, not only direct
                    // children.
                    itemList = new List<RadToolBarItem>(Find.AllControls<RadToolBarItem>());
                    // Removes the first match. The list is then reduced to the descendants that
                    // come after that entry, and an empty result throws here.
                    itemList.RemoveAt(0);
                }
                return itemList;
            }
        }

        /// <summary>
        /// Gets the button type of the RadToolBarItem - { DropDownButton, SplitButton, ToolBarButton }.
        ///	</summary>
        public ToolBarButtonType ButtonType
        {
            get
            {
                ToolBarButtonType item = ToolBarButtonType.ToolBarButton;

                // Split-button markup is checked first, so an item that also carries drop-down
                // markup is reported as a split button.
                if (CssClass.Contains("rtbSplBtn") || Find.AllByAttributes<HtmlSpan>("class=~rtbSplitButton").Count > 0)
                {
                    item = ToolBarButtonType.ToolBarSplitButton;
                }
                else if (CssClass.Contains("rtbDropDown") || Find.AllByAttributes<HtmlSpan>("class=~rtbMenuButton").Count > 0)
                {
                    item = ToolBarButtonType.ToolBarDropDownButton;
                }

                return item;
            }
        }
        #endregion

        #region [ Methods ]
        /// <summary>
        /// Override to perform needed processing.
        /// </summary>
        /// <param name="e">New Element to assign.</param>
        public override void AssignElement(Element e)
        {
            // When the element does not match the first locator (li containing an a.rtbWrap), the
            // wrapper switches to the plain li locator and the "rtbArrow" arrow class. index is
            // never reset, so once switched the wrapper does not go back.
            if (!expressionList.Match(e))
            {
                index = 1;
                InitializeToolBarItemLocator();
            }

            // The locator has to be switched before base.AssignElement, because the base class
            // checks the element against LocatorExpression.
            base.AssignElement(e);

            if (ValidateControl())
            {
                itemList = null;
                RadToolBar tb = Parent<RadToolBar>();
                // Stays null when the item has no RadToolBar ancestor; ClientSideLocator uses this
                // ID.
                toolBarClientId = (tb != null) ? tb.ID : null;
            }
        }

        /// <summary>
        /// Returns an assert class that you can use to check and assert this control's state. 
        /// </summary>
        /// <returns>ControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Executes enable.
        /// </summary>
        public void Enable()
        {
            CallMethod("enable()");
        }

        /// <summary>
        /// Executes disable.
        /// </summary>
        public void Disable()
        {
            CallMethod("disable()");
        }

        /// <summary>
        /// Clicks on the RadToolBarItem.
        /// </summary>
        public override void Click()
        {
            CallMethod("click()");
        }

        /// <summary>
        /// Executes focus.
        /// </summary>
        public override void Focus()
        {
            CallMethod("focus()");
        }

        /// <summary>
        /// Executes blur.
        /// </summary>
        public void Blur()
        {
            CallMethod("blur()");
        }

        /// <summary>
        /// Executes show.
        /// </summary>
        public void Show()
        {
            CallMethod("show()");
        }

        /// <summary>
        /// Executes hide.
        /// </summary>
        public void Hide()
        {
            CallMethod("hide()");
        }

        /// <summary>
        /// Opens the drop-down of the RadToolBarItem by clicking its arrow.
        /// </summary>
        public void Open()
        {
            // Looks for the arrow below this item using the class chosen by the locator variant.
            // Open and Close both click the same arrow, which toggles the drop-down.
            Find.ByAttributes("class=~" + cssArrowClass).As<HtmlSpan>().Click();
        }

        /// <summary>
        /// Closes the drop-down of the RadToolBarItem by clicking its arrow.
        /// </summary>
        public void Close()
        {
            Find.ByAttributes("class=~" + cssArrowClass).As<HtmlSpan>().Click();
        }
        #endregion

        #region [ Utility Methods ]
        /// <summary>
        /// Initializes the Locator Expressions to use to find this control
        /// </summary>
        private void InitializeToolBarItemLocator()
        {
            // index 0 is the first locator tried; AssignElement sets it to 1 when the element
            // doesn't match, giving a looser locator and a different arrow class.
            if (index == 0)
            {
                cssArrowClass = "rtbChoiceArrow";
                HtmlFindExpression locator = new HtmlFindExpression("class=~rtbItem", "tagname=li");
                HtmlFindExpression childLocator = new HtmlFindExpression("class=~rtbWrap", "tagname=a");
                locator.AddHierarchyConstraint(new HierarchyConstraint(childLocator, 1));
                expressionList = locator;
            }
            else if (index == 1)
            {
                expressionList = new HtmlFindExpression("class=~rtbItem", "tagname=li");
                cssArrowClass = "rtbArrow";
            }
        }
        #endregion
    }
    #endregion
}
