using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;

using Telerik.WebAii.Controls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadWindow on a web page. See the ControlAssert() method documentation for a list of the controls that
    /// can be validated with this class.
    /// </summary>
    public class RadWindow : HtmlDiv
    {
        #region Private variables

        /// <summary>
        /// Built once per instance by InitializeLocator in both constructors, so LocatorExpression
        /// never returns null.
        /// </summary>
        private HtmlFindExpression locator;
        /// <summary>
        /// When true, ClientSideLocator yields "$telerik" instead of the window's $find call. Only
        /// the Left and Top getters set it, and only for the length of one script call.
        /// </summary>
        private bool isTelerikUsed;
        /// <summary>
        /// Set only in AssignElement, and only when ValidateControl passes. Until then $find
        /// receives an empty id.
        /// </summary>
        private string windowId;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a RadWindow object
        /// </summary>
        public RadWindow()
        {
            InitializeLocator();
        }


        /// <summary>
        /// Creates a RadWindow object with a Telerik.WebAii.ObjectModel.Element object
        /// </summary>
        /// <param name="element">tHE element</param>
        public RadWindow(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion

        #region Override Public Properties

        /// <summary>
        /// Overrides the LocatorExpression to execute a custom search for the RadWindow
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return locator;
            }
        }

        /// <summary>
        /// Overrides the default Client Side Locator 
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Every CallMethod script is appended to this locator, so the same script text
                // runs either on the window object or on the $telerik helper.
                if (!isTelerikUsed)
                    return string.Format("$find('{0}')", windowId);
                else
                    return "$telerik";
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the window id
        /// </summary> 
        public string WindowId
        {
            get { return windowId; }
        }
        
        /// <summary>
        /// Gets or sets the id of the CSS box (usually a DIV element) which is used to restrict the desktop zone used when
        /// RadWindow is moved or resized) 
        /// </summary> 
        public string RestrictionZoneId
        {
            get
            {
                string script = "get_restrictionZoneID()";
                // Left and Top setters test this value with IsNullOrEmpty to decide whether a
                // restriction zone exists.
                return CallMethod<string>(script, string.Empty);
            }
            set
            {
                // The value goes between single quotes as is, so it must not contain a single
                // quote or the script will not parse.
                string script = string.Format("set_restrictionZoneID('{0}')", value);
                CallMethod<string>(script);
            }
        }


        /// <summary>
        /// Gets a value indicating whether pop up activation hook is currently active
        /// </summary>
        public bool IsActive
        {
            get
            {
                string script = "isActive()";
                return CallMethod<bool>(script);
            }
        }


        /// <summary>
        /// Gets a value indicating whether the pop up has been closed
        /// </summary>
        public bool IsClosed
        {
            get
            {
                string script = "isClosed()";
                return CallMethod<bool>(script);
            }
        }


        /// <summary>
        /// Gets a value indicating whether the window is maximized.
        /// </summary>
        public bool IsMaximized
        {
            get
            {
                string script = "isMaximized()";
                return CallMethod<bool>(script);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the window is minimized
        /// </summary>
        public bool IsMinimized
        {
            get
            {
                string script = "isMinimized()";
                return CallMethod<bool>(script);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the window is in modal mode
        /// </summary>
        public bool IsModal
        {
            get
            {
                string script = "isModal()";
                return CallMethod<bool>(script);
            }
        }


        /// <summary>
        /// Gets a value indicating whether the window is currently pinned for automatic resize on a scroll event
        /// </summary>
        public bool IsPinned
        {
            get
            {
                string script = "isPinned()";
                // Unlike the other state getters, this passes false as the second argument to
                // CallMethod.
                return CallMethod<bool>(script, false);
            }
        }

        /// <summary>
        /// Gets or sets the status text of the window
        /// </summary>
        public string Status
        {
            get
            {
                string script = "get_status()";
                return CallMethod<string>(script);
            }
            set
            {
                string script = string.Format("set_status('{0}')", value);
                CallMethod<string>(script);
            }
        }


        /// <summary>
        /// Gets the Status Input Value
        /// </summary>
        public string StatusInputValue
        {
            get
            {
                // Reads the status element's value directly through a private client member, not
                // through get_status.
                string script = "_getStatusMessageElement().value";
                return CallMethod<string>(script);
            }
        }


        /// <summary>
        /// Gets or sets the title of the RadWindow
        /// </summary>
        public string Title
        {
            get
            {
                string script = "get_title()";
                return CallMethod<string>(script);
            }
            set
            {
                string script = string.Format("set_title('{0}')", value);
                CallMethod<string>(script);
            }
        }


        /// <summary>
        /// Gets or sets the current left coordinate of the popup. The coordinate is relative to the RestrictionZone (if set), otherwise relative to desktop
        /// </summary>
        public int Left
        {
            get
            {
                // The script names the window by WindowId itself, so the locator is switched to
                // "$telerik" to call getBounds on the helper. The flag is reset only after
                // CallMethod returns.
                isTelerikUsed = true;
                string script = string.Format("getBounds($find('{0}').get_popupElement()).x", WindowId);
                int result = CallMethod<int>(script);
                isTelerikUsed = false;

                return result;
            }
            set
            {
                int left;

                // Is there a restriction zone?
                if (string.IsNullOrEmpty(RestrictionZoneId))
                    left = value;
                else
                {
                    // Converts a page coordinate to one inside the zone. For example, a zone at
                    // left 100 and a value of 250 gives moveTo(150, Top).
                    string left_script = string.Format("$get('{0}').getBoundingClientRect().left", RestrictionZoneId);
                    int restrZoneLeft = CallMethod<int>(left_script, 0);
                    left = value - restrZoneLeft;
                }
                
                // Top is read again with its own script call, so the vertical position stays where
                // it was.
                string script = string.Format("moveTo({0},{1})", left, Top);
                CallMethod<string>(script);
            }
        }


        /// <summary>
        /// Gets or sets the current top coordinate of the popup. The coordinate is relative to the RestrictionZone (if set), otherwise relative to desktop
        /// </summary>
        public int Top
        {
            get
            {
                // Same locator switch as the Left getter, for the y coordinate.
                isTelerikUsed = true;
                string script = string.Format("getBounds($find('{0}').get_popupElement()).y;", WindowId);
                int result = CallMethod<int>(script);
                isTelerikUsed = false;

                return result;
            }
            set
            {
                int top;

                // Is there a restriction zone?
                if (string.IsNullOrEmpty(RestrictionZoneId))
                    top = value;
                else
                {
                    // For example, a zone at top 40 and a value of 90 gives moveTo(Left, 50).
                    string top_script = string.Format("$get('{0}').getBoundingClientRect().top", RestrictionZoneId);
                    int restrZoneTop = CallMethod<int>(top_script, 0);
                    top = value - restrZoneTop;
                }

                // Left is read again here, so only the vertical position changes.
                string script = string.Format("moveTo({0},{1})", Left, top);
                CallMethod<string>(script);
            }
        }


        /// <summary>
        /// Gets or sets the current default width of the popup window.
        /// </summary>
        public int Width
        {
            get
            {
                // Bypasses CallMethod and prefixes $telerik in the script directly. Unit.Parse
                // accepts "300" or "300px", and the cast drops any fraction, so "300.6px" gives
                // 300.
                string width = base.OwnerBrowser.Actions.InvokeScript(string.Format("$telerik.getBounds($find('{0}').get_popupElement()).width", WindowId));
                return (int)Unit.Parse(width).Value;
            }
            set
            {
                string script = string.Format("set_width({0})", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets or sets the current default height of the popup window.
        /// </summary>
        public int Height
        {
            get
            {
                // Same direct script path as Width, and the fraction is truncated the same way.
                string height = base.OwnerBrowser.Actions.InvokeScript(string.Format("$telerik.getBounds($find('{0}').get_popupElement()).height", WindowId));
                return (int)Unit.Parse(height).Value;
            }
            set
            {
                string script = string.Format("set_height({0})", value);
                CallMethod<string>(script);
            }
        }

        #endregion

        #region Override Public Methods

        /// <summary>
        /// Assigns element to the control. Validates element when the method is called.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // Strips the wrapper prefix to get the client id, so "RadWindowWrapper_Win1"
                // becomes "Win1". The Left, Top, Width and Height getters depend on this id.
                this.windowId = this.ID.Replace("RadWindowWrapper_", string.Empty);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Close popup window
        /// </summary>
        public void Close()
        {
            string methodName = "close()";
            CallMethod<string>(methodName);
        }

        /// <summary>
        /// Maximize popup window
        /// </summary>
        public void Maximize()
        {
            string methodName = "maximize()";
            CallMethod<string>(methodName);
        }

        /// <summary>
        /// Minimize popup window
        /// </summary>
        public void Minimize()
        {
            string methodName = "minimize()";
            CallMethod<string>(methodName);
        }

        /// <summary>
        /// Moves the pop up to arbitrary location on the screen
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        public void MoveTo(int left, int top)
        {
            string methodName = string.Format("moveTo({0},{1})", left, top);
            CallMethod<string>(methodName);
        }

        /// <summary>
        /// Reloads the window using the same URL it has been created with
        /// </summary>
        public void Reload()
        {
            string methodName = "reload()";
            CallMethod<string>(methodName);
        }

        /// <summary>
        /// Restore RadWindow from maximized or minimized state to the previous state.
        /// </summary>
        public void Restore()
        {
            string methodName = "restore();";
            CallMethod<string>(methodName);
        }

        /// <summary>
        /// Shows the pop up, including setting its content and dimensions
        /// </summary>
        public void Show()
        {
            string methodName = "show()";
            CallMethod<string>(methodName);
        }


        /// <summary>
        /// Toggles the pin (close) button
        /// </summary>
        public void TogglePin()
        {
            string methodName = "togglePin()";
            CallMethod<string>(methodName);
        }

        /// <summary>
        /// Resize the RadWindow to the desired width and height
        /// </summary>
        /// <param name="width">Window Width</param>
        /// <param name="height">Window Height</param>
        public void Resize(int width, int height)
        {
            // Two separate client calls, height first. Between them the window has the new height
            // and the old width.
            Height = height;
            Width = width;
        }


        /// <summary>
        /// Sets whether the window should be a modal window
        /// </summary>
        /// <param name="isModal">if set to <c>true</c> [is modal].</param>
        public void SetModal(bool isModal)
        {
            // Lowercased so the script receives the literals true and false rather than True and
            // False.
            string script = string.Format("set_modal({0})", isModal.ToString().ToLower(CultureInfo.CurrentCulture));
            CallMethod<string>(script);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the render mode of the RadWindow
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                // Codes 1 to 3 map to render modes. Any other value, including an unset mode, is
                // reported as Classic.
                int result = CallMethod<int>("get_renderMode();");

                switch (result)
                {
                    case 1:
                        return RenderMode.Classic;
                    case 2:
                        return RenderMode.Lightweight;
                    case 3:
                        return RenderMode.Native;
                    default: // RenderMode is not set, sinve set 1 as the default value 
                        return RenderMode.Classic;
                }
            }
        }

        #endregion

        #region ControlAssert

        /// <summary>
        /// Returns a Telerik.WebAii.Controls.Html.RadControlAssert object that contains custom validation methods for the
        /// controls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion



        #region Private Methods

        private void InitializeLocator()
        {
            // A partial match on the class attribute of div elements, so extra classes on the
            // wrapper still match.
            this.locator = new HtmlFindExpression(String.Format("class=~{0}", "RadWindow RadWindow_"), "TagName=div");
        }

        #endregion
    }
}
