using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a class which holds the functionality of the HTML control - RadFilter
    /// </summary>
    public class RadFilter : HtmlContainerControl
    {
        HtmlFindExpression filterLocator;
        private string filterId;
        RadFilterGroupItem rootItem;

        /// <summary>    
        /// Initializes a new instance of the RadFilter class   
        /// </summary>
        public RadFilter()
        {
            InitializeFilterLocator();
        }

        /// <summary>
        /// Initializes a new instance of the RadFilter class
        /// </summary>
        /// <param name="element">The UI Element to be used for initialization of the HTML control.</param>
        public RadFilter(Element element)
            : base(element)
        {
            InitializeFilterLocator();
        }

        /// <summary>
        /// Gets the client side locator of the control.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // filterId is set only when validation succeeds in AssignElement; before that the
                // locator formats a null ID.
                return String.Format("$find('{0}')", filterId);
            }
        }

        /// <summary>
        /// Gets the search expression that points to this control
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return filterLocator;
            }
        }

        /// <summary>
        /// Gets the Client ID.
        /// </summary>
        public string ClientId
        {
            get
            {
                return filterId;
            }
        }

        /// <summary>
        /// Gets the root item.
        /// </summary>
        public RadFilterGroupItem RootItem
        {
            get
            {
                if (rootItem == null)
                {
                    // The first item found in document order is taken as the root, which is then
                    // viewed as a group item; with no items, First throws.
                    var item = AllItems.First();
                    rootItem = item.BaseElement.As<RadFilterGroupItem>();
                }
                return rootItem;
            }
        }

        /// <summary>
        /// Gets the all items.
        /// </summary>
        public IList<RadFilterItem> AllItems
        {
            get
            {
                return Find.AllControls<RadFilterItem>().ToList();
            }
        }

        /// <summary>
        /// Gets the render mode of the RadFilter instance.
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    int renderMode = CallMethod<int>("get_renderMode()");
                    // The client returns numbers 1 to 4; any other value falls back to Classic.
                    switch (renderMode)
                    {
                        case 1:
                            return RenderMode.Classic;
                        case 2:
                            return RenderMode.Lightweight;
                        case 3:
                            return RenderMode.Native;
                        case 4:
                            return RenderMode.Mobile;
                        default:
                            return RenderMode.Classic;
                    }
                }
                catch (Exception ex)
                {
                    // When the client call fails to execute, for example because the script object
                    // is not ready, the mode counts as Classic and any other error is rethrown.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }
                    else
                    {
                        // Rethrowing with "throw ex" resets the exception stack trace.
                        throw ex;
                    }
                }
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                //for asp.net runtime check for a valid control mark
                if (ValidateControl())
                {
                    filterId = ID;
                }
            }
            catch (Exception ex)
            {
                // AssignFailed is called before rethrowing, so the failure is recorded while the
                // exception still reaches the caller.
                AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Finds the item based on the provided predicate.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        /// <returns>The found item.</returns>
        public RadFilterItem FindItem(Predicate<RadFilterItem> predicate)
        {
            return Find.ByCustom(predicate);
        }

        /// <summary>
        /// Finds the items based on the provided predicate.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        /// <returns>The found items.</returns>
        public IList<RadFilterItem> FindItems(Predicate<RadFilterItem> predicate)
        {
            return Find.AllByCustom<RadFilterItem>(predicate).ToList();
        }

        /// <summary>
        /// Clicks the apply button.
        /// </summary>
        public void ApplyButtonClick()
        {
            var applyButton = (HtmlControl)Find.ByAttributes<HtmlInputControl>("class=~rfButton");
            // The lookup matches an input whose class contains rfButton.
            if (applyButton == null)
            {
                throw new ArgumentException("Cannot find 'Apply' button!");
            }
            applyButton.Click();
        }

        /// <summary>
        /// Return a RadControlAssert object that can be used to assert conditions on this control.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        /// <summary>
        /// Initializes the filter's locator.
        /// </summary>
        void InitializeFilterLocator()
        {
            // A class containing "RadFilter_" is needed, which matches skin-suffixed class names.
            filterLocator = new HtmlFindExpression("class=~RadFilter_",
                                                      "tagname=div");
        }
    }
}
