using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using System;
using System.Globalization;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a button element whose class attribute starts with RadButton. Text, enabled state and
    /// visibility come from ButtonBase.
    /// </summary>
    public class RadButton : ButtonBase
    {
        private HtmlFindExpression buttonLocator;

        public RadButton()
        {
            InitializeButtonLocator();
        }

        /// <summary>
        /// Overloaded constructor that takes in an Element object.
        /// </summary>
        /// <param name="element">An Element object that is used to find the control.</param>
        public RadButton(Element element) : base(element)
        {
            InitializeButtonLocator();
        }

        /// <summary>
        /// Gets the locator expression that describes this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return buttonLocator; }
        }

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", ID); }
        }

        /// <summary>
        /// Gets the client ID of the button.
        /// </summary>
        public string ClientId
        {
            get { return this.ID; }
        }

        /// <summary>
        /// Gets the button control type.
        /// </summary>
        public RadButtonControlType ButtonType
        {
            get
            {
                int buttonType = CallMethod<int>("get_buttonType()");
                // The client integer is parsed by name. A value that is not defined in the enum is
                // not rejected and comes back as that number cast to the enum.
                return (RadButtonControlType)Enum.Parse(typeof(RadButtonControlType), buttonType.ToString());
            }
        }

        /// <summary>
        /// Gets the button control toggle type.
        /// </summary>
        public RadButtonControlToggleType ButtonToggleType
        {
            get
            {
                int buttonToggleType = CallMethod<int>("get_toggleType()");
                // The same parsing applies here: undefined numbers pass through as a cast value
                // rather than failing.
                return (RadButtonControlToggleType)Enum.Parse(typeof(RadButtonControlToggleType), buttonToggleType.ToString());
            }
        }

        /// <summary>
        /// Gets the button control toggle state text.
        /// </summary>
        public string ButtonToggleStateText
        {
            get { return CallMethod<string>("get_selectedToggleState().get_text()"); }
        }

        /// <summary>
        /// Gets the button group. This is rarely used. See the Client-Side API. 
        /// </summary>
        public string ButtonGroup
        {
            get { return CallMethod<string>("get_groupName()"); }
        }

        /// <summary>
        /// Gets the associated RadioButton Group Unique Name. This is rarely used. 
        /// </summary>
        public string ButtonGroupUniqueName
        {
            get { return CallMethod<string>("get_uniqueGroupName()"); }
        }

        /// <summary>
        /// Gets and Sets the checked state for a Radio Button or Checkbox.
        /// Can be checked or unchecked.
        /// </summary>
        public bool Checked
        {
            get { return CallMethod<bool>("get_checked()"); }
            set
            {
                // Lower-casing produces the script literals true and false. With any other casing,
                // the script would refer to an undefined name.
                string methodCall = string.Format("set_checked({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(methodCall);
            }
        }

        /// <summary>
        /// Gets and Sets the readonly state for a Radio Button or Checkbox.
        /// Can be readonly or readwrite.
        /// </summary>
        public bool ReadOnly
        {
            get { return CallMethod<bool>("get_readOnly()"); }
            set
            {
                string methodCall = string.Format("set_readOnly({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(methodCall);
            }
        }

        /// <summary>
        /// Get or set the button url.
        /// </summary>
        public string NavigateUrl
        {
            get { return CallMethod<string>("get_navigateUrl()"); }
            set
            {
                // Unlike the other setters, this one does not guard against null, so a null value
                // throws before any script runs.
                string methodCall = string.Format("set_navigateUrl('{0}')", value.ToString().Replace("\\", "\\\\").Replace("'", "\\'"));
                CallMethod<string>(methodCall);
            }
        }

        public HtmlSpan PrimaryIconElement
        {
            get
            {
                // Each access runs a new search inside the button and does not cache the result.
                return this.Find.ByExpression<HtmlSpan>(new HtmlFindExpression("class=~rbPrimaryIcon","TagName=span"));
            }
        }

        public HtmlSpan SecondaryIconElement
        {
            get
            {
                return this.Find.ByExpression<HtmlSpan>(new HtmlFindExpression("class=~rbSecondaryIcon", "TagName=span"));
            }
        }

        public HtmlSpan TextElement
        {
            get
            {
                return this.Find.ByExpression<HtmlSpan>(new HtmlFindExpression("class=~rbText", "TagName=span"));
            }
        }

        public bool IsSplitButton
        {
            get { return CallMethod<bool>("get_enableSplitButton()"); }
        }
      
        public bool IsImageButton
        {
            get { return CallMethod<bool>("IsImageButton()"); }
        }

        public bool IsInputTypeSubmit
        {
            get { return CallMethod<bool>("IsInputTypeSubmit()"); }
        }

        public int SelectedToggleStateIndex
        {
            get
            {
                return CallMethod<int>("get_selectedToggleStateIndex()");
            }
            set
            {
                // The integer is inserted unquoted, so any in-range or out-of-range value is
                // passed straight to the client.
                string methodCall = string.Format("set_selectedToggleStateIndex({0})", value);
                CallMethod<string>(methodCall);
            }
        }

        /// <summary>
        /// Factory method for RadControls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Clears all radiobuttons and checkboxes with the same groupname and reset to unchecked state.
        /// </summary>
        /// <param name="groupName">The groupName to use for clearing all item checked state.</param>
        public void ClearCheckedState(string groupName)
        {
            // Called on this button's client object, but it acts on every radio button and
            // checkbox that shares the group name.
            string methodCall = string.Format("clearCheckedRadios('{0}')", (groupName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"));
            CallMethod<string>(methodCall);
        }

        /// <summary>
        /// Overrides AssignElement().  The purpose of this method is to validate the control's type on testing time.
        /// If we aren't matching the proper element type, do not allow the control to be assigned to this wrapper.
        /// 
        /// This method is called when the control is auto-located as part of 
        /// the ArtOfTest.WebAii.ObjectModel.Find.ById(), Find.ByName() and Find.ByExpression() methods.
        /// </summary>
        /// <param name="e">The reference Element object.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            this.ValidateControl();
        }

        /// <summary>
        /// Initializes the expression with the button class name.
        /// </summary>
        private void InitializeButtonLocator()
        {
            // The ^ prefix matches only when the class attribute starts with RadButton, so an
            // element with other classes listed first will not match.
            buttonLocator = new HtmlFindExpression("class=^RadButton");
        }
    }
}
