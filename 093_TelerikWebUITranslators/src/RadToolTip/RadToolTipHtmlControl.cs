using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// Represetns RadToolTip
    /// </summary>
    public class RadToolTipHtmlControl : HtmlContainerControl
    {
        #region Fields (2)

        // Tooltip locator within RadToolTipWrapper control

        private FindParam locator;
        /// <summary>
        /// Tooltip id taken from the wrapper parent's id; it stays null until AssignElement
        /// validates the control.
        /// </summary>
        private string toolTipID;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the RadToolTipHtmlControl class.
        /// </summary>
        public RadToolTipHtmlControl()
        {
            // Both constructors build the locator so Locator is never null.
            InitializeLocator();
        }

        /// <summary>
        /// Initializes a new instance of the RadToolTipHtmlControl class.
        /// </summary>
        /// <param name="element">The RadToolTip element</param>
        public RadToolTipHtmlControl(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion Constructors

        #region Properties (12)

        /// <summary>
        /// Gets the locator
        /// </summary>
        public override FindParam Locator
        {
            get { return locator; }
        }

        /// <summary>
        /// Gets the client side locator
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Client script resolves to this tooltip by its ClientId; without one, to the tooltip
                // currently shown.
                return string.IsNullOrEmpty(toolTipID) ? "Telerik.Web.UI.RadToolTip.getCurrent()" : string.Format("$find('{0}')", toolTipID);
            }
        }

        /// <summary>
        /// Gets tooltip client id
        /// </summary>
        public string ClientId
        {
            get { return toolTipID; }
        }

		#endregion Properties

		#region Methods (7)
		/// <summary>
        /// Gets.Sets visibility of tooltip callout
        /// </summary>
        public bool ShowCallout
        {
            get
            {
                string js = "get_showCallout()";
                return CallMethod<bool>(js);
            }
            set
            {
                string js = string.Format("set_showCallout({0})", value ? "true" : "false");
                CallMethod<bool>(js);
            }
        }

        /// <summary>
        /// Gets.Sets how tooltip relatived to element
        /// </summary>
        public int RelativeTo
        {
            get
            {
                string js = "get_relativeTo()";
                return CallMethod<int>(js);
            }
            set
            {
                string js = string.Format("set_relativeTo({0})", value);
                CallMethod<string>(js);
            }
        }

        /// <summary>
        /// Gets.Sets modality of tooltip
        /// </summary>
        public bool Modal
        {
            get
            {
                string js = "get_modal()";
                return CallMethod<bool>(js);
            }
            set
            {
                string js = string.Format("set_modal({0})", value ? "true" : "false");
                CallMethod<bool>(js);
            }
        }

        /// <summary>
        /// Gets.Sets auto close delay
        /// </summary>
        public string AutoCloseDelay
        {
            get
            {
                string js = "get_autoCloseDelay()";
                return CallMethod<string>(js);
            }
            set
            {
                // The value is inserted unquoted, so it must be a numeric literal for the script
                // to parse.
                string js = string.Format("set_autoCloseDelay({0})", value);
                CallMethod<string>(js);
            }
        }

        /// <summary>
        /// Gets.Sets zIndex
        /// </summary>
        public string ZIndex
        {
            get
            {
                string js = "get_zIndex()";
                return CallMethod<string>(js);
            }
            set
            {
                string js = string.Format("set_zIndex({0})", value);
                CallMethod<string>(js);
            }
        }

        /// <summary>
        /// Gets.Sets text
        /// </summary>
        public string Text
        {
            get
            {
                string js = "get_text()";
                return CallMethod<string>(js);
            }
            set
            {
                // Text is inserted into the script as a quoted string literal.
                string js = string.Format("set_text({0})", ToScriptString(value));
                CallMethod<string>(js);
            }
        }

        /// <summary>
        /// Gets.Sets title
        /// </summary>
        public string Title
        {
            get
            {
                string js = "get_title()";
                return CallMethod<string>(js);
            }
            set
            {
                // Same quoted insertion as set_text.
                string js = string.Format("set_title({0})", ToScriptString(value));
                CallMethod<string>(js);
            }
        }

        /// <summary>
        /// Gets.Sets show event mode
        /// </summary>
        public int ShowEvent
        {
            get
            {
                string js = "get_showEvent()";
                return CallMethod<int>(js);
            }
            set
            {
                string js = string.Format("set_showEvent({0})", value);
                CallMethod<string>(js);
            }
        }

        /// <summary>
        /// Gets.Sets hide event mode
        /// </summary>
        public int HideEvent
        {
            get
            {
                string js = "get_hideEvent()";
                return CallMethod<int>(js);
            }
            set
            {
                string js = string.Format("set_hideEvent({0})", value);
                CallMethod<string>(js);
            }
        }

        /// <summary>
        /// Hides tooltip
        /// </summary>
        public void Hide()
        {
            string js = "hide()";
            CallMethod<string>(js);
        }

        /// <summary>
        /// Assigns the given element to a dervied class
        /// </summary>
        /// <param name="element">element</param>
        public override void AssignElement(Element element)
        {
            base.AssignElement(element);
            // Id is set only when the element validates as a tooltip; otherwise ClientId keeps its
            // earlier value.
            if (this.ValidateControl())
            {
                // Strips the "RadToolTipWrapper_" prefix from the parent id, e.g.
                // "RadToolTipWrapper_Tip1" becomes "Tip1"; the parent must exist.
                toolTipID = element.Parent.IdAttributeValue.Replace("RadToolTipWrapper_", string.Empty);
            }
        }

        /// <summary>
        /// Formats a string as a quoted client script literal
        /// </summary>
        private static string ToScriptString(string value)
        {
            if (value == null)
            {
                return "null";
            }
            return "'" + value.Replace("\\", "\\\\").Replace("'", "\\'")
                              .Replace("\r", "\\r").Replace("\n", "\\n") + "'";
        }

        /// <summary>
        /// Initializes internal locator
        /// </summary>
        private void InitializeLocator()
        {
            // Matches a table whose class is exactly "ToolTipWrapper" (=, not the =~ contains
            // match used elsewhere).
            locator = new FindParam(new[]
                                        {
                                            string.Format
                                                ("class={0}",
                                                 "ToolTipWrapper")
                                        })
                          {TagName = "table"};
        }

        #endregion
    }
}
