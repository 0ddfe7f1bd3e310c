using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Collections.Generic;
using HtmlSpan = ArtOfTest.WebAii.Controls.HtmlControls.HtmlSpan;

namespace Telerik.WebAii.Controls.Html
{
    #region [ RadToolBar class ]
    /// <summary>
    /// This class allows you to automate the main HTML container of the Telerik RadToolBar.
    /// </summary>
    public class RadToolBar : HtmlContainerControl
    {
        #region [ Fields ]

        HtmlFindExpression expressionList;
        IList<RadToolBarItem> allItems;
        IList<RadToolBarItem> rootItems;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The <see cref="Element" /> of the RadToolBar.</param>
        public RadToolBar(Element element)
            : base(element)
        {
            // The locator is set in both constructors so LocatorExpression is never null,
            // whichever constructor the framework uses.
            InitializeToolBarLocator();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RadToolBar()
        {
            InitializeToolBarLocator();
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
                // Resolves the client-side component object by the element's ID, so every
                // CallMethod script runs against that object rather than the DOM node.
                return string.Format("$find('{0}')", ID);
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
        /// Indicates all <see cref="RadToolBarItem"/> items which belong to this RadToolBar.
        /// </summary>
        public IList<RadToolBarItem> AllItems
        {
            get
            {
                // The list is filled once on first read and kept until AssignElement clears it, so
                // items added to the page afterwards stay out of it until the control is
                // reassigned.
                if (allItems == null)
                {
                    // Searches only below this toolbar's element, so items of other toolbars on
                    // the page are not included.
                    allItems = new List<RadToolBarItem>(Find.AllControls<RadToolBarItem>());
                }
                return allItems;
            }
        }

        /// <summary>
        /// Indicates all root-level <see cref="RadToolBarItem"/> items which belong to this RadToolBar.
        /// </summary>
        public IList<RadToolBarItem> RootItems
        {
            get
            {
                if (rootItems == null)
                {
                    // Each item's Level is read through a script call, so the first read of
                    // RootItems makes one round trip per item in the toolbar.
                    rootItems = FindItemsByLevel(0);
                }
                return rootItems;
            }
        }

        /// <summary>
        /// Gets/sets the orientation of the RadToolBar (int).
        /// </summary>
        public int Orientation
        {
            get
            {
                // The client returns 0 for horizontal and 1 for vertical; OrientationType maps
                // these numbers.
                return CallMethod<int>("get_orientation()");
            }

            set
            {
                CallMethod<int>(string.Format("set_orientation('{0}')", value));
            }
        }

        /// <summary>
        /// Gets/sets the orientation type of the RadToolBar.
        /// </summary>
        public ToolBarOrientationType OrientationType
        {
            get
            {
                ToolBarOrientationType type = ToolBarOrientationType.Horizontal;

                // Any number other than 0 or 1 is reported as Horizontal, the value set before the
                // switch.
                switch (Orientation)
                {
                    case 0:
                        type = ToolBarOrientationType.Horizontal;
                        break;
                    case 1:
                        type = ToolBarOrientationType.Vertical;
                        break;
                    default:
                        break;
                }

                return type;
            }

            set
            {
                // An enum value with no case falls through and sends 0, so the toolbar is set to
                // horizontal.
                int intOrientation = 0;
                switch (value)
                {
                    case ToolBarOrientationType.Horizontal:
                        intOrientation = 0;
                        break;
                    case ToolBarOrientationType.Vertical:
                        intOrientation = 1;
                        break;
                    default:
                        break;
                }

                Orientation = intOrientation;
            }
        }
        #endregion

        #region [ Methods ]
        /// <summary>
        /// Finds a RadToolBarItem item using its text (case sensitive).
        ///	</summary>
        /// <param name="itemText">The text of the item that will be found.</param>
        /// <returns>Returns the RadToolBarItem.</returns>
        public RadToolBarItem FindItemByText(string itemText)
        {
            // The comparison is ordinal and case sensitive, and the first item that matches in
            // document order is returned.
            return FindItem(item => item.Text == itemText);
        }

        /// <summary>
        /// Finds a RadToolBarItem item using its value (case sensitive).
        ///	</summary>
        /// <param name="itemValue">The value of the item that will be found.</param>
        /// <returns>Returns the RadToolBarItem.</returns>
        public RadToolBarItem FindItemByValue(string itemValue)
        {
            return FindItem(item => item.ItemValue == itemValue);
        }

        /// <summary>
        /// Search for a RadToolBarItem item matching the provided predicate.
        ///	</summary>
        /// <param name="predicate">A System.Predicate delegate that represents the conditions 
        /// you want to see.</param>
        public RadToolBarItem FindItem(Predicate<RadToolBarItem> predicate)
        {
            // Every candidate element is wrapped and the predicate runs against it, so a predicate
            // that reads a property causes one script call per element.
            return Find.ByCustom(predicate);
        }

        /// <summary>
        /// Finds all RadToolBarItems from a specified level.
        ///	</summary>
        /// <param name="level">The nested level that the searched items belongs to.</param>
        /// <returns>Returns a list containing all the found items.</returns>
        public IList<RadToolBarItem> FindItemsByLevel(int level)
        {
            return FindItems(item => item.Level == level);
        }

        /// <summary>
        /// Search for a RadToolBarItem items matching the provided predicate.
        ///	</summary>
        /// <param name="predicate">A System.Predicate delegate that represents the conditions 
        /// you want to see.</param>
        /// <returns>Returns a list containing all the found items.</returns>
        public IList<RadToolBarItem> FindItems(System.Predicate<RadToolBarItem> predicate)
        {
            return new List<RadToolBarItem>(Find.AllByCustom(predicate));
        }

        /// <summary>
        /// Gets the RenderMode in which the rendered RadToolBar HTML markup shall be displayed - {AllowedValues: Classic, Lightweight, Native, Mobile}.
        /// </summary>
        /// <returns>Returns the RenderMode.</returns>
        public Telerik.WebAii.Controls.Html.RenderMode RenderMode
        {
            get
            {
                try
                {
                    // The client number runs from 1 to 4 for Classic, Lightweight, Native and
                    // Mobile; any other number is reported as Classic.
                    int intRenderMode = CallMethod<int>("get_renderMode()");
                    Telerik.WebAii.Controls.Html.RenderMode renderMode = Telerik.WebAii.Controls.Html.RenderMode.Classic;

                    switch (intRenderMode)
                    {
                        case 1:
                            return Telerik.WebAii.Controls.Html.RenderMode.Classic;
                        case 2:
                            return Telerik.WebAii.Controls.Html.RenderMode.Lightweight;
                        case 3:
                            return Telerik.WebAii.Controls.Html.RenderMode.Native;
                        case 4:
                            return Telerik.WebAii.Controls.Html.RenderMode.Mobile;
                        default:
                            return renderMode;
                    }
                }
                catch (Exception o_ex)
                {

                    // Only an exact ExecuteCommandException, the failure raised when the script
                    // call fails, is reported as Classic. Subclasses and any other exception are
                    // rethrown.
                    if (o_ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return Telerik.WebAii.Controls.Html.RenderMode.Classic;
                    }
                    else
                    {
                        throw o_ex;
                    }
                }
            }
        }

        /// <summary>
        /// Override to perform needed processing.
        /// </summary>
        /// <param name="e">New Element to assign.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // The cached item lists belong to the old element, so they are dropped only when the
            // new element passes validation and are then rebuilt on next read.
            if (ValidateControl())
            {
                allItems = null;
                rootItems = null;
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

        #endregion

        #region [ Utility Methods ]
        /// <summary>
        /// Initializes the Locator Expressions to use to find this control
        /// </summary>
        private void InitializeToolBarLocator()
        {
            // Matches a div whose class contains "RadToolBar RadToolBar_", meaning the base class
            // followed by a skin-specific class.
            expressionList = new HtmlFindExpression("class=~RadToolBar RadToolBar_",
                                    "TagName=div");
        }

        #endregion
    }
    #endregion
}
