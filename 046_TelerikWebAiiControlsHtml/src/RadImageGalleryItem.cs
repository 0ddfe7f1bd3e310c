using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents the RadImageGalleryItem Control (ASP.NET Ajax Client HtmlControls).
    /// This control can be created using the following methods (from the Find class): ById, ByName and ByExpression<RadImageGalleryItem>().
    /// </summary>
    public class RadImageGalleryItem : HtmlContainerControl
    {
        #region Constructors

        ///<summary>
        /// Initializes a new instance of the <see cref="RadImageGalleryItem"/> class.
        /// </summary>
        public RadImageGalleryItem()
        {
            InitializeImageGalleryItemLocator();
        }
        
        ///<summary>
        /// Initializes a new instance of the <see cref="RadImageGalleryItem"/> class with a specified element.
        /// </summary>
        public RadImageGalleryItem(Element element) : base(element)
        {
            InitializeImageGalleryItemLocator();
        }

        #endregion

        #region Private Fields
        HtmlFindExpression imageGalleryLocator; // Locators used to generate Find for this control.
        string imageGalleryItemId;
        private HtmlSpan playButton;
        private HtmlSpan pauseButton;
        private HtmlSpan enterFullScreenButton;
        private HtmlSpan exitFullScreenButton;
        private HtmlSpan hideThumbnailsButton;
        private HtmlSpan showThumbnailsButton;
        private HtmlSpan liteNextButton;
        private HtmlSpan litePrevButton;
        private HtmlSpan liteCloseButton;
        #endregion

        #region ClientSideProperties
        /// <summary>
        ///  Get the client locator  for this RadImageGalleryItem  control. Client representation of the control is item in the RadImageGallery items collection.
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {

                // Addresses the item by the gallery's selected index, so this wrapper always means
                // the currently selected item, not a fixed one.
                return string.Format("$find('{0}').get_items().getItem({1})", this.Parent<RadImageGallery>().ID, CurrentItemIndex);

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
                // Asks the parent gallery on each call, so the value follows navigation made after
                // this item was found.
                return this.Parent<RadImageGallery>().CallMethod<int>("get_selectedIndex()");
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
            // Uses the parent gallery's ID in $find, like ClientSideLocator.
            string itemLocator = string.Format("$find('{0}').get_items().getItem({1})", this.Parent<RadImageGallery>().ID, itemIndex);
            return OwnerBrowser.Actions.InvokeScript(itemLocator);
        }
        /// <summary>
        /// Get the description of this RadImageGalleryItem
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string ItemDescription
        {
            get
            {
                // Goes through ClientSideLocator, so these getters read whichever item is selected
                // at the time of the call.
                return CallMethod<string>("get_description()");
            }
        }
        
        /// <summary>
        /// Get the thumbnail URL of this RadImageGalleryItem
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string ThumbnailUrl
        {
            get
            {
                return CallMethod<string>("get_thumbnailUrl()");
            }
        }
        
        /// <summary>
        /// Get the height of this RadImageGalleryItem
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public string Height
        {
            get
            {
                // Height and Width come back as strings from the client, so units such as "px" may
                // be part of the value.
                return CallMethod<string>("get_height()");
            }
        }
        /// <summary>
        /// Get the image URL of this RadImageGalleryItem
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
        /// Get the title of this RadImageGalleryItem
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
        /// Get the width of this RadImageGalleryItem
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
                return imageGalleryLocator;
            }
        }

        public string ClientId
        {
            get { return imageGalleryItemId; }
        }

        ///<summary>
        ///Get the button that will start the slide show.
        ///</summary>
        public HtmlSpan PlayButton
        {
            get { return playButton; }
        }

        ///<summary>
        ///Get the button that will pause the rotating process of the images
        ///</summary>
        public HtmlSpan PauseButton
        {
            get { return pauseButton; }
        }

        ///<summary>
        ///Get the button that will start the full screen mode
        ///</summary>
        public HtmlSpan EnterFullScreenButton
        {
            get { return enterFullScreenButton; }
        }

        /// <summary>
        /// Get the button that will exit the full screen mode
        /// </summary>
        public HtmlSpan ExitFullScreenButton
        {
            get { return exitFullScreenButton; }
        }

        ///<summary>
        ///Get the button that will hide of the thumbnails.
        ///</summary>
        public HtmlSpan HideThumbnailsButton
        {
            get { return hideThumbnailsButton; }
        }

        ///<summary>
        ///Get the button that will show of the thumbnails.
        ///</summary>
        public HtmlSpan ShowThumbnailsButton
        {
            get { return showThumbnailsButton; }
        }
        
        ///<summary>
        ///Get the button that will move to next image
        ///</summary>
        public HtmlSpan LiteNextButton
        {
            get { return liteNextButton; }
        }

        ///<summary>
        ///Get the button that will move to previous image
        ///</summary>
        public HtmlSpan LitePrevButton
        {
            get { return litePrevButton; }
        }

        /// <summary>
        /// Get the "Close" lite button 
        /// </summary>
        public HtmlSpan LiteCloseButton
        {
            get { return liteCloseButton; }
        }
        #endregion

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            
            try
            {
                // All nine buttons and the id are looked up only after validation succeeds; any
                // lookup that finds nothing leaves its field null.
                if (ValidateControl())
                {
                    // The item box is searched inside this element, so its ID can differ from
                    // this.ID.
                    imageGalleryItemId = this.Find.ByAttributes<HtmlDiv>(new string[] { "class=~rigItemBox" }).ID;
                    // Each button is matched by a partial class match on a pair of icon classes; a
                    // page without that icon gives null and the matching action throws
                    // InvalidOperationException.
                    playButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigPlayIcon" });

                    pauseButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigPauseIcon" });
                    
                    enterFullScreenButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigFullScrIcon" });

                    exitFullScreenButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigExtFullScrIcon" });

                    hideThumbnailsButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigHideThumbnIcon" });

                    showThumbnailsButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigShowThumbnIcon" });

                    liteNextButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigNextIcon" });
                
                    litePrevButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigPrevIcon" });

                    liteCloseButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigCloseIcon" });
                }
                    }
            catch (Exception e2)
            {
                AssignFailed(e2);
                throw;
            }
        }

        /// <summary>
        /// Returns an assertion class used to assert the properties of this RadImageGalleryItem
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        
        /// <summary>
        /// Clicks the button captured at assignment; if the DOM was re-rendered since, the stored
        /// element may be stale.
        /// </summary>
        public void Play()
        {
            if (this.PlayButton == null)
            {
                throw new InvalidOperationException("Play button is missing!");
            }
            this.PlayButton.Click();
        }

        public void Pause()
        {
            if (this.PauseButton == null)
            {
                throw new InvalidOperationException("Pause button is missing!");
            }
            this.PauseButton.Click();
        }
        public void EnterFullScreen()
        {
            if (this.EnterFullScreenButton == null)
            {
                throw new InvalidOperationException("FullScreen button is missing!");
            }
            this.EnterFullScreenButton.Click();
        }

        public void ExitFullScreen()
        {
            if (this.ExitFullScreenButton == null)
            {
                throw new InvalidOperationException("Exit FullScreen button is missing!");
            }
            this.ExitFullScreenButton.Click();
        }
        public void HideThumbnails()
        {
            if (this.HideThumbnailsButton == null)
            {
                throw new InvalidOperationException("HideThumbnails button is missing!");
            }
            this.HideThumbnailsButton.Click();
        }
        public void ShowThumbnails()
        {
            if (this.ShowThumbnailsButton == null)
            {
                throw new InvalidOperationException("ShowThumbnails button is missing!");
            }
            this.ShowThumbnailsButton.Click();
        }

        public void Prev()
        {
          
            // Prev and Next call the client API on the parent gallery instead of clicking, so they
            // work even when no navigation button is rendered.
            string script = string.Format("$find('{0}').prev()", this.Parent<RadImageGallery>().ID);
            OwnerBrowser.Actions.InvokeScript(script);
        }
        public void Next()
        {
          
            string script = string.Format("$find('{0}').next()", this.Parent<RadImageGallery>().ID);
            OwnerBrowser.Actions.InvokeScript(script);
        }
        
        /// <summary>
        /// The Lite buttons are the on-page icons; unlike Next and Prev, these need the button to
        /// have been found at assignment.
        /// </summary>
        public void LiteNext()
        {
            if (this.LiteNextButton == null)
            {
                throw new InvalidOperationException("Next button is missing!");
            }
            this.LiteNextButton.Click();
        }

        public void LitePrev()
        {
            if (this.LitePrevButton == null)
            {
                throw new InvalidOperationException("Prev button is missing!");
            }
            this.LitePrevButton.Click();
        }

        public void LiteClose()
        {
            if (this.LiteCloseButton == null)
            {
                throw new InvalidOperationException("Close button is missing!");
            }
            this.LiteCloseButton.Click();
        }
        #region Helper methods
        void InitializeImageGalleryItemLocator()
        {
            // Create Locator expression for RadImageGalleryItem . Set it to look for '<div class="~rigItemBox" tagname=div>' tag.
            imageGalleryLocator = new HtmlFindExpression("class=~rigItemBox", "tagname=div");
        }
        #endregion
    }
}
