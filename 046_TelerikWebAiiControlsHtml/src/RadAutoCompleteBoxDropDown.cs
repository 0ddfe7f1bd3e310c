using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps the popup div of an autocomplete box. Its client object is reached through the parent
    /// box.
    /// </summary>
    public class RadAutoCompleteBoxDropDown : HtmlContainerControl
    {
        private HtmlFindExpression expressionList;
        private HtmlInputControl autocompleteInput;
      
        /// <summary>
        /// Overloaded constructor that takes in an Element object.
        /// </summary>
        /// <param name="element">An Element object that is used to find the control.</param>
        public RadAutoCompleteBoxDropDown(Element element) : base(element)
        {
            InitializeAutoCompleteBoxDropDownLocator();
        }

        /// <summary>
        /// Generic Contructor
        /// </summary>
        public RadAutoCompleteBoxDropDown()
        {
            InitializeAutoCompleteBoxDropDownLocator();
        }

        /// <summary> 
        /// Gets the locator expression that describes this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        public override string ClientSideLocator
        {
            get 
            { 
                // Requires an ancestor RadAutoCompleteBox, because its ID names the client object
                // whose drop-down is used.
                return string.Format("$find('{0}')._dropDown", Parent<RadAutoCompleteBox>().ID); 
            }
        }

        /// <summary>
        /// Selects an item at the specified index from the autocompleteboxdropdown items
        /// </summary>
        /// <param name="index">The index of the item to select.</param>
        public void SelectItem(int index)
        {
            var dropDownList = this.Find.ByAttributes("class=~racList").As<HtmlUnorderedList>();
            // The index is zero-based among the items with class racItem. An index out of range
            // throws.
            var dropDownListItem = dropDownList.Find.AllByAttributes("class=~racItem")[index].As<HtmlListItem>();
            dropDownListItem.Click();
        }

        /// <summary>
        /// Overrides AssignElement().  The purpose of this method is to validate the control's type on testing time.
        /// If we aren't matching the proper element type, do not allow the control to be assigned to this wrapper.
        /// 
        /// This method is called when the control is auto-located as part of 
        /// the ArtOfTest.WebAii.ObjectModel.Find.ById(), Find.ByName() and Find.ByExpression() methods.
        /// </summary>
        /// <param name="e">The reference Element object.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        /// <summary>
        /// Factory method for RadControls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Initializes the expression for the autocomplete locator.
        /// </summary>
        private void InitializeAutoCompleteBoxDropDownLocator()
        {
            expressionList = new HtmlFindExpression("class=~RadAutoCompleteBoxPopup RadAutoCompleteBoxPopup", "TagName=div");
        }
    }
}
