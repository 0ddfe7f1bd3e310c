using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Web.UI.WebControls;

namespace Telerik.WebAii.Controls.Html
{
    #region [ RadToolTip class ]
    /// <summary>
    /// This class allows you to automate the main HTML container of the Telerik RadToolTip.
    /// </summary>
    public class RadToolTip : HtmlContainerControl
    {
        #region [ Fields ]
        HtmlFindExpression locator;
        string toolTipID;
        int index;
        /// <summary>
        /// This array is indexed by index: 0 gives a table with class rtWrapper, and 1 gives a div
        /// with class rtRelativeWrapper.
        /// </summary>
        readonly string[] tagNames = new string[] { "table", "div" };
        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RadToolTip() 
        {
            InitializeLocator();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The <see cref="Element" /> of the RadToolTip.</param>
        public RadToolTip(Element element)
            : base(element) 
        {
            InitializeLocator();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Retrieves the HTML expression used to search for this control using Find class.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return locator;
            }
        }

        /// <summary>
        /// Use to get the constant expression of the find expression that would be used to locate this 
        /// Element when it exists in the DOM.
        /// Example a constant expresion would be "MyTagName=Div class=MyDiv1"
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // The client locator resolves to this instance by the ID that AssignElement derives;
                // a tooltip without one resolves to the tooltip that is currently shown.
                return string.IsNullOrEmpty(toolTipID) ? "Telerik.Web.UI.RadToolTip.getCurrent()" : string.Format("$find('{0}')", toolTipID);
            }
        }

        /// <summary>
        /// Gets the ID of the control.
        /// </summary>
        public string ClientId
        {
            get
            {
                return this.toolTipID;
            }
        }

        /// <summary>
        /// Gets the visible status of the RadToolTip.
        /// </summary>
        public bool Visible
        {
            get
            {
                // On Chrome, visibility is read from the inline style of the wrapper element,
                // taken as the fourth attribute by position. This relies on the attribute order in
                // the rendered markup.
                if (OwnerBrowser.BrowserType == BrowserType.Chrome)
                {
                   return (!BaseElement.Parent.Attributes[3].Value.Contains("display: none"));
                }

                // Other browsers ask the component directly by the ID that AssignElement derives.
                string script = string.Format("$find('{0}').isVisible()", toolTipID);
                return OwnerBrowser.Actions.InvokeScript<bool>(script);
            }
        }

        /// <summary>
        /// Gets/sets the Modal status of the RadToolTip.
        /// </summary>
        public bool Modal
        {
            get
            {
                return CallMethod<bool>("get_modal()");
            }
            set
            {
                // The bool is sent as a JavaScript boolean literal.
                string script = string.Format("set_modal({0})", value ? "true" : "false");
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets if RadToolTip will have a callout element.
        /// </summary>
        public bool ShowCallout
        {
            get
            {
                return CallMethod<bool>("get_showCallout()");
            }
            set
            {
                string script = string.Format("set_showCallout({0})", value ? "true" : "false");
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets if the panel will trail the mouse as it moves
        /// </summary>
        public bool MouseTrailing
        {
            get
            {
                return CallMethod<bool>("get_mouseTrailing()");
            }
            set
            {
                string script = string.Format("set_mouseTrailing({0})", value ? "true" : "false");
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the delay in milliseconds before the the panel will show.
        /// </summary>
        public int ShowDelay
        {
            get
            {
                return CallMethod<int>("get_showDelay()");
            }
            set
            {
                // Numeric setters send the number unquoted. Text setters wrap the value
                // in single quotes, so a value containing a quote breaks the script.
                string script = string.Format("set_showDelay({0})", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the delay in milliseconds before the panel will auto hide.
        /// </summary>
        public int HideDelay
        {
            get
            {
                return CallMethod<int>("get_hideDelay()");
            }
            set
            {
                string script = string.Format("set_hideDelay({0})", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the delay in milliseconds before the the panel will hide after displayed.
        /// </summary>
        public int AutoCloseDelay
        {
            get
            {
                return CallMethod<int>("get_autoCloseDelay()");
            }
            set
            {
                string script = string.Format("set_autoCloseDelay({0})", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the title indicating the heading of the RadToolTip.
        /// </summary>
        public string Title
        {
            get
            {
                return CallMethod<string>("get_title()");
            }
            set
            {
                string script = string.Format("set_title('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"));
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the text of the RadToolTip.
        /// </summary>
        public string Text
        {
            get
            {
                return CallMethod<string>("get_text()");
            }
            set
            {
                string script = string.Format("set_text('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"));
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets Target Control ID
        /// </summary>
        public string TargetControlId
        {
            get
            {
                return CallMethod<string>("get_targetControlID()");
            }
            set
            {
                string script = string.Format("set_targetControlID('{0}')", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the relative to mode (int)
        /// </summary>
        public int RelativeTo
        {
            get
            {
                return CallMethod<int>("get_relativeTo()");
            }
            set
            {
                string script = string.Format("set_relativeTo({0})", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets the relative to mode
        /// </summary>
        public ToolTipRelativeToMode RelativeToMode
        {
            get
            {
                // 1 is Element and 2 is BrowserWindow; every other number, including the one for
                // Mouse, maps to Mouse.
                switch (RelativeTo)
                {
                    case 1:
                        return ToolTipRelativeToMode.Element;
                    case 2:
                        return ToolTipRelativeToMode.BrowserWindow;
                    default:
                        return ToolTipRelativeToMode.Mouse;
                }
            }
        }

        /// <summary>
        /// Gets/sets the show event/mode (int)
        /// </summary>
        public int ShowEvent
        {
            get
            {
                return CallMethod<int>("get_showEvent()");
            }
            set
            {
                string script = string.Format("set_showEvent({0})", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the show mode
        /// </summary>
        public ToolTipShowMode ShowMode
        {
            get
            {
                // The show events are bit-flag numbers: 1, 2, 4 and 8. A combined or unknown value
                // is reported as OnMouseOver.
                switch (ShowEvent)
                {
                    case 1:
                        return ToolTipShowMode.OnMouseOver;
                    case 2:
                        return ToolTipShowMode.OnClick;
                    case 4:
                        return ToolTipShowMode.OnRightClick;
                    case 8:
                        return ToolTipShowMode.OnFocus;
                    default:
                        return ToolTipShowMode.OnMouseOver;
                }
            }
            set
            {
                // Starts at -1 only as a placeholder, because an unmapped enum value throws before
                // the value is sent.
                int intShowMode = -1;

                switch (value)
                {
                    case ToolTipShowMode.OnMouseOver:
                        intShowMode = 1;
                        break;
                    case ToolTipShowMode.OnClick:
                        intShowMode = 2;
                        break;
                    case ToolTipShowMode.OnRightClick:
                        intShowMode = 4;
                        break;
                    case ToolTipShowMode.OnFocus:
                        intShowMode = 8;
                        break;
                    default:
                        throw new ArgumentException(string.Format("Unrecognized Show Mode: {0}!", value));
                }

                ShowEvent = intShowMode;
            }
        }

        /// <summary>
        /// Gets/sets the hide event/mode (int)
        /// </summary>
        public int HideEvent
        {
            get
            {
                return CallMethod<int>("get_hideEvent()");
            }
            set
            {
                string script = string.Format("set_hideEvent({0})", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the hide mode
        /// </summary>
        public ToolTipHideMode HideMode
        {
            get
            {
                // The hide events are flags 1 to 16. Any value that is not a single known flag is
                // reported as LeaveTarget.
                switch (HideEvent)
                {
                    case 1:
                        return ToolTipHideMode.LeaveTarget;
                    case 2:
                        return ToolTipHideMode.LeaveToolTip;
                    case 4:
                        return ToolTipHideMode.ManualClose;
                    case 8:
                        return ToolTipHideMode.LeaveTargetAndToolTip;
                    case 16:
                        return ToolTipHideMode.FromCode;
                    default:
                        return ToolTipHideMode.LeaveTarget;
                }
            }
            set
            {
                int intHideMode = -1;

                switch (value)
                {
                    case ToolTipHideMode.LeaveTarget:
                        intHideMode = 1;
                        break;
                    case ToolTipHideMode.LeaveToolTip:
                        intHideMode = 2;
                        break;
                    case ToolTipHideMode.ManualClose:
                        intHideMode = 4;
                        break;
                    case ToolTipHideMode.LeaveTargetAndToolTip:
                        intHideMode = 8;
                        break;
                    case ToolTipHideMode.FromCode:
                        intHideMode = 16;
                        break;
                    default:
                        throw new ArgumentException(string.Format("Unrecognized HideMode: {0}!", value));
                }

                HideEvent = intHideMode;
            }
        }

        /// <summary>
        /// Gets/sets the height of the RadToolTip.
        /// </summary>
        public int Height
        {
            get
            {
                // The client returns a CSS length such as "300px". Unit.Parse keeps the number, so
                // "300px" gives 300 and a percentage keeps only its number. An empty string parses
                // to an empty Unit with the value 0.
                return (int)Unit.Parse(CallMethod<string>("get_height()")).Value;
            }
            set
            {
                // The pixel number is sent quoted with no unit, for example '300'.
                string script = string.Format("set_height('{0}')", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the width of the RadToolTip.
        /// </summary>
        public int Width
        {
            get
            {
                return (int)Unit.Parse(CallMethod<string>("get_width()")).Value;
            }
            set
            {
                string script = string.Format("set_width('{0}')", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the OffsetX of the RadToolTip.
        /// </summary>
        public int OffsetX
        {
            get
            {
                return CallMethod<int>("get_offsetX()");
            }
            set
            {
                string script = string.Format("set_offsetX({0})", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the OffsetY of the RadToolTip.
        /// </summary>
        public int OffsetY
        {
            get
            {
                return CallMethod<int>("get_offsetY()");
            }
            set
            {
                string script = string.Format("set_offsetY({0})", value);
                CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Gets/sets the ZIndex of the RadToolTip.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return CallMethod<int>("get_zIndex()");
            }
            set
            {
                string script = string.Format("set_zIndex({0})", value);
                CallMethod<string>(script);
            }
        }
        #endregion

        #region [ Methods ]
        /// <summary>
        /// Executes show.
        /// </summary>
        public void Show()
        {
            // Goes through $find with the stored ID rather than ClientSideLocator, so it shows
            // this particular tooltip even when another one is current.
            string script = string.Format("$find('{0}').show()", toolTipID);
            OwnerBrowser.Actions.InvokeScript(script);
        }

        /// <summary>
        /// Executes hide.
        /// </summary>
        public void Hide()
        {
            CallMethod<string>("hide()");
        }

        /// <summary>
        /// Override to perform needed processing.
        /// </summary>
        /// <param name="e">New Element to assign.</param>
        public override void AssignElement(Element e)
        {
            // When the element isn't a table.rtWrapper, the wrapper switches for good to the
            // div.rtRelativeWrapper locator before the base class validates against it.
            if (!locator.Match(e))
            {
                index = 1;
                InitializeLocator();
            }

            base.AssignElement(e);

            if (ValidateControl())
            {
                // The client ID is the parent element's id with the "RadToolTipWrapper_" prefix
                // removed; for example "RadToolTipWrapper_Tip1" gives "Tip1". The parent must have
                // an id.
                toolTipID = e.Parent.IdAttributeValue.Replace("RadToolTipWrapper_", string.Empty);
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
        private void InitializeLocator()
        {
            string className = "rtWrapper";

            if (index == 1)
            {
                className = "rtRelativeWrapper";
            }

            locator = new HtmlFindExpression(string.Format("class=~{0}", className),
                                             string.Format("TagName={0}", tagNames[index]));
        }
        #endregion
    }
    #endregion
}
