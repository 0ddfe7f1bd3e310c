using System.Globalization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Shared client-side state for the Rad button family. Subclasses must supply ClientSideLocator
    /// so that CallMethod can find the client object.
    /// </summary>
    public class ButtonBase : HtmlContainerControl
    {
        public ButtonBase()
        {
        }

        /// <summary>
        /// Overloaded constructor that takes in an Element object.
        /// </summary>
        /// <param name="element">An Element object that is used to find the control.</param>
        public ButtonBase(Element element) : base(element)
        {
        }

        /// <summary>
        /// Gets and sets the button text.
        /// </summary>
        public string ButtonText
        {
            get { return CallMethod<string>("get_text()"); }
            // A null value throws before any script runs. Escaping backslashes first keeps the
            // quote escapes intact.
            set { CallMethod<string>(string.Format("set_text('{0}')", value.ToString().Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        /// <summary>
        /// Gets or Sets the enable state of the button control.
        /// To disable button set property to false.
        /// </summary>
        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
            set
            {
                string methodCall = string.Format("set_enabled({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(methodCall);
            }
        }

        /// <summary>
        /// Gets or Sets the visible state of the button control.
        /// To hide button set property to false.
        /// </summary>
        public bool Visible
        {
            get { return CallMethod<bool>("get_visible()"); }
            set
            {
                string methodCall = string.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(methodCall);
            }
        }

        /// <summary>
        /// Gets and sets whether the button should postback.
        /// Not in use for normal tests.
        /// </summary>
        public bool AutoPostBack
        {
            get { return CallMethod<bool>("get_autoPostBack()"); }
            set
            {
                string methodCall = string.Format("set_autoPostBack({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(methodCall);
            }
        }

        /// <summary>
        /// Determines whether the button operates in "click / click again" mode.
        /// </summary>
        public bool SingleClick
        {
            get { return this.CallMethod<bool>("get_singleClick()"); }
        }

        /// <summary>
        /// Gets the single click text.
        /// </summary>
        public string SingleClickText
        {
            get { return this.CallMethod<string>("get_singleClickText()"); }
        }

        /// <summary>
        /// Returns true if the button is focused.
        /// </summary>
        public bool Focused
        {
            get
            {
                var javaScript = string.Format("document.activeElement.id;");
                // Compares the DOM element that has focus with this control's ID. If no focused
                // element has an ID, the result is false.
                return this.OwnerBrowser.Actions.InvokeScript(javaScript) == this.ID;
            }
        }

        /// <summary>
        /// Toggles the specified css class on the control.
        /// </summary>
        /// <param name="cssClass"></param>
        public void ToggleCssClass(string cssClass)
        {
            // Null is treated as an empty class name. The name is escaped so it cannot close the
            // script string early.
            this.CallMethod<string>(string.Format("toggleCssClass('{0}')", (cssClass ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")));
        }
    }
}
