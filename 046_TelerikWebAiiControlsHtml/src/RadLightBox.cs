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
    /// Represents the RadLightBox Control (ASP.NET Ajax Client HtmlControls).
    /// This control can be created using the following methods (from the Find class): ById, ByName and ByExpression<RadLightBox>().
    /// </summary>
    public class RadLightBox : HtmlContainerControl
    {
        #region Constructors

        ///<summary>
        /// Initializes a new instance of the <see cref="RadLightBox"/> class.
        /// </summary>
        public RadLightBox()
        {
            InitializeLightBoxLocator();
        }
        
        ///<summary>
        /// Initializes a new instance of the <see cref="RadLightBox"/> class with a specified element.
        /// </summary>
        public RadLightBox(Element element) : base(element)
        {
            InitializeLightBoxLocator();
        }

        #endregion

        #region Private Fields
        HtmlFindExpression lightBoxLocator; // Locators used to generate Find for this control.
        private string lightboxId;
        private HtmlSpan closeButton;
        private HtmlSpan maximizeButton;
        private HtmlSpan restoreButton;
        #endregion

        #region ClientSideProperties
        /// <summary>
        ///  Get the client locator  for this RadlightBox  control
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Null until AssignElement finds the RadLightBox div, so client calls before
                // assignment target "$find('')".
                return string.Format("$find('{0}')", lightboxId);
            }
        }
        /// <summary>
        /// Get the Maximize mode of this lightBox.
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public int MaximizeMode
        {
            get
            {
                // Reads a private client field directly, not a getter, so this depends on that
                // field's name on the client object.
                return CallMethod<int>("_maximizeMode");
            }
        }
        /// <summary>
        /// Get the CurrentItemIndex. 
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public int CurrentItemIndex
        {
            get
            {
                return CallMethod<int>("get_currentItemIndex()");
            }
        }
        /// <summary>
        /// Get the count of the items in the LightBox
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public int Count
        {
            get
            {
                return CallMethod<int>("get_items().get_count()");
            }
        }
        /// <summary>
        /// Get the navigation mode this lightBox is
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public int NavigationMode
        {
            get
            {
                return CallMethod<int>("get_navigationMode()");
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
                return CallMethod<bool>("get_loopItems()");
            }
        }
        /// <summary>
        /// Get whether this lightBox is Modal
        /// <para>
        /// NOTE: The returned value is valid only after WebAii.Actions.Initialize() action is performed. 
        /// </para>
        /// </summary>
        public bool Modal
        {
            get
            {
                return CallMethod<bool>("get_modal()");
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
        public HtmlSpan CloseButton
        {
            get { return closeButton; }
        }
        public HtmlSpan MaximizeButton
        {
            get { return maximizeButton; }
        }
        public HtmlSpan RestoreButton
        {
            get { return restoreButton; }
        }
       /// <summary>
        /// Get the render mode of this RadLightBox.
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // Same mapping as RadImageGallery.RenderMode: 1 to 4 map to members, anything
                    // else and an unset mode give Classic.
                    int value = CallMethod<int>("get_renderMode()");
                    RenderMode mode = RenderMode.Classic;

                    switch (value)
                    {
                        case 1: return RenderMode.Classic;
                        case 2: return RenderMode.Lightweight;
                        case 3: return RenderMode.Native;
                        case 4: return RenderMode.Mobile;
                        default:
                            return mode;
                    }
                }
                catch (Exception ex)
                {
                    // If the error is an Script Execution error, then the mode haven't been seted in the DOM.
                    // clasic is the default nmode.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }
                    throw ex;
                }
            }
        }
        #endregion
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            
            try
            {
                if (ValidateControl())
                {
                    // The class match is partial, so the first div under this element whose class
                    // contains this text supplies the client id.
                    lightboxId = this.Find.ByAttributes<HtmlDiv>(new string[] { "class=~RadLightBox" }).ID;

                    // Close, maximize and restore icons are captured once; one that is not
                    // rendered at assignment stays null and its action throws.
                    closeButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rltbIcon rltbCloseIcon" });

                    maximizeButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rltbIcon rltbMaximizeIcon" });
                    
                    restoreButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rltbIcon rltbRestoreIcon" });

                }
            }
            catch (Exception e2)
            {
                AssignFailed(e2);
                throw;
            }
        }
        public void Close()
        {
            if (this.CloseButton == null)
            {
                throw new InvalidOperationException("Close button is missing!");
            }
            this.CloseButton.Click();
        }
        public void Maximize()
        {
            if (this.MaximizeButton == null)
            {
                throw new InvalidOperationException("Maximize button is missing!");
            }
            this.MaximizeButton.Click();
        }
        public void Restore()
        {
            if (this.RestoreButton == null)
            {
                throw new InvalidOperationException("Restore button is missing!");
            }
            this.RestoreButton.Click();
        }
        /// <summary>
        /// Returns an assertion class used to assert the properties of this RadLightBox
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #region Helper methods
        void InitializeLightBoxLocator()
        {
            // Create Locator expression for RadLightBox. Set it to look for '<div class="~RadLightBox" tagname=div>' tag.
            lightBoxLocator = new HtmlFindExpression("class=~RadLightBox", "tagname=div");
        }
        #endregion
    }
}
