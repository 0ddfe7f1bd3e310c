using System;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps calls to the RadDock control in browser.
    /// </summary>
    public class RadDock : HtmlContainerControl
    {
        #region Fields
        private HtmlFindExpression locator;
        #endregion //Fields

        #region Constructors

        /// <summary>
        ///  Wraps calls to the RadDock control in browser.
        ///  Inherits from HtmlContainerControl.
        /// </summary>
        public RadDock()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Constructor receiving an element as a parameter.
        /// </summary>
        /// <param name="element"></param>
        public RadDock(Element element)
            : base(element)
        {
            InitializeLocator();
        }
        #endregion //Constructors

        #region Members

        /// <summary>
        /// Method used internally by WebAii controls
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return locator; }
        }

        /// <summary>
        /// ClientSideLocator getter.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // The client object is reached through $find using the element ID.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Get or Set the animation duration.
        /// </summary>
        public int AnimationDuration
        {
            get
            {
                return this.CallMethod<int>("get_animationDuration()");
            }
            set
            {
                // The duration is sent as a quoted string, unlike Height and Width, which are sent
                // unquoted.
                string method = string.Format(CultureInfo.CurrentCulture, "set_animationDuration('{0}')", value);
                this.CallMethod<int>(method);
            }
        }

        /// <summary>
        /// Get or Set AutoPostBack property.
        /// </summary>
        public bool AutoPostBack
        {
            get
            {
                return this.CallMethod<bool>("get_autoPostBack()");
            }
            set
            {
                // bool.ToString gives True/False; lower-casing turns it into a JavaScript literal
                // true or false.
                string method = string.Format(CultureInfo.CurrentCulture, "set_autoPostBack({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Gets or sets whether the dock is closed or not.
        /// </summary>
        public bool Closed
        {
            get
            {
                return this.CallMethod<bool>("get_closed()");
            }
            set
            {
                string method = string.Format(CultureInfo.CurrentCulture, "set_closed({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Gets or sets whether the dock is collapsed or not.
        /// </summary>
        public bool Collapsed
        {
            get
            {
                return this.CallMethod<bool>("get_collapsed()");
            }
            set
            {
                string method = string.Format(CultureInfo.CurrentCulture, "set_collapsed({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Gets or sets the current docking mode.
        /// </summary>
        public DockingMode DockMode
        {
            get
            {
                switch (this.CallMethod<int>("get_dockMode()"))
                {
                    // Client mode numbers: 1 Floating, 2 Docked, 3 Default. Any other number reads
                    // as Default.
                    case 1: return DockingMode.Floating;
                    case 2: return DockingMode.Docked;
                    case 3: return DockingMode.Default;
                    default: return DockingMode.Default;
                }
            }
            set
            {
                // Starts at 2 (Docked), so an enum value outside the three cases is sent as
                // Docked, even though an unknown value read back is reported as Default.
                int dockMode = 2;

                switch (value)
                {
                    case DockingMode.Floating: dockMode = 1; break;
                    case DockingMode.Docked: dockMode = 2; break;
                    case DockingMode.Default: dockMode = 3; break;
                }

                string method = string.Format(CultureInfo.CurrentCulture, "set_dockMode({0})", dockMode.ToString(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Returns the current docking zone.
        /// </summary>
        public string ParentDockZoneId
        {
            get
            {
                return this.CallMethod<string>("get_dockZoneID()");
            }
        }

        /// <summary>
        /// Get or Set whether the float animation is enabled.
        /// </summary>
        public bool EnableAnimation
        {
            get
            {
                return this.CallMethod<bool>("get_enableAnimation()");
            }
            set
            {
                string method = string.Format(CultureInfo.CurrentCulture, "set_enableAnimation({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Get or Set whether dragging the control is enabled.
        /// </summary>
        public bool EnableDrag
        {
            get
            {
                return this.CallMethod<bool>("get_enableDrag()");
            }
            set
            {
                string method = string.Format(CultureInfo.CurrentCulture, "set_enableDrag({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Returns or Sets the height of the floating portion of the control.
        /// </summary>
        public int Height
        {
            get
            {
                // The client returns a CSS size such as "300px"; Unit.Parse reads the number and
                // the cast drops any fraction, so "120.5px" gives 120. Percent values parse to
                // their number too, without the unit.
                return (int)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_height()")).Value;
            }
            set
            {
                // Sent as a bare number with no unit.
                string method = string.Format(CultureInfo.CurrentCulture, "set_height({0})", value);
                this.CallMethod<int>(method);
            }
        }

        /// <summary>
        /// Returns or Sets the width of the floating portion of the control.
        /// </summary>
        public int Width
        {
            get
            {
                return (int)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_width()")).Value;
            }
            set
            {
                string method = string.Format(CultureInfo.CurrentCulture, "set_width({0})", value);
                this.CallMethod<int>(method);
            }
        }

        /// <summary>
        /// Gets or sets the floating control Left position in form.
        /// </summary>
        public int Left
        {
            get
            {
                return this.CallMethod<int>("get_left()");
            }
            set
            {
                // Left and Top are sent as quoted strings but read back as integers.
                string method = string.Format(CultureInfo.CurrentCulture, "set_left('{0}')", value);
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Get or Set the floating control Top position in form.
        /// </summary>
        public int Top
        {
            get
            {
                return this.CallMethod<int>("get_top()");
            }
            set
            {
                string method = string.Format(CultureInfo.CurrentCulture, "set_top('{0}')", value);
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Returns or Sets whether the dock zone is pinned. 
        /// </summary>
        public bool Pinned
        {
            get
            {
                return this.CallMethod<bool>("get_pinned()");
            }
            set
            {
                string method = string.Format(CultureInfo.CurrentCulture, "set_pinned({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Get or Set whether resizing the dock is enabled.
        /// </summary>
        public bool Resizable
        {
            get
            {
                return this.CallMethod<bool>("get_resizable()");
            }
            set
            {
                string method = string.Format(CultureInfo.CurrentCulture, "set_resizable({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Returns the current skin.
        /// </summary>
        public string Skin
        {
            get
            {
                return this.CallMethod<string>("get_skin()");
            }
        }

        /// <summary>
        /// Get or Set the Title property.
        /// </summary>
        public string Title
        {
            get
            {
                return this.CallMethod<string>("get_title()");
            }
            set
            {
                // Backslashes are doubled before quotes are escaped so the value stays one
                // JavaScript string literal; null is sent as empty.
                string method = string.Format(CultureInfo.CurrentCulture, "set_title('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Returns or Sets the unique dock persistence key.
        /// </summary>
        public string UniqueId
        {
            get
            {
                return this.CallMethod<string>("get_uniqueID()");
            }
            set
            {
                string method = string.Format(CultureInfo.CurrentCulture, "set_uniqueID('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Returns an Element representing the dock handle.
        /// </summary>
        public Element Handler
        {
            get
            {
                // The handle is located by its client id and then searched for inside this dock; a
                // handle without an id gives an empty string to the search.
                string handleId = this.CallMethod<string>("get_handle().id");
                return this.Find.ById(handleId);
            }
        }

        /// <summary>
        /// Returns a value indicating the index of the control.
        /// </summary>
        public int Index
        {
            get
            {
                return this.CallMethod<int>("get_index()");
            }
        }

        /// <summary>
        /// Gets the HTMLTableRow element representing the top bar of the dock.
        /// </summary>
        public Element TopBar
        {
            get
            {
                // Classic markup has a table whose first row is the title bar; without a tr, the
                // title wrapper div is used instead. Null when neither exists.
                return this.Find.ByTagIndex("tr", 0) ?? this.Find.ByAttributes("class=rdTitleWrapper");
            }
        }
        #endregion //Members

        #region Extension Methods
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion //Extension Methods

        #region Overridden methods

        /// <summary>
        /// When overridden in a derived class, assigns an existing <see cref="Element"/> to the control.
        /// </summary>
        /// <param name="e">The <see cref="Element"/> to assign.</param>
        ///<remarks>
        /// <strong>NOTE:</strong>
        /// This API is meant to be used by the framework and it should not be
        /// used explicitly in your code.
        /// </remarks>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            
            ValidateControl();
        }
        #endregion // Overridden methods

        #region Privates

        private void InitializeLocator()
        {
            // Placeholder divs also carry the RadDock class; excluding rdPlaceHolder keeps them
            // from being taken for docks.
            locator = new HtmlFindExpression(new string[] { "class=~RadDock RadDock", "TagName=div", "class=!rdPlaceHolder" });
        }

        #endregion //Privates
    }
}
