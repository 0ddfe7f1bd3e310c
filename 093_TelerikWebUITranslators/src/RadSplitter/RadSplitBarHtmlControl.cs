/*
 * Custom control for a RadSplitter split bar, found as a td whose class contains "resizeBar". When
 * an element is assigned and validated, the control stores its own id and the enclosing splitter's
 * id. ClientSideLocator combines the two into a client-side lookup. The pane size properties call
 * client methods on the panes before and after the bar.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadSplitter
{
    /// <summary>
    /// Custom control that represents the HtmlControl of RadSplit tag in the DOM
    /// </summary>
    public class RadSplitBarHtmlControl : HtmlContainerControl
    {
        #region Fields

        // Holds the locator for this custom control
        FindParam locator;

        /// <summary>
        /// Client id of the enclosing splitter, taken from RadSplitterHtmlControl.SplitterId, which
        /// has any "RAD_SPLITTER_" text removed.
        /// </summary>
        string splitterId;
        /// <summary>
        /// The bar's own id, as used by the client-side getSplitBarById lookup.
        /// </summary>
        string splitbarId;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RadSplitBarHtmlControl() : base() { InitializeLocator(); }

        /// <summary>
        /// Constructor that takes element to be tied to this control
        /// </summary>
        /// <param name="element"></param>
        public RadSplitBarHtmlControl(Element element) : base(element) { InitializeLocator(); }

        #endregion

        #region Properties

        public override FindParam Locator
        {
            get
            {
                return locator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Splitter "Splitter1" and bar "Bar1" give
                // $find('Splitter1').getSplitBarById('Bar1'). Before a validated assignment both
                // ids are null and format as empty text.
                return string.Format("$find('{0}').getSplitBarById('{1}')", splitterId, splitbarId);
            }
        }

        public string SplitBarId
        {
            get { return splitbarId; }
        }

        public int PreviousPaneWidth
        {
            get
            {
                string methodCall = "get_prevPane().get_width()";
                // Evaluated on the client for the pane before the bar and converted to int. The
                // other three size properties differ only in the pane and the dimension.
                return CallMethod<int>(methodCall);
            }
        }

        public int PreviousPaneHeight
        {
            get
            {
                string methodCall = "get_prevPane().get_height()";
                return CallMethod<int>(methodCall);
            }
        }

        public int NextPaneWidth
        {
            get
            {
                string methodCall = "get_nextPane().get_width()";
                return CallMethod<int>(methodCall);
            }
        }

        public int NextPaneHeight
        {
            get
            {
                string methodCall = "get_nextPane().get_height()";
                return CallMethod<int>(methodCall);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The ids are set only when ValidateControl succeeds; otherwise they keep their earlier
        /// values.
        /// </summary>
        public override void AssignElement(Element e)
        {
            // Call base first
            base.AssignElement(e);

            // Validate the control
            if (ValidateControl())
            {
                // After assignment succeded we will save the client ID
                splitbarId = this.ID;
                // Requires a RadSplitterHtmlControl ancestor of the bar.
                splitterId = this.Parent<RadSplitterHtmlControl>().SplitterId;
            }
        }

        private void InitializeLocator()
        {
            locator = new FindParam("class=~resizeBar");
            locator.TagName = "td";
        }

        #endregion
    }
}
