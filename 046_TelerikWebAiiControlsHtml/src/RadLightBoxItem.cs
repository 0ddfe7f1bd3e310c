using System;
using System.Drawing;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents the RadLightBoxItem Control (ASP.NET Ajax Client HtmlControls).
    /// This control can be created using the following methods (from the Find class): ById, ByName and ByExpression<RadLightBoxItem>().
    /// </summary>
    public class RadLightBoxItem : HtmlContainerControl
    {
        #region Constructors

        ///<summary>
        /// Initializes a new instance of the <see cref="RadLightBoxItem"/> class.
        /// </summary>
        public RadLightBoxItem()
        {
            InitializeLightBoxItemLocator();
        }
        
        ///<summary>
        /// Initializes a new instance of the <see cref="RadLightBoxItem"/> class with a specified element.
        /// </summary>
        public RadLightBoxItem(Element element) : base(element)
        {
            InitializeLightBoxItemLocator();
        }

        #endregion

        #region Private Fields
        HtmlFindExpression lightBoxLocator; // Locators used to generate Find for this control.
        string lightboxId;
        private HtmlInputButton prevButton;
        private HtmlInputButton nextButton;
        #endregion

        #region ClientSideProperties
        /// <summary>
        ///  Get the client locator  for this RadlightBoxItem  control
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Like the gallery item, this always addresses the lightbox's current item,
                // whatever element this wrapper was found on.
                return string.Format("$find('{0}').get_items().getItem({1})", this.Parent<RadLightBox>().ID, CurrentItemIndex);
            }
        }
        /// <summary>
        /// Get the current ItemIndex
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public int CurrentItemIndex
        {
            get
            {
                return this.Parent<RadLightBox>().CallMethod<int>("get_currentItemIndex()");
            }
        }
        
        /// <summary>
        /// Count of the items
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public int ItemsCount
        {
            get
            {
                // Calls count() where RadLightBox.Count calls get_count(); both rely on the client
                // collection exposing that name.
                return this.Parent<RadLightBox>().CallMethod<int>("get_items().count()");
            }
        }
        /// <summary>
        /// Get whether this lightBox is Loop items
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public bool LoopItems
        {
            get
            {
                return this.Parent<RadLightBox>().CallMethod<bool>("get_loopItems()");
            }
        }
        /// <summary>
        /// Get the item at the specified index
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public object Item(int itemIndex)
        {
            // Uses the parent lightbox ID in $find, like the other members.
            string itemLocator = string.Format("$find('{0}').get_items().getItem({1})", this.Parent<RadLightBox>().ID, itemIndex);
            return OwnerBrowser.Actions.InvokeScript(itemLocator);
        }
        /// <summary>
        /// Navigate to specified item
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public void NavigateTo(int itemIndex)
        {
          
            // Index is passed straight to the client script with no range check; out of range
            // behaviour is left to the client control.
            string script = string.Format("$find('{0}').navigateTo({1})", this.Parent<RadLightBox>().ID, itemIndex);
            OwnerBrowser.Actions.InvokeScript(script);
        }
       
        ///<summary>
        /// Get the description of this item
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string ItemDescription
        {
            get
            {
                return CallMethod<string>("get_description()");
            }
        }
        /// <summary>
        /// Get the height of this item
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string Height
        {
            get
            {
                return CallMethod<string>("get_height()");
            }
        }
        /// <summary>
        /// Get Image url of this item item
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string ImageUrl
        {
            get
            {
                return CallMethod<string>("get_imageUrl()");
            }
        }
        
        /// <summary>
        /// Get navigate URL of this item
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string NavigateUrl
        {
            get
            {
                return CallMethod<string>("get_navigateUrl()");
                
            }
        }
        
        /// <summary>
        /// Get the target control ID of this item
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string TargetControlID
        {
            get
            {
                return CallMethod<string>("get_targetControlID()");
            }
        }
        /// <summary>
        /// Get the title of this item
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string Title
        {
            get
            {
                return CallMethod<string>("get_title()");
            }
        }
        /// <summary>
        /// Get width of this item
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string Width
        {
            get
            {
                return CallMethod<string>("get_width()");
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Get the HtmlFindExpression.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return lightBoxLocator;
            }
        }

        public string ClientId
        {
            get { return lightboxId; }
        }

        public HtmlInputButton PrevButton
        {
            get { return prevButton; }
        }
        public HtmlInputButton NextButton
        {
            get { return nextButton; }
        }
        #endregion

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            
            try
            {
                // Only the id is assigned here; prevButton and nextButton are never set in this
                // class, so Previous and Next throw unless they are set elsewhere.
                if (ValidateControl())
                {
                    lightboxId = this.Find.ByAttributes<HtmlDiv>(new string[] { "class=~rltbItemBox" }).ID;
                 }
            }
            catch (Exception e2)
            {
                AssignFailed(e2);
                throw;
            }
        }

        /// <summary>
        /// Returns an assertion class used to assert the properties of this RadLightBoxItem
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        /// <summary>
        /// Move to previous image
        /// </summary>
        public void Previous()
        {
            if (this.PrevButton == null)
            {
                throw new InvalidOperationException("Prev button is missing!");
            }
            this.PrevButton.Click();
        
        }
        /// <summary>
        /// Move to next image
        /// </summary>
        public void Next()
        {
            if (this.NextButton == null)
            {
                throw new InvalidOperationException("Next button is missing!");
            }
            this.NextButton.Click();
        }

        #region Helper methods
        void InitializeLightBoxItemLocator()
        {
            // Create Locator expression for RadLightBoxItem . Set it to look for '<div class="~rltbItemBox" tagname=div>' tag.
            lightBoxLocator = new HtmlFindExpression("class=~rltbItemBox", "tagname=div");
        }
        #endregion
    }
}
