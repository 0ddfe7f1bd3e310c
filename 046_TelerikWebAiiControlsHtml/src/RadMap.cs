/*
 * Drives a map control on a page under test. The element is found as a div whose class contains
 * RadMap. Map state is read or changed by script calls on the client object $find(ID) and its
 * kendoWidget, while the four Navigate methods press the map's arrow buttons. Numbers cross the
 * script boundary as strings and are converted with the invariant culture or Unit.Parse.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    using System;
    using System.Globalization;

    public class RadMap : HtmlContainerControl
    {
        private HtmlFindExpression htmlMapLocator;

        public RadMap()
        {
            InitializeMapLocator();
        }

        public RadMap(Element element)
            : base(element)
        {
            InitializeMapLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return htmlMapLocator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Uses the element's own ID, unlike the media player wrappers, which read an id
                // from a descendant during AssignElement.
                return string.Format("$find('{0}')", ID);
            }
        }

        public string ClientId
        {
            get { return ID; }
        }

        public bool Visible
        {
            get
            {
                return CallMethod<bool>("get_visible()");
            }
            set
            {
                // bool.ToString gives True or False, so the value is lowercased to the JavaScript
                // literals, for example set_visible(false).
                var method = string.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));

                CallMethod<string>(method);
            }
        }

        public string Skin
        {
            get
            {
                return CallMethod<string>("get_skin()");
            }
        }

        public int Zoom
        {
            get
            {
                // The zoom comes back as a string that Unit.Parse reads as a length; its double
                // Value is cast to int, so 7 stays 7 and any fraction is truncated.
                return (int)System.Web.UI.WebControls.Unit.Parse(CallMethod<string>("kendoWidget.zoom()")).Value;
            }
            set
            {
                // For example, setting Zoom to 5 sends kendoWidget.zoom(5) to the client.
                var method = string.Format("kendoWidget.zoom({0})", value);

                CallMethod<string>(method);
            }
        }

        public decimal CenterLongitude
        {
            get
            {
                // The script returns a dot-separated number such as "23.5", so it is parsed with
                // the invariant culture.
                return Convert.ToDecimal(CallMethod<string>("kendoWidget.center().lng"), CultureInfo.InvariantCulture);
            }
        }

        public decimal CenterLatitude
        {
            get
            {
                // Parsed the same way as CenterLongitude, so "42.7" gives 42.7m.
                return Convert.ToDecimal(CallMethod<string>("kendoWidget.center().lat"), CultureInfo.InvariantCulture);
            }
        }

        public void CenterPosition(decimal lng, decimal lat)
        {
            // Both values are formatted with the invariant culture so the script always receives a
            // dot separator, and longitude comes first: CenterPosition(23.5m, 42.7m) sends
            // kendoWidget.center([23.5,42.7]).
            CallMethod<string>(string.Format("kendoWidget.center([{0},{1}])", lng.ToString(CultureInfo.InvariantCulture), lat.ToString(CultureInfo.InvariantCulture)));
        }

        public void NavigateWest()
        {
            // The class must equal this string exactly because there is no ~, and MouseClick
            // clicks at the button's position on screen. The other three Navigate methods differ
            // only in the direction suffix.
            Find.ByAttributes<HtmlButton>("class=k-button k-navigator-w").MouseClick();
        }

        public void NavigateEast()
        {
            Find.ByAttributes<HtmlButton>("class=k-button k-navigator-e").MouseClick();
        }

        public void NavigateNorth()
        {
            Find.ByAttributes<HtmlButton>("class=k-button k-navigator-n").MouseClick();
        }

        public void NavigateSouth()
        {
            Find.ByAttributes<HtmlButton>("class=k-button k-navigator-s").MouseClick();
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public override void AssignElement(Element e)
        {
            // Unlike the media player classes, assignment does no validation and no lookup of
            // child elements.
            base.AssignElement(e);
        }

        private void InitializeMapLocator()
        {
            // Matches a div whose class attribute contains RadMap.
            this.htmlMapLocator = new HtmlFindExpression("class=~RadMap", "TagName=div");
        }
    }
}
