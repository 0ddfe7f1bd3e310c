using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadSplitter
{
    /// <summary>
    /// Custom control that represents the HtmlControl of RadSplitter tag in the DOM
    /// </summary>
    public class RadSplitterHtmlControl : HtmlContainerControl
    {
        #region Fields
        // Holds the locator for this custom control
        FindParam locator;
        /// <summary>
        /// Client id with the RAD_SPLITTER_ prefix removed; split bars read it through SplitterId
        /// for their own locators.
        /// </summary>
        string splitterId;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public RadSplitterHtmlControl() : base() { InitializeLocator(); }

        /// <summary>
        /// Constructor that takes element to be tied to this control
        /// </summary>
        /// <param name="element"></param>
        public RadSplitterHtmlControl(Element element) : base(element) { InitializeLocator(); }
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
                // e.g. "$find('Splitter1')"; depends on AssignElement having set splitterId.
                return string.Format("$find('{0}')", splitterId);
            }
        }

        public string SplitterId
        {
            get { return splitterId; }
        }

        public SplitterOrientation Orientation
        {
            get
            {
                string functionCall = "_orientation";
                // Client field _orientation: 0 means Horizontal, any other value Vertical.
                if (CallMethod<int>(functionCall).Equals(0))
                    return SplitterOrientation.Horizontal;
                return SplitterOrientation.Vertical;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// An element id of "RAD_SPLITTER_Splitter1" gives the client id "Splitter1". Replace
        /// removes every occurrence, not only a leading one. The id is set only when validation
        /// passes.
        /// </summary>
        public override void AssignElement(Element e)
        {
            // Call base first
            base.AssignElement(e);

            // Validate the control
            if (ValidateControl())
            {
                // After assignment succeded we will save the client ID
                splitterId = this.ID.Replace("RAD_SPLITTER_", String.Empty);
            }
        }

        private void InitializeLocator()
        {
            // Matches table elements whose class contains RadSplitter.
            locator = new FindParam("class=~RadSplitter");
            locator.TagName = "table";
        }

        #endregion
    }
}
