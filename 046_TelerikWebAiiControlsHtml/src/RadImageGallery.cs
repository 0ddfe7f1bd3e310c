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
    /// Represents the RadImageGallery Control (ASP.NET Ajax Client HtmlControls).
    /// This control can be created using the following methods (from the Find class): ById, ByName and ByExpression<RadImageGallery>().
    /// </summary>
    /// <example>
    ///     RadImageGallery rad = new RadImageGallery(Find.ById("RadImageGallery1"));
    ///     Assert.IsTrue(rad.Count == 5);
    /// </example>
    public class RadImageGallery : HtmlContainerControl
    {
        #region Constructors

        ///<summary>
        /// Initializes a new instance of the <see cref="RadImageGallery"/> class.
        /// </summary>
        public RadImageGallery()
        {
            // The locator must exist before the framework matches this control, so both
            // constructors build it.
            InitializeImageGalleryLocator();
        }
        
        ///<summary>
        /// Initializes a new instance of the <see cref="RadImageGallery"/> class with a specified element.
        /// </summary>
        public RadImageGallery(Element element) : base(element)
        {
            InitializeImageGalleryLocator();
        }

        #endregion

        #region Private Fields
        HtmlFindExpression imageGalleryLocator; // Locators used to generate Find for this control.
        string imageGalleryId;
        private HtmlSpan scrollNextButton;
        private HtmlSpan scrollPrevButton;
        #endregion

        #region ClientSideProperties
        /// <summary>
        ///  Get the client locator  for this RadImageGallery control
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // imageGalleryId is set only in AssignElement; before that, or when validation
                // fails, it is null and the script reads "$find('')".
                return string.Format("$find('{0}')", imageGalleryId);

            }
        }
        /// <summary>
        /// Get the count of the items in the control
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public int Count
        {
            get
            {
                // CallMethod appends the given expression to ClientSideLocator, so this depends on
                // imageGalleryId having been assigned.
                return CallMethod<int>("get_items().get_count()");
            }
        }
        
        /// <summary>
        /// Get the display area mode this RadImageGallery is
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public int DisplayAreaMode
        {
            get
            {
                return CallMethod<int>("get_displayAreaMode()");
            }
        }

        /// <summary>
        /// Get the position on the thumbnails - vertically or horizontally
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public bool isPositionHorizontal
        {
            get
            {
                // Reads a private client field of the thumbnails area rather than a getter, so it
                // relies on that field's name on the client object.
                return CallMethod<bool>("get_thumbnailsArea()._isPositionHorizontal");
            }
        }
        
        /// <summary>
        /// Get the visible thumbnails count in one page
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public int PageSize
        {
            get
            {
                return CallMethod<int>("get_pageSize()");
            }
        }

        /// <summary>
        /// Get whether this RadImageGallery  is Paused
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public bool isPaused
        {
            get
            {
                return CallMethod<bool>("isPaused()");
            }
        }
        /// <summary>
        /// Get if this RadImageGallery  is Playing
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public bool isPlaying
        {
            get
            {
                return CallMethod<bool>("isPlaying()");
            }
        }
        /// <summary>
        /// Get whether this RadImageGallery displays its items in pages
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public bool allowPaging
        {
            get
            {
                return CallMethod<bool>("get_allowPaging()");
            }
        }
        /// <summary>
        /// Determines whether the image gallery is in full screen mode.
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public bool isInFullScreen
        {
            get
            {
                return CallMethod<bool>("isInFullScreen()");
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

        /// <summary>
        /// Get the render mode of this RadImageGallery.
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {                    
                    // Values 1 to 4 map to the RenderMode members below; any other value falls
                    // back to Classic.
                    int value = CallMethod<int>("get_renderMode()"); // Call client method to get the mode.
                    RenderMode mode = RenderMode.Classic; // set classic as default.

                    // Determine which is the mode.
                    switch(value)
                    {
                        case 1: return RenderMode.Classic;
                        case 2: return RenderMode.Lightweight;
                        case 3: return RenderMode.Native;
                        case 4: return RenderMode.Mobile;
                        default:
                            return mode;
                    }                    
                }
                catch(Exception ex)
                {
                    // If the error is an Script Execution error, then the mode haven't been seted in the DOM.
                    // clasic is the default nmode.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }
                    // "throw ex" resets the stack trace to this line.
                    throw ex;
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Builds the script from this.ID, the element ID, while ClientSideLocator uses
        /// imageGalleryId found in AssignElement; the two differ if the gallery div is not the root
        /// element.
        /// </summary>
        public void SelectItem(int itemIndex)
        {
            string script = string.Format("$find('{0}').selectItem({1})", this.ID, itemIndex);
            OwnerBrowser.Actions.InvokeScript(script);
           
        }
        public string ClientId
        {
            get { return imageGalleryId; }
        }
        

        public HtmlSpan ScrollNextButton
        {
            get { return scrollNextButton; }
        }

        public HtmlSpan ScrollPrevButton
        {
            get { return scrollPrevButton; }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            
            try
            {
                // Lookups run only when the element passes validation; otherwise the id and scroll
                // buttons stay null and ScrollNext or ScrollPrev throw.
                if (ValidateControl())
                {
                    // The "=~" match is a partial class match, so this finds the first div whose
                    // class contains this text under the element.
                    imageGalleryId = this.Find.ByAttributes<HtmlDiv>(new string[] { "class=~RadImageGallery RadImageGallery" }).ID;
                    
                    scrollNextButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigScrollNextIcon" });
                    scrollPrevButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rigIcon rigScrollPrevIcon" });
                }
            }
            catch (Exception e2)
            {
                // AssignFailed records the failure before the original exception is rethrown with
                // its stack intact.
                AssignFailed(e2);
                throw;
            }
        }
        
        /// <summary>
        /// Returns an assertion class used to assert the properties of this RadImageGallery
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        
        public void ScrollNext()
        {
            // The buttons are captured once in AssignElement, so a button rendered later is not
            // seen until the element is assigned again.
            if (ScrollNextButton == null)
            {
                throw new InvalidOperationException("ScrollNext button is missing!");
            }
            this.ScrollNextButton.Click();
        }

        public void ScrollPrev()
        {
            if (ScrollPrevButton == null)
            {
                throw new InvalidOperationException("ScrollPrev button is missing!");
            }
            this.ScrollPrevButton.Click();
        }
        #region Helper methods
        void InitializeImageGalleryLocator()
        {
            // Create Locator expression for RadImageGallery. Set it to look for '<div class="~RadImageGallery RadImageGallery" tagname=div>' tag.
            imageGalleryLocator = new HtmlFindExpression("class=~RadImageGallery RadImageGallery", "tagname=div");
        }
        #endregion
    }
}
