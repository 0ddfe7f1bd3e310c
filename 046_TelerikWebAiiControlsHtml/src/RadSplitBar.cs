/*
 * Wraps a splitter's resize bar, a td whose class contains rspResizeBar, and drives its client
 * object through script calls. Those calls reach the neighbouring panes through get_prevPane and
 * get_nextPane. The client locator needs the owning splitter's ID, which AssignElement copies from
 * the parent RadSplitter only after validation, so script-based members rely on that call having
 * run on a valid element. Sizes are read as unit strings and truncated to whole numbers. The
 * collapse state combines the collapse mode with two client flags, and Resize picks the height or
 * width setters by orientation.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Web.UI.WebControls;
using System.Globalization;
using Telerik.WebAii.Controls;

namespace Telerik.WebAii.Controls.Html
{
    public class RadSplitBar : HtmlTableCell
    {
        #region Fields (1)
        #endregion Fields

        #region Constructors (2)
        private HtmlFindExpression locator;

        public RadSplitBar()
        {
            InitializeLocator();
        }

        public RadSplitBar(Element element)
            :base(element)
        {
            InitializeLocator();
        }
        #endregion Constructors

        #region Properties (11)
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return this.locator;
            }
        }
        /// <summary>
        /// Filled in AssignElement from RadSplitter.SplitterId. Until then it is null, and
        /// ClientSideLocator formats an empty splitter ID.
        /// </summary>
        private string splitterId;

        public override string ClientSideLocator
        {
            get
            {
                // Example: splitter ID 'S1' and bar ID 'B2' give
                // $find('S1').getSplitBarById('B2').
                return string.Format("$find('{0}').getSplitBarById('{1}')", splitterId, this.ID);
            }
        }

        public string PreviousPaneId
        {
            get
            {
                return this.CallMethod<string>("get_prevPane().get_id()");
            }
        }

        public string NextPaneId
        {
            get
            {
                return this.CallMethod<string>("get_nextPane().get_id()");
            }
        }

        public int PreviousPaneWidth
        {
            get
            {
                // Unit.Parse accepts strings such as '200px' or '200', and the cast truncates:
                // '150.7px' gives 150. A percent string also yields its number, so '50%' gives 50.
                return (int)Unit.Parse(this.CallMethod<string>("get_prevPane().get_width()")).Value;
            }
            set
            {
                // The number is inserted unquoted, so the client setter receives a number rather
                // than a string.
                string command = string.Format("get_prevPane().set_width({0})", value);
                this.CallMethod<string>(command);
            }
        }

        public int PreviousPaneHeight
        {
            get
            {
                return (int)Unit.Parse(this.CallMethod<string>("get_prevPane().get_height()")).Value;
            }
            set
            {
                string command = string.Format("get_prevPane().set_height({0})", value);
                this.CallMethod<string>(command);
            }
        }

        public int NextPaneWidth
        {
            get
            {
                return (int)Unit.Parse(this.CallMethod<string>("get_nextPane().get_width()")).Value;
            }
            set
            {
                string command = string.Format("get_nextPane().set_width({0})", value);
                this.CallMethod<string>(command);
            }
        }

        public int NextPaneHeight
        {
            get
            {
                return (int)Unit.Parse(this.CallMethod<string>("get_nextPane().get_height()")).Value;
            }
            set
            {
                string command = string.Format("get_nextPane().set_height({0})", value);
                this.CallMethod<string>(command);
            }
        }

        public SplitBarCollapseDirection CollapseMode
        {
            get
            {
                // Client values 1, 2 and 3 map to None, Forward and Backward. Every other value, 4
                // included, reads as Both.
                int enumValue = this.CallMethod<int>("get_collapseMode()");
                switch (enumValue)
                {
                    case 1: return SplitBarCollapseDirection.None;
                    case 2: return SplitBarCollapseDirection.Forward;
                    case 3: return SplitBarCollapseDirection.Backward;
                    default: return SplitBarCollapseDirection.Both;
                }
            }
            set
            {
                // The inverse of the getter: None to Both become 1 to 4. The -1 is never sent,
                // because any other enum value throws first.
                int intValue = -1;

                switch (value)
                {
                    case SplitBarCollapseDirection.None:
                        intValue = 1;
                        break;
                    case SplitBarCollapseDirection.Forward:
                        intValue = 2;
                        break;
                    case SplitBarCollapseDirection.Backward:
                        intValue = 3;
                        break;
                    case SplitBarCollapseDirection.Both:
                        intValue = 4;
                        break;
                    default:
                        throw new System.ArgumentException(String.Format("Unrecognized Collapse Mode: {0}!", value));
                }

                string command = String.Format("set_collapseMode({0})", intValue);
                CallMethod<string>(command);
            }
        }

        public bool EnabledResize
        {
            get { return CallMethod<bool>("get_enableResize()"); }
            // bool.ToString gives 'True' or 'False', and lowercasing turns these into the script
            // literals true and false.
            set { CallMethod<string>(string.Format(
                "set_enableResize({0})", value.ToString().ToLower(CultureInfo.CurrentCulture))); }
        }

        public bool LeftPaneCollapsed
        {
            get { return CallMethod<bool>("_collapsed[1]"); }
        }

        public bool RightPaneCollapsed
        {
            get { return CallMethod<bool>("_collapsed[2]"); }
        }

        public bool Collapsed
        {
            get
            {
                // The mode decides which flag counts. Forward reads _collapsed[1], Backward reads
                // _collapsed[2], and Both is true if either flag is set. None, or any other value,
                // is reported as not collapsed. Each read makes one client call for the mode and
                // up to two more for the flags.
                switch (this.CollapseMode)
                {
                    case SplitBarCollapseDirection.Forward:
                        return LeftPaneCollapsed;
                    case SplitBarCollapseDirection.Backward:
                        return RightPaneCollapsed;
                    case SplitBarCollapseDirection.Both:
                        return LeftPaneCollapsed || RightPaneCollapsed;
                    default:
                        return false;
                }    
            }
        }

        [Obsolete("This property is obsolete. Use ForwardButton instead.")]
        public HtmlInputButton ForwardElement
        {
            get
            {
                // The button is found by a fixed prefix plus this bar's ID; for example, bar 'B2'
                // gives RAD_SPLITTER_BAR_COLLAPSE_Forward_B2.
                string id = "RAD_SPLITTER_BAR_COLLAPSE_Forward_" + this.ID;
                return Find.ById<HtmlInputButton>(id);
            }
        }

        public HtmlControl ForwardButton
        {
            get
            {
                string id = "RAD_SPLITTER_BAR_COLLAPSE_Forward_" + this.ID;
                // Same lookup as ForwardElement, but typed as a general HtmlControl, so the
                // element need not be an input button.
                return Find.ById<HtmlControl>(id);
            }
        }

        [Obsolete("This property is obsolete. Use BackwardButton instead.")]
        public HtmlInputButton BackwardElement
        {
            get
            {
                string id = "RAD_SPLITTER_BAR_COLLAPSE_Backward_" + this.ID;
                return Find.ById<HtmlInputButton>(id);
            }
        }

        public HtmlControl BackwardButton
        {
            get
            {
                string id = "RAD_SPLITTER_BAR_COLLAPSE_Backward_" + this.ID;
                return Find.ById<HtmlControl>(id);
            }
        }
        #endregion Properties

        #region Public Methods (4)

        public void CollapsePane(SplitterPaneType pane)
        {
            // Any value other than Previous selects the next pane.
            string paneToCollapse = pane == SplitterPaneType.Previous ? "get_prevPane()" : "get_nextPane()";
            this.CallMethod<string>(string.Format("{0}.Collapse()", paneToCollapse));
        }

        public void ExpandPane(SplitterPaneType pane)
        {
            string paneToExpand = pane == SplitterPaneType.Previous ? "get_prevPane()" : "get_nextPane()";
            this.CallMethod<string>(string.Format("{0}.Expand()", paneToExpand));
        }

        public void Resize(int previousPaneSize, int nextPaneSize, SplitterOrientation orientation)
        {
            // Horizontal sets heights and Vertical sets widths; any other value does nothing. The
            // previous pane is set before the next, as two separate client calls.
            switch (orientation)
            {
                case SplitterOrientation.Horizontal:
                    this.PreviousPaneHeight = previousPaneSize;
                    this.NextPaneHeight = nextPaneSize;
                    break;
                case SplitterOrientation.Vertical:
                    this.PreviousPaneWidth = previousPaneSize;
                    this.NextPaneWidth = nextPaneSize;
                    break;
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // Takes the ID from RadSplitter.SplitterId, which is the splitter element's ID
                // with RAD_SPLITTER_ removed.
                this.splitterId = this.Parent<RadSplitter>().SplitterId;
            }
        }
        #endregion
        #region Private methods (1)

        private void InitializeLocator()
        {
            this.locator = new HtmlFindExpression("class=~rspResizeBar", "Tagname=td");
        }

        #endregion
    }
}
