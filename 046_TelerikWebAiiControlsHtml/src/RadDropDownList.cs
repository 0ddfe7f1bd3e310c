using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Main ddl 
    /// </summary>
    public class RadDropDownList : HtmlContainerControl
    {
        private HtmlFindExpression expressionList;
        private IList<RadDropDownListItem> itemsList;
        private HtmlSpan ddlIcon;

        /// <summary>
        /// Creates an instance of the <see cref="RadDropDownList"/> class that is associated with the specified element.
        /// </summary>
        /// <param name="element">The Element instance to associate the control with.</param>
        public RadDropDownList(Element element)
            : base(element)
        {
            this.InitializeDropDownListLocator();
        }

        /// <summary>
        /// Creates an instance of the <see cref="RadDropDownList"/> class.
        /// </summary>
        public RadDropDownList()
            : base()
        {
            this.InitializeDropDownListLocator();
        }

        /// <summary>
        /// This property is used internally as the <see cref="IFindExpression"/> used by the Find
        /// module based HTML to locate this control. This property may also be used to locate the UI element
        /// represented by this instance if used with the <see cref="ArtOfTest.Common.Find"/> Find module.
        /// </summary>	
        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.expressionList;
            }
        }

        /// <summary>
        /// Used internally
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return String.Format("$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Gets/Sets the text in the element
        /// </summary>
         public string Text
         {
             get
             {
                 
                 // SelectedIndex is read before every get, so each read of Text makes up to three
                 // script calls to the page.
                 if (this.SelectedIndex != -1)
                     return CallMethod<string>("get_selectedItem().get_text()");
                 else
                     return CallMethod<string>("get_defaultMessage()");                 
             }
             set
             {
                 // With nothing selected, the value goes to the default message instead of to an
                 // item.
                 if (this.SelectedIndex != -1)
                     CallMethod<string>(string.Format("get_selectedItem().set_text('{0}')", value));
                 else
                     CallMethod<string>(string.Format("set_defaultMessage('{0}')", value));
             }
         }

         /// <summary>
         /// Gets/Sets the text for the default message of the dropdown list.
         /// </summary>
         public string DefaultMessage
         {
             get
             {
                 return CallMethod<string>("get_defaultMessage()");
             }
             set
             {
                 CallMethod<string>(string.Format("set_defaultMessage('{0}')", value));
             }
         }

         /// <summary>
         /// Gets if the dropdown list widget is visible.
         /// </summary>
         public bool DropDownVisible
         {
             get
             {
                 return DropDownDiv.Styles.Get("DISPLAY") != "none";
             }
         }


         /// <summary>
         /// Returns true if the widget is enabled
         /// </summary>
         public bool Enabled 
         {
             get
             {
                 return CallMethod<bool>("get_enabled()");
             }
         }

         /// <summary>
         /// Gets the index of the selected item.
         /// </summary>
        public int SelectedIndex
         {
             get
             {
                 // An empty selected-item text is taken to mean no selection, so a selected item
                 // whose text is empty also reports -1.
                 if (CallMethod<string>("get_selectedItem().get_text()") != "")
                     return CallMethod<int>("get_selectedItem().get_index()");
                 return -1;
             }
         }

         ///<summary>
         /// Gets the width from the bordering of control.
         ///</summary>
       public int ElementOffsetWidth
         {
             get
             {
                 return CallMethod<int>("get_element().offsetWidth");
             }
         }

         /// <summary>
         /// Gets the all items located in this control.
         /// </summary>
         public IList<RadDropDownListItem> Items
         {
             get
             {
                 // The item list is built once and cached, so items added or removed on the page
                 // later are not seen until AssignElement clears the cache.
                 if (itemsList == null)
                 {
                     // Items are searched only inside the drop-down div, not inside the control's
                     // own element.
                     itemsList = new List<RadDropDownListItem>(this.DropDownDiv.Find.AllControls<RadDropDownListItem>());
                 }
                return itemsList;
             }
         }

         /// <summary>
         /// Gets the count of the items in this DropDownList.
         /// </summary>
         public int ItemCount
         {
             get
             {
                 return CallMethod<int>("get_items().get_count()");
             }
         }


         ///<summary>
         /// Gets the div element in which all the items are placed.
         ///</summary>
         public HtmlDiv DropDownDiv
         {
             get
             {
                 // The item container is found by the control ID plus "_DropDown", so a control
                 // with ID "ddl1" uses the div "ddl1_DropDown".
                 string dynDivId = ID + "_DropDown";
                 // The search starts from the enclosing form, so the control must sit inside an
                 // HtmlForm.
                 return this.Parent<HtmlForm>().Find.ById<HtmlDiv>(dynDivId); ;
             }
         }

         /// <summary>
         /// Gets the render mode of the control.
         /// </summary>
         public RenderMode RenderMode
         {
             get
             {
                 try
                 {
                     // The client script reports the render mode as a number: 1 is Classic, 2
                     // Lightweight and 3 Native; any other number falls back to Classic.
                     int val = CallMethod<int>("_renderMode");
                     RenderMode renderMode = RenderMode.Classic;
                     switch (val)
                     {
                         case 1:
                             return RenderMode.Classic;
                         case 2:
                             return RenderMode.Lightweight;
                         case 3:
                             return RenderMode.Native;
                         default:
                             return renderMode;
                     }
                 }
                 catch (Exception execptEpxeption)
                 {
                     // Only an ExecuteCommandException, raised when the script call fails on the
                     // page, is mapped to Classic; every other exception is rethrown.
                     if (execptEpxeption.GetType().Equals(typeof(ExecuteCommandException)))
                     {
                         return RenderMode.Classic;
                     }
                     else throw execptEpxeption;
                 }
             }
         }
        #region Overrides
        /// <summary>
        /// Assigns a native Element object to this control and caches 
        /// the UI identifying properties (if any are available) for this control. 
        /// This can be called ONLY once in the lifetime of this control.
        /// </summary>
        /// <param name="e">The native element to assign</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // Clears the cached item list so that it is rebuilt for the newly assigned
                // element.
                this.itemsList = null;
                
                // The open/close toggle is the span with class rddlIcon when present, otherwise
                // the one with class rddlSelect; ShowDropDown and HideDropDown click whichever was
                // found.
                if (this.Find.ByAttributes("class=~rddlIcon") != null)
                {
                    this.ddlIcon = this.Find.ByAttributes("class=~rddlIcon").As<HtmlSpan>();
                }
                else
                    this.ddlIcon = this.Find.ByAttributes("class=~rddlSelect").As<HtmlSpan>();

            }           
        } 
        #endregion

        /// <summary>
        /// Contains assertion methods.
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Shows the dropDown.
        /// </summary>
        public void ShowDropDown()
        {
            // The icon click toggles the list, so the visibility check keeps an already open list
            // from closing.
            if (!this.DropDownVisible)
            {
                ddlIcon.MouseClick();
            }
        }
        /// <summary>
        /// Hide drop down.
        /// </summary>       
       public void HideDropDown()
        {
            if (this.DropDownVisible)
            {
                ddlIcon.MouseClick();
            }
        }
         /// <summary>
        /// Selects the item by text.
        /// </summary>
        public void SelectItemByText(String itemText)
        {
            RadDropDownListItem item = this.FindItemByText(itemText);
            if (item == null)
            {
                throw new ArgumentException("Unable to find item by text '" + itemText + "'!");
            }
            item.Select();
        }
        /// <summary>
        /// Selects the item by value.
        /// </summary>
        public void SelectItemByValue(String itemValue)
        {
            RadDropDownListItem item = this.FindItemByValue(itemValue);
            if (item == null)
            {
                throw new ArgumentException("Unable to find item by value '" + itemValue + "'!");
            }
            item.Select();
        }
        /// <summary>
        /// Selects the item by index.
        /// </summary>
        public void SelectItemByIndex(int itemIndex)
        {
            RadDropDownListItem item = this.FindItemByIndex(itemIndex);
            if (item == null)
            {
                throw new ArgumentException("Unable to find item by index '" + itemIndex + "'!");
            }
            item.Select();
        }

        /// <summary>
        /// Finds the first item that matches the predicate
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public RadDropDownListItem FindItem(Predicate<RadDropDownListItem> predicate)
        {
           return DropDownDiv.Find.ByCustom(predicate); 
        }
        /// <summary>
        /// Finds all the items by predicate
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public IList<RadDropDownListItem> FindItems(Predicate<RadDropDownListItem> predicate)
        {
            return new List<RadDropDownListItem>(DropDownDiv.Find.AllByCustom(predicate));
        }

       /// <summary>
       /// Finds a ddl item by its text property
       /// </summary>
       /// <param name="itemText"></param>
       /// <returns></returns>
       public RadDropDownListItem FindItemByText(string itemText)
        {
            int index = FindItemIndexByText(itemText);
            // The index comes from the client script but is used against the cached Items list, so
            // the two must be in the same order; an index outside the list throws instead of
            // returning null.
            return Items[index];
        }
       /// <summary>
       /// Finds a ddl item by its value property
       /// </summary>
       /// <param name="itemValue"></param>
       /// <returns></returns>
       public RadDropDownListItem FindItemByValue(string itemValue)
       {
           int index = FindItemIndexByValue(itemValue);
           return Items[index];
       }
       /// <summary>
       /// Finds a ddl item by its index
       /// </summary>
       /// <param name="itemIndex"></param>
       /// <returns></returns>
       public RadDropDownListItem FindItemByIndex(int itemIndex)
       {
           // An index outside 0..Count-1 throws ArgumentOutOfRangeException before the null check
           // in SelectItemByIndex is reached.
           return Items[itemIndex];
       }
       /// <summary>
       /// Finds the index of a ddl item by its value
       /// </summary>
       /// <param name="itemValue"></param>
       /// <returns></returns>
        public int FindItemIndexByValue(string itemValue)
        {
            // The value is placed inside single quotes in the script, so a value that contains a
            // quote changes the call.
            return CallMethod<int>(string.Format("findItemByValue('{0}').get_index()", itemValue));

        }
        /// <summary>
        /// Finds the index of a ddl item by its text property
        /// </summary>
        /// <param name="itemText"></param>
        /// <returns></returns>
        public int FindItemIndexByText(string itemText)
        {
            return CallMethod<int>(string.Format("findItemByText('{0}').get_index()", itemText));
        }

        /// <summary>
        /// Sets text in the encapsulated textbox and fires onchange event
        /// </summary>
        /// <param name="text"></param>
        /// <param name="scrollToVisibleType"></param>
        public void SetText(string text, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.ElementTopAtWindowTop)
        {
            SetText(text, 100, scrollToVisibleType);
        }

        /// <summary>
        /// Sets the text in the encapsulated textbox and fires onchange event
        /// </summary>
        /// <param name="text"></param>
        /// <param name="typeSpeed"></param>
        /// <param name="scrollToVisibleType"></param>
        public void SetText(string text, int typeSpeed, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.ElementTopAtWindowTop)
        {
           // The steps run in order: scroll into view, focus the browser window, click to put the
           // caret in the control, and then type as real key presses.
           this.ScrollToVisible(scrollToVisibleType);
           this.OwnerBrowser.Window.SetFocus();
           this.MouseClick(MouseClickType.LeftClick);
           this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(text,typeSpeed);
        }

        // private methods
        private void InitializeDropDownListLocator()
        {
            // Matches a div whose class contains "RadDropDownList RadDropDownList".
            this.expressionList = new HtmlFindExpression(new string[] { "class=~RadDropDownList RadDropDownList", "TagName=div" });
        }
    }
}
