/*
 * Models a captcha widget, found as a div whose class contains RadCaptcha, and exposes its
 * client-side state through JavaScript method calls and its child elements through lookups by ID.
 * Visible and AudioIsEnabled call the client component's get_ and set_ methods and pass booleans
 * as lowercase literals. The text box and the error span are found by appending "_CaptchaTextBox"
 * and "_ctl00" to the control ID. Numeric values read as text are parsed with Unit.Parse and cast
 * to int.
 */
using System;
using System.Linq;

using System.Globalization;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;

namespace Telerik.WebAii.Controls.Html
{
    public class RadCaptcha : HtmlContainerControl
    {
        #region Fields

        private ArtOfTest.WebAii.Core.HtmlFindExpression captchaLocator;

        #endregion

        #region Constructor(s)

        public RadCaptcha()
        {
            this.InitializeCaptchaLocator();
        }

        public RadCaptcha(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
            this.InitializeCaptchaLocator();
        }

        #endregion

        #region Properties

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return this.captchaLocator; }
        }

        public override string ClientSideLocator
        {
            // JavaScript lookup of the client component by element ID, e.g. ID "RadCaptcha1" gives
            // "$find('RadCaptcha1')".
            get { return string.Format("$find('{0}')", this.ID); }
        }

        public string ClientId
        {
            get { return this.ID; }
        }

        public bool Visible
        {
            get
            {
                return this.CallMethod<bool>("get_visible()");
            }
            set
            {
                // bool.ToString gives "True" or "False", which is lowered to a JavaScript literal,
                // so false yields "set_visible(false)".
                var command = string.Format("set_visible({0})", value.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture));
                this.CallMethod<string>(command);
            }
        }

        public bool AudioIsEnabled
        {
            get
            {
                return this.CallMethod<bool>("get_enableAudio()");
            }
            set
            {
                var command = string.Format("set_enableAudio({0})", value.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture));
                this.CallMethod<string>(command);
            }
        }

        public string AudioUrl
        {
            get
            {
                return this.CallMethod<string>("get_audioUrl()");
            }
            set
            {
                // The value is placed between single quotes exactly as given, e.g. "a.mp3" gives
                // "set_audioUrl('a.mp3')".
                var command = string.Format("set_audioUrl('{0}')", value.ToString());
                this.CallMethod<string>(command);
            }
        }

        public int AudioCurrentTime
        {
            get
            {
                // The currentTime of the client audio element is read as a string; Unit.Parse
                // turns e.g. "12" into a pixel unit of 12, whose Value is cast to int.
                return (int)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("_audioElement.currentTime")).Value;
            }
        }

        public HtmlInputText CaptchaInput
        {
            get
            {
                return this.Find.ById<HtmlInputText>(this.ID + "_CaptchaTextBox");
            }
        }

        public int InputMaxLength
        {
            get
            {
                // Takes the first attribute named maxlength in any letter case and parses its
                // value, e.g. maxlength="5" returns 5; the attribute must exist, because the
                // result of FirstOrDefault is dereferenced.
                return (int)System.Web.UI.WebControls.Unit.Parse(this.Find.ById<HtmlInputText>(this.ID + "_CaptchaTextBox")
                .Attributes.Where(x => x.Name.ToLower() == "maxlength")
                .FirstOrDefault()
                .Value).Value;
            }
        }

        public string InputAutocomplete
        {
            get
            {
                // Returns the raw text of the first autocomplete attribute, e.g. "off"; like
                // InputMaxLength, it needs the attribute to be present.
                return this.Find.ById<HtmlInputText>(this.ID + "_CaptchaTextBox")
                .Attributes.Where(x => x.Name.ToLower() == "autocomplete")
                .FirstOrDefault()
                .Value;
            }
        }

        public HtmlSpan ValidationErrorMessage
        {
            get
            {
                return this.Find.ById<HtmlSpan>(this.ID + "_ctl00");
            }
        }

        public bool ErrorMessageDisplayed
        {
            get
            {
                // True only when the error span has no style attribute at all; any style
                // attribute, whatever its content, makes this false.
                return this.Find.ById<HtmlSpan>(this.ID + "_ctl00")
                .Attributes.Where(x => x.Name.ToLower() == "style")
                .FirstOrDefault() == null;
            }
        }

        #endregion

        #region Public methods

        public RadControlAssert ControlAssert()
        {
            // Returns a new assert helper whose reflection lookups read this control's properties
            // by name.
            return new RadControlAssert(this);
        }

        public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
        {
            base.AssignElement(e);
        }

        #endregion

        #region Private methods

        private void InitializeCaptchaLocator()
        {
            this.captchaLocator = new ArtOfTest.WebAii.Core.HtmlFindExpression("class=~RadCaptcha", "TagName=div");
        }
        #endregion
    }
}
