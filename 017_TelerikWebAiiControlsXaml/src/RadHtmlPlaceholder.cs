using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wrapper for RadHtmlPlaceholder, the control that shows an HTML page or HTML text in a Silverlight
    /// application: the address and the HTML it shows.
    /// </summary>
    public class RadHtmlPlaceholder : Control
    {
        private static readonly AutomationProperty sourceUrlProperty = new AutomationProperty("SourceUrl", typeof(string));
        private static readonly AutomationProperty htmlSourceProperty = new AutomationProperty("HtmlSource", typeof(string));

        /// <summary>
        /// The address of the page shown.
        /// </summary>
        public string SourceUrl
        {
            get { return (string)GetProperty(sourceUrlProperty); }
        }

        /// <summary>
        /// The HTML text shown.
        /// </summary>
        public string HtmlSource
        {
            get { return (string)GetProperty(htmlSourceProperty); }
        }

        public override string XamlTag
        {
            get { return "radhtmlplaceholder"; }
        }
    }
}
