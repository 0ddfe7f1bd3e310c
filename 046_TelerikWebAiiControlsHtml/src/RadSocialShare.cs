/*
 * Drives a social share widget in tests. It is found as a div whose class contains RadSocialShare,
 * and its client object is reached as $find with the control id. Most members send script
 * fragments through the inherited CallMethod. ButtonIsAvailable instead runs a whole script
 * through the browser's InvokeScript, and ClickOption clicks the matching icon span with the
 * mouse. The title and the URL share one client setter, set_stringsToShare: each fills its own
 * argument and passes null for the other.
 */
using System;
using System.Globalization;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Web.UI.WebControls;

namespace Telerik.WebAii.Controls.Html
{
    public class RadSocialShare : HtmlContainerControl
    {
        /// <summary>
        /// Set by InitializeSocialShareLocator, which both constructors call.
        /// </summary>
        private HtmlFindExpression socialShareLocator = null;

        #region Public Constructors

        public RadSocialShare()
        {
            InitializeSocialShareLocator();
        }

        public RadSocialShare(Element element)
            : base(element)
        {
            InitializeSocialShareLocator();
        }

        #region Public Properties

        public override IFindExpression LocatorExpression
        {
            get
            {
                return socialShareLocator;
            }
        }

        /// <summary>
        /// Client side locator for this element
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", ID);
            }
        }

        #endregion

        #endregion

        #region Control Properties

        /// <summary>
        /// The ID of this control.
        /// This is a read-only property.
        /// </summary>
        public string ClientId
        {
            get
            {
                // Same value as ID. ButtonIsAvailable passes this id to $find.
                return ID;
            }
        }

        public bool Visible
        {
            get
            {
                string command = string.Format("get_visible()");
                return CallMethod<bool>(command);
            }

            set
            {
                // Lower-cased so the fragment carries the script literal true or false.
                string command = string.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(command);
            }

        }

        /// <summary>
        /// Clicks on Option sharing in social share
        /// </summary>
        /// <param name="option"></param>
        public void ClickOption(SocialShareButton option)
        {
            // The enum member's name is appended to "ssh", so a member named X matches only a span
            // whose class is exactly "sshIcon sshX". MouseClick then clicks that span.
            string ButtonOption = "class=sshIcon ssh" + option.ToString();
            this.Find.ByAttributes<HtmlSpan>(ButtonOption).MouseClick();
        }

        /// <summary>
        /// Checks whether the button for option sharing is available in social share api
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        public bool ButtonIsAvailable(SocialShareButton button)
        {
           // The script walks get_mainButtons() and compares the first entry of each button with
           // the enum name. The flag is left as the last expression, and that is the value
           // InvokeScript returns.
           string Person= "var facebook = false;var btns = $find('" + ClientId + "').get_mainButtons();for (var i = 0; i < btns.length; i++){if (btns[i][0] == '"
                + button.ToString() + "'){facebook = true;}}facebook;";

           Object isbutton = OwnerBrowser.Actions.InvokeScript(Person);
           // Convert.ToBoolean turns a null result into false.
           return Convert.ToBoolean(isbutton);
        }

        /// <summary>
        /// Returns the number of option sharing buttons
        /// </summary>
        public int MainButtonsCount
        {
            get
            {
                // The length comes back as a string such as "4". Unit.Parse reads it as 4 pixels,
                // and Value gives 4.
                return (int)Unit.Parse(CallMethod<string>("get_mainButtons().length;")).Value;
            }
            
            
        }

        /// <summary>
        /// Title to be shared
        /// </summary>
        public string TitleToShare
        {
            get
            {
                return CallMethod<string>("get_titleToShare()");
            }
            set
            {
                // The title goes in the second argument, with null in the first. A null value
                // throws at ToString before any script runs.
                string command = string.Format("set_stringsToShare(null, '{0}')", value.ToString());
                CallMethod<string>(command);
            }

        }
        /// <summary>
        /// Url to be shared
        /// </summary>
        public string UrlToShare
        {
            get
            {
                return CallMethod<string>("get_urlToShare()");
            }
            set
            {
                // The URL goes in the first argument, with null in the second, mirroring
                // TitleToShare.
                string command = string.Format("set_stringsToShare('{0}', null)", value.ToString());
                CallMethod<string>(command);
            }

        }

        #region Public Methods

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public override void AssignElement(Element e)
        {
            // Only forwards to the base implementation; no validation is done here.
            base.AssignElement(e);
        }
        #endregion

        #endregion

        #region Private
        private void InitializeSocialShareLocator()
        {
            // Partial class match, so the widget's div may carry other classes as well.
            socialShareLocator = new HtmlFindExpression(new string[] { "class=~RadSocialShare", "TagName=div" });
        }
        #endregion


    }

}
