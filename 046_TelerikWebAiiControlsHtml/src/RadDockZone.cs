using System.Collections.Generic;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps calls to the RadDockZone control in the browser.
    /// </summary>
    public class RadDockZone : HtmlContainerControl
    {
        #region Fields
        private HtmlFindExpression locator;
        #endregion //Fields

        #region Constructors

        /// <summary>
        ///  Wraps calls to the RadDockZone control in the browser.
        ///  Inherits from HtmlContainerControl.
        /// </summary>
        public RadDockZone()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Constructor receiving an element as a parameter.
        /// </summary>
        /// <param name="element"></param>
        public RadDockZone(Element element)
            : base(element)
        {
            InitializeLocator();
        }
        #endregion //Constructors

        #region Members

        /// <summary>
        /// Method used internally by WebAii controls.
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
                return string.Format(CultureInfo.CurrentCulture, "$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Returns the number of RadDock controls placed inside a RadDockZone.
        /// </summary>
        public int DocksCount
        {
            get
            {
                // Counts every element inside the zone that matches the RadDock locator, including
                // docks nested deeper than one level.
                return new List<RadDock>(this.Find.AllControls<RadDock>()).Count;
            }
        }

        /// <summary>
        /// Returns whether the zones should float and how they will auto size themselves relative to their parent.
        /// </summary>
        public bool FitDocks
        {
            get
            {
                return this.CallMethod<bool>("get_fitDocks()");
            }
            set
            {
                // Lower-cased so the bool becomes a JavaScript literal.
                string method = string.Format(CultureInfo.CurrentCulture, "set_fitDocks({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Returns whether the RadDockZone is horizontal.
        /// </summary>
        public bool IsHorizontal
        {
            get
            {
                return this.CallMethod<bool>("get_isHorizontal()");
            }
        }

        /// <summary>
        /// Returns or Sets the CSS class name to use when in highlighted state.
        /// </summary>
        public string HighlightedCssClass
        {
            get
            {
                // The second argument is the value returned when the client gives nothing back, so
                // an unset class reads as an empty string rather than null.
                return this.CallMethod<string>("get_highlightedCssClass()", string.Empty);
            }
            set
            {
                // Backslashes are doubled before quotes are escaped to keep one valid JavaScript
                // string; null becomes an empty string.
                string method = string.Format(CultureInfo.CurrentCulture, "set_highlightedCssClass('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Returns the unique DockZone name.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return this.CallMethod<string>("get_uniqueName()");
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
            // Matches the zone div by its class; docks inside it carry the RadDock class instead,
            // so the two locators do not overlap.
            locator = new HtmlFindExpression(new string[] { "class=~RadDockZone RadDockZone", "TagName=div" });
        }

        #endregion //Privates
    }
}
