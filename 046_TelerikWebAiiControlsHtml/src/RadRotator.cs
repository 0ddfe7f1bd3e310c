using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Web.UI.WebControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Control handle for working with RadRotator control.
    /// </summary>
    public class RadRotator : HtmlDiv
    {
        /// <summary>
        /// Matched against the element's class and tag name; the "~" prefix does a partial match on
        /// the class attribute, so any class string that contains "RadRotator RadRotator_" will
        /// qualify, whatever skin suffix follows.
        /// </summary>
        private HtmlFindExpression locator;
        /// <summary>
        /// The four scroll buttons are looked up once in AssignElement and are only set when
        /// ValidateControl succeeds. Otherwise they stay null.
        /// </summary>
        private HtmlAnchor scrollLeftButton;
        private HtmlAnchor scrollRightButton;
        private HtmlAnchor scrollUpButton;
        private HtmlAnchor scrollDownButton;

        public RadRotator() : base()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Constructor that accepts an element.
        /// </summary>
        /// <param name="element"></param>
        public RadRotator(Element element)
            : base(element)
        {
            InitializeLocator();
        }
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return locator;
            }
        }

        public override string ClientSideLocator
        {
            // Each client-side call goes through the component registered under this element's ID,
            // so the ID must be the one the page's $find resolves.
            get { return string.Format("$find('{0}')", ID); }
        }

        /// <summary>
        /// Gets the number of items contained within the rotator
        /// </summary>
        public int ItemCount
        {
            get
            {
                return CallMethod<int>("get_items().length");
            }
        }

        /// <summary>
        /// Gets/sets the initial item index to start scrolling with
        /// </summary>
        public int InitialItemIndex
        {
            get
            {
                return CallMethod<int>("get_initialItemIndex()");
            }
            set
            {
                CallMethod<string>(String.Format("set_initialItemIndex({0})", value));
            }
        }
        /// <summary>
        /// Gets/sets the current visible item in the rotator
        /// </summary>
        public int CurrentItemIndex
        {
            get
            {
                return CallMethod<int>("get_currentItemIndex()");
            }
            set
            {
                CallMethod<string>(String.Format("set_currentItemIndex({0})", value));
            }
        }
        /// <summary>
        /// Gets the item animation direction bitmask
        /// </summary>
        public int AnimationDirection
        {
            get
            {
                return CallMethod<int>("get_animationDirection()");
            }
            set
            {
                // The value is passed as a quoted string, unlike the numeric setters nearby.
                CallMethod<string>(String.Format("set_animationDirection('{0}')", value));
            }
        }
        /// <summary>
        /// Gets/sets the scrolling duration in milliseconds
        /// </summary>
        public int ScrollDuration
        {
            get
            {
                return CallMethod<int>("get_scrollDuration()");
            }
            set
            {
                CallMethod<string>(String.Format("set_scrollDuration({0})", value));
            }
        }
        /// <summary>
        /// Gets/sets the time delay of each auto-scroll frame in milliseconds
        /// </summary>
        public int FrameDuration
        {
            get
            {
                return CallMethod<int>("get_frameDuration()");
            }
            set
            {
                CallMethod<string>(String.Format("set_frameDuration({0})", value));
            }
        }
        /// <summary>
        /// Gets/sets the height of the visible rotator area in pixels
        /// </summary>
        public int Height
        {
            get
            {
                string value = CallMethod<string>("get_height()");
                // The page returns a CSS length string. Unit.Parse reads the number, and the cast
                // drops any fraction, so "200.7px" becomes 200.
                return (Int32)Unit.Parse(value).Value;
            }
            set
            {
                // The value is written as a bare number with no unit.
                CallMethod<string>(String.Format("set_height({0})", value));
            }
        }
        /// <summary>
        /// Gets/sets the width of the visible rotator area in pixels
        /// </summary>
        public int Width
        {
            get
            {
                string value = CallMethod<string>("get_width()");
                return (Int32)Unit.Parse(value).Value;
            }
            set
            {
                CallMethod<string>(String.Format("set_width({0})", value));
            }
        }
        /// <summary>
        /// Determines whether the rotator is configured to scroll the entire viewport on each animation
        /// </summary>
        public bool IsViewportScrollMode
        {
            get
            {
                return CallMethod<bool>("isViewportScrollMode()");
            }
        }
        /// <summary>
        /// Determines whether the rotator advances its items automatically
        /// </summary>
        public bool IsAutomaticAdvance
        {
            get
            {
                return CallMethod<bool>("isAutomaticAdvance()");
            }
        }
        /// <summary>
        /// Determines whether the rotator is a slideshow, typically not interacting with the UI
        /// </summary>
        public bool IsSlideShow
        {
            get
            {
                return CallMethod<bool>("isSlideShow()");
            }
        }
        /// <summary>
        /// Determines whether the current scrolling operation is forward
        /// </summary>
        public bool IsScrollingForward
        {
            get
            {
                return CallMethod<bool>("isScrollingForward()");
            }
        }
        /// <summary>
        /// Determines whether the current scrolling operation is left
        /// </summary>
        public bool IsScrollingLeft
        {
            get
            {
                return CallMethod<bool>("isScrollingLeft()");
            }
        }
        /// <summary>
        /// Determines whether the current scrolling operation is up
        /// </summary>
        public bool IsScrollingUp
        {
            get
            {
                return CallMethod<bool>("isScrollingUp()");
            }
        }
        /// <summary>
        /// Determines whether the rotator inner organization is vertical
        /// </summary>
        public bool IsVertical
        {
            get
            {
                return CallMethod<bool>("isVertical()");
            }
        }
        /// <summary>
        /// Gets/sets a value determining whether the rotator pauses its scrolling on mouse over
        /// </summary>
        public bool PauseOnMouseOver
        {
            get
            {
                return CallMethod<bool>("get_pauseOnMouseOver()");
            }
            set
            {
                // The value is written as the script boolean literal true or false.
                CallMethod<string>(String.Format("set_pauseOnMouseOver({0})", value ? "true" : "false"));
            }
        }
        /// <summary>
        /// Gets/sets a value determining whether the rotator is in a looping state
        /// </summary>
        public bool WrapFrames
        {
            get
            {
                return CallMethod<bool>("get_wrapFrames()");
            }
            set
            {
                CallMethod<string>(String.Format("set_wrapFrames({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets/sets the type of the RadRotator control
        /// </summary>
        public RotatorType RotatorType
        {
            get
            {
                // The page reports the rotator type as an integer from 1 to 6. Any other value
                // throws, so the setter below must use the same numbering.
                int rotatorType = CallMethod<int>("get_rotatorType()");
                switch (rotatorType)
                {
                    case 1:
                        return RotatorType.AutomaticAdvance;
                    case 2:
                        return RotatorType.ButtonsOver;
                    case 3:
                        return RotatorType.Buttons;
                    case 4:
                        return RotatorType.SlideShow;
                    case 5:
                        return RotatorType.SlideShowButtons;
                    case 6:
                        return RotatorType.FromCode;
                    default:
                        throw new InvalidOperationException(String.Format("Unrecognized rotator type: '{0}'!", rotatorType));
                }
            }
            set
            {
                // A value outside the enum keeps -1 and is still sent to the page.
                int rotatorTypeIndex = -1;
                switch (value)
                {
                    case RotatorType.AutomaticAdvance:
                        rotatorTypeIndex = 1;
                        break;
                    case RotatorType.ButtonsOver:
                        rotatorTypeIndex = 2;
                        break;
                    case RotatorType.Buttons:
                        rotatorTypeIndex = 3;
                        break;
                    case RotatorType.SlideShow:
                        rotatorTypeIndex = 4;
                        break;
                    case RotatorType.SlideShowButtons:
                        rotatorTypeIndex = 5;
                        break;
                    case RotatorType.FromCode:
                        rotatorTypeIndex = 6;
                        break;
                    default:
                        break;
                }
                CallMethod<string>(String.Format("set_rotatorType({0})", rotatorTypeIndex));
            }
        }

        /// <summary>
        /// Gets/sets the scroll direction of the RadRotator control
        /// </summary>
        public RotatorScrollDirection ScrollDirection
        {
            get
            {
                // Direction values form a bitmask. Horizontal is 3 (Left 1 | Right 2) and Vertical
                // is 12 (Up 4 | Down 8).
                int scrollDirection = CallMethod<int>("get_scrollDirection()");
                switch (scrollDirection)
                {
                    case 1:
                        return RotatorScrollDirection.Left;
                    case 2:
                        return RotatorScrollDirection.Right;
                    case 3:
                        return RotatorScrollDirection.Horizontal;
                    case 4:
                        return RotatorScrollDirection.Up;
                    case 8:
                        return RotatorScrollDirection.Down;
                    case 12:
                        return RotatorScrollDirection.Vertical;
                    default:
                        throw new InvalidOperationException(String.Format("Unrecognized rotator scrolling direction: '{0}'!", scrollDirection));
                }
            }
            set
            {
                // A value outside the enum keeps -1 and is still sent to the page.
                int directionIndex = -1;
                switch (value)
                {
                    case RotatorScrollDirection.Left:
                        directionIndex = 1;
                        break;
                    case RotatorScrollDirection.Right:
                        directionIndex = 2;
                        break;
                    case RotatorScrollDirection.Horizontal:
                        directionIndex = 3;
                        break;
                    case RotatorScrollDirection.Up:
                        directionIndex = 4;
                        break;
                    case RotatorScrollDirection.Down:
                        directionIndex = 8;
                        break;
                    case RotatorScrollDirection.Vertical:
                        directionIndex = 12;
                        break;
                    default:
                        break;
                }
                CallMethod<string>(String.Format("set_scrollDirection({0})", directionIndex));
            }
        }

        /// <summary>
        /// Determines whether the rotator is in a paused state
        /// </summary>
        public bool IsPaused
        {
            get
            {
                // This reads a field rather than calling a method, which is why the second
                // argument is false.
                return CallMethod<bool>("_isPaused", false);
            }
        }

        /// <summary>
        /// Assigns element to this control type
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // The button lookups need a validated element to search within.
            if (ValidateControl())
            {
                // Load all children controls if applicable
                scrollLeftButton = GetScrollButton(RotatorScrollDirection.Left);
                scrollRightButton = GetScrollButton(RotatorScrollDirection.Right);
                scrollUpButton = GetScrollButton(RotatorScrollDirection.Up);
                scrollDownButton = GetScrollButton(RotatorScrollDirection.Down);
            }
        }

        /// <summary>
        /// Returns control asserts handle for RadRotator
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Stops the automation behavior
        /// </summary>
        public void Pause()
        {
            CallMethod("pause()");
        }
        /// <summary>
        /// Continues the automation behavior
        /// </summary>
        public void Resume()
        {
            CallMethod("resume()");
        }
        /// <summary>
        /// Starts the automation behavior if it is paused
        /// </summary>
        public void Start()
        {
            CallMethod("start()");
        }
        /// <summary>
        /// Stops the automation behavior
        /// </summary>
        public void Stop()
        {
            CallMethod("stop()");
        }
        /// <summary>
        /// Scrolls the item
        /// </summary>
        public void ScrollItem()
        {
            CallMethod("scrollItem()");
        }
        /// <summary>
        /// Forces animation of the viewport in view-port scrolling mode
        /// </summary>
        public void ScrollViewPort()
        {
            CallMethod("scrollViewport()");
        }
        /// <summary>
        /// Starts the automation behavior
        /// </summary>
        public void StartAutoPlay()
        {
            CallMethod("startAutoPlay()");
        }
        /// <summary>
        /// Immediately stops the current viewport animation in view-port mode.
        /// Useful if PauseOnMouseOver is set to false
        /// </summary>
        public void StopViewportAnimation()
        {
            CallMethod("stopViewportAnimation()");
        }

        /// <summary>
        /// Scrolls the RadRotator control in the specified direction.
        /// </summary>
        /// <param name="direction">The direction to scroll</param>
        public void Scroll(RotatorScrollDirection direction)
        {
            // Only the four single directions map to a button. Horizontal and Vertical reach the
            // default and throw.
            HtmlAnchor scrollButton = scrollLeftButton;
            switch (direction)
            {
                case RotatorScrollDirection.Left:
                    scrollButton = scrollLeftButton;
                    break;
                case RotatorScrollDirection.Right:
                    scrollButton = scrollRightButton;
                    break;
                case RotatorScrollDirection.Up:
                    scrollButton = scrollUpButton;
                    break;
                case RotatorScrollDirection.Down:
                    scrollButton = scrollDownButton;
                    break;
                default:
                    throw new ArgumentException(string.Format("Invalid scroll direction argument: '{0}'!",direction.ToString()));
            }

            Scroll(scrollButton);
        }

        #region Private methods

        private void Scroll(HtmlAnchor button)
        {
            // Only the ButtonsOver and Buttons types react here. ButtonsOver scrolls on hover and
            // Buttons scrolls on click. For every other type this method does nothing and reports
            // nothing.
            RotatorType rotatorType = RotatorType;
            switch (rotatorType)
            {
                case RotatorType.ButtonsOver:
                    button.MouseHover();
                    break;
                case RotatorType.Buttons:
                    button.Click();
                    break;
            }
        }
        
        /// <summary>
        /// Get a scroll button of the supplied type.
        /// </summary>
        /// <param name="direction">The type of scroll button to return</param>
        /// <returns>The scroll button found</returns>
        private HtmlAnchor GetScrollButton(RotatorScrollDirection direction)
        {
            // The anchor must carry exactly "rrButton rrButton" followed by the enum name, for
            // example "rrButton rrButtonLeft".
            return Find.ByAttributes<HtmlAnchor>("class=rrButton rrButton" + direction.ToString());
        }

        private void InitializeLocator()
        {
            locator = new HtmlFindExpression("class=~RadRotator RadRotator_",
                                             "TagName=div");
        }
        #endregion
    }
}
