using System;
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
    /// Item of a ddl
    /// </summary>
    public class RadDropDownListItem : HtmlContainerControl
    {
        private HtmlFindExpression expressionList;
        private string dropDownID;

        /// <summary>
        /// Creates an instance of the <see cref="RadDropDownListItem"/> class.
        /// </summary>
        public RadDropDownListItem()
            : base()
        {
            this.InitializeDropDownItemtemLocator();
        }

        /// <summary>
        /// Creates an instance of the <see cref="RadDropDownListItem"/> class that is associated with the specified element.
        /// </summary>
        /// <param name="element">The Element instance to associate the control with.</param>
        public RadDropDownListItem(Element element)
            : base(element)
        {
            this.InitializeDropDownItemtemLocator(); 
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
                // The item's position among its sibling tags is used as its client index, so item
                // markup must contain only item siblings.
                return String.Format("$find('{0}').get_items().getItem('{1}')", this.DropDownID, this.BaseElement.AbsoluteSiblingTagIndex);
            }
        }

        //Properties
        /// <summary>
        /// Gets the ID of the drop down list the item belongs to
        /// </summary>
        public string DropDownID
        {
            get
            {
                // "$" is replaced with "_", so the ID matches the client ID used by $find and by
                // the lookups below.
                return this.dropDownID.Replace("$","_");
            }
        }
        /// <summary>
        /// Gets the index of the ddl item.
        /// </summary>
         public int Index
         {
             get
             {
                 return CallMethod<int>("get_index()");
             }
         }
        /// <summary>
        /// Gets whether the item is enabled
        /// </summary>
         public bool Enabled
         {
             get
             {
                 return CallMethod<bool>("get_enabled()");
             }
         }
        /// <summary>
        /// Get/Sets the text of the Ddl item.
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
        /// Get/sets the value fo the Ddl item.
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
        /// Gets the visibility of the Ddl item.
        /// </summary>
         public bool Visible
         {
             get
             {
                 return CallMethod<bool>("get_visible()");
             }
         }
        /// <summary>
        /// Gets if the item is selected.
        /// </summary>
         public bool Selected
         {
             get
             {  
                 return CallMethod<bool>("get_selected()");

             }
         }
         /// <summary>
         /// Gets the dropdown list element
         /// </summary>
         public Element DropDownListElement
         {
             get
             {
                 return this.Parent<HtmlForm>().Find.ById(this.DropDownID);
             }
         }
         /// <summary>
         /// Gets the conroling ddl instance to which this instance belongs
         /// </summary>
         public RadDropDownList DropDownList
         {
             get
             {
                 return this.Parent<HtmlForm>().Find.ById(this.DropDownID).As<RadDropDownList>();
             }
         }
		// Overrides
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
                // The ID of the item's grandparent div is taken to be the list ID plus
                // "_DropDown", whose 9 characters are cut off; an ID shorter than 9 characters
                // throws.
                string tempID = this.Parent<HtmlDiv>().Parent<HtmlDiv>().ID;
                this.dropDownID = tempID.Substring(0,tempID.Length-9);
                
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

        // Methods
        /// <summary>
        /// Selects the item from the array of items from the base dropdownlist.
        /// </summary>
        public void  Select()
        {
            // The list is opened first and the item refreshed, so that its element state is
            // current before the click.
            if (!DropDownList.DropDownVisible)
            {
                this.DropDownList.ShowDropDown();
                this.Refresh();
            }
                // A mousedown event is raised before the click, so the list's mousedown handlers
                // run as well as the click handler.
                this.InvokeEvent(ScriptEventType.OnMouseDown);
                this.Click();
        }
        /// <summary>
        /// Disables the dropdown list item
        /// </summary>
        public void Disable()
        {
            CallMethod<string>("disable()");
        }

        /// <summary>
        /// Enables the dropdown list item
        /// </summary>
        public void Enable()
        {
            CallMethod<string>("enable()");
        }
        //Private methods
        private void InitializeDropDownItemtemLocator()
        {
            // Matches li elements whose class contains "rddl".
            this.expressionList = new HtmlFindExpression(new string[] { "class=~rddl", "TagName=li" });

        }
    }
}
