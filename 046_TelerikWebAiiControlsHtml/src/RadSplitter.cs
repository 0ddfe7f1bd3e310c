/*
 * Wraps a splitter, a table whose class contains RadSplitter, as a test control. AssignElement
 * derives the client component ID by removing RAD_SPLITTER_ from the element ID. ClientSideLocator
 * depends on that ID, and so does SplitterId, which RadSplitBar reads to build its own locator.
 * Size, nesting, orientation and counts are read live from the client object.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Web.UI.WebControls;

namespace Telerik.WebAii.Controls.Html
{
    public class RadSplitter : HtmlContainerControl
    {
        #region Fields (1)
        #endregion Fields

        #region Constructors (2)
        private HtmlFindExpression locator;

        public RadSplitter()
        {
            InitializeLocator();
        }

        public RadSplitter(Element element)
            : base(element)
        {
            InitializeLocator();
        }
        #endregion Constructors

        #region Properties (9)
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return locator;
            }
        }
        /// <summary>
        /// Null until AssignElement runs on a valid element.
        /// </summary>
        private string splitterId;

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", this.splitterId); }
        }

        public string SplitterId
        {
            get { return splitterId; }
        }

        public int Width
        {
            get
            {
                // Parsed as a Unit and truncated to int; for example, '400px' gives 400.
                return (int)Unit.Parse(this.CallMethod<string>("get_width()")).Value;
            }
            set
            {
                string command = string.Format("set_width({0})", value);
                this.CallMethod<string>(command);
            }
        }

        public int Height
        {
            get
            {
                return (int)Unit.Parse(this.CallMethod<string>("get_height()")).Value;
            }
            set
            {
                string command = string.Format("set_height({0})", value);
                this.CallMethod<string>(command);
            }
        }

        public bool IsNested
        {
            get { return CallMethod<bool>("IsNested()"); }
        }

        public SplitterOrientation Orientation
        {
            get
            {
                // Only a client _orientation of 0 is Horizontal; every other value reads as
                // Vertical.
                return this.CallMethod<int>("_orientation").Equals(0) ? SplitterOrientation.Horizontal : SplitterOrientation.Vertical;
            }
        }

        public int PaneCount
        {
            get { return CallMethod<int>("getPanes().length"); }
        }

        public int SplitBarCount
        {
            get { return CallMethod<int>("getSplitBars().length"); }
        }

        #endregion Properties

        #region Public Methods (2)

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if(ValidateControl())
            {
                // String.Replace removes every occurrence, not just a leading one. Example:
                // 'RAD_SPLITTER_Main' gives 'Main'.
                this.splitterId = ID.Replace("RAD_SPLITTER_", String.Empty);
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }


        #endregion Public Methods
        #region Private methods (1)

        private void InitializeLocator()
        {
            this.locator = new HtmlFindExpression("class=~RadSplitter", "TagName=table");
        }

        #endregion
    }
}
