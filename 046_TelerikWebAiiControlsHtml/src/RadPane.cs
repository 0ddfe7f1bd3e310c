/*
 * Wraps one pane of a splitter as a test control. A pane is found as a td whose class contains
 * rspPane. Each property or method builds a short script fragment and passes it to the inherited
 * CallMethod, aimed at the client pane that ClientSideLocator names. That pane is reached through
 * its splitter, so AssignElement has to store the enclosing RadSplitter's id before
 * ClientSideLocator gives a usable expression. Size getters read the returned string with
 * Unit.Parse and truncate it to an int. Boolean setters send lower-case true or false so the
 * fragment is valid script.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using System.Globalization;
using System.Web.UI.WebControls;

namespace Telerik.WebAii.Controls.Html
{
	public class RadPane : HtmlContainerControl
	{
		/// <summary>
		/// Built by InitializeLocator, which both constructors call.
		/// </summary>
		private HtmlFindExpression locator = null;
        /// <summary>
        /// Client id of the enclosing splitter. AssignElement fills it only when ValidateControl
        /// succeeds; while it is null, string.Format writes an empty id into ClientSideLocator.
        /// </summary>
        private string splitterId=null;

		#region Public Constructors

		public RadPane()
		{
            InitializeLocator();
		}

		public RadPane(Element element)
			:base(element)
		{
            InitializeLocator();
		}

		public override IFindExpression LocatorExpression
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
                // The pane is looked up through its splitter by pane id, e.g. splitter "S1" and
                // pane "P1" give $find('S1').getPaneById('P1').
                return string.Format("$find('{0}').getPaneById('{1}')",splitterId, ID);
            }
        }

		#endregion
        #region Control Properties

        public int Width
        {
            get
            {
                string command = string.Format("get_width()");

                // Unit.Parse accepts strings such as "250px" or "33.5%". Value is a double, so the
                // cast drops both the unit and any fraction: "33.5%" becomes 33.
                return (int)Unit.Parse(CallMethod<string>(command)).Value;
            }
            set
            {
                // The int goes into the call as a bare number, e.g. 300 gives set_width(300), with
                // no unit attached.
                string command = string.Format("set_width({0})", value);
                CallMethod<string>(command);
            }
        }

        public int Height
        {
            get
            {
                string command = string.Format("get_height()");
                return (int)Unit.Parse(CallMethod<string>(command)).Value;
            }
            set
            {
                string command = string.Format("set_height({0})", value);
                CallMethod<string>(command);
            }
        }

        public int MinWidth
        {
            get
            {
                string command = string.Format("get_minWidth()");
                return (int)Unit.Parse(CallMethod<string>(command)).Value;
            }
            set
            {
                string command = string.Format("set_minWidth({0})", value);
                CallMethod<string>(command);
            }
        }

        public int MaxWidth
        {
            get
            {
                string command = string.Format("get_maxWidth()");
                return (int)Unit.Parse(CallMethod<string>(command)).Value;
            }
            set
            {
                string command = string.Format("set_maxWidth({0})", value);
                CallMethod<string>(command);
            }
        }

        public int MinHeight
        {
            get
            {
                string command = string.Format("get_minHeight()");
                return (int)Unit.Parse(CallMethod<string>(command)).Value;
            }
            set
            {
                string command = string.Format("set_minHeight({0})", value);
                CallMethod<string>(command);
            }
        }

        public int MaxHeight
        {
            get
            {
                string command = string.Format("get_maxHeight()");
                return (int)Unit.Parse(CallMethod<string>(command)).Value;
            }
            set
            {
                string command = string.Format("set_maxHeight({0})", value);
                CallMethod<string>(command);
            }
        }

        public bool Collapsed
        {
            get
            {
                string command = string.Format("get_collapsed()");
                return CallMethod<bool>(command);
            }
            set
            {
                // bool.ToString yields "True" or "False"; lower-casing turns them into the script
                // literals true and false.
                string command = string.Format("set_collapsed({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(command);
            }
        }

        public bool ScrollingEnabled
        {
            get
            {
                // Reads the client field _scrollingEnabled directly instead of calling a getter,
                // and there is no setter for it here.
                string command = string.Format("_scrollingEnabled");                
                return CallMethod<bool>(command);
            }
        }

        public bool Locked
        {
            get
            {
                string command = string.Format("get_locked()");
                return CallMethod<bool>(command);
            }
            set
            {
                string command = string.Format("set_locked({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(command);
            }
        }
    
        public bool IsExternalContent
        {
            get
            {
                // Unlike the other members, this fragment calls a method without a get_ prefix.
                string command = string.Format("IsExternalContent()");
                return CallMethod<bool>(command);
            }
 
        }

        public string ContentUrl
        {
            get
            {
                string command = string.Format("get_contentUrl()");
                return CallMethod<string>(command);
            }
            set
            {
                // The URL is inserted as is between single quotes, as a script string literal.
                string command = string.Format("set_contentUrl('{0}')", value);
                CallMethod<string>(command);
            }
        }

		#region Overrides

		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			// The splitter id is copied only for an element that passes validation; otherwise
			// splitterId keeps its earlier value.
			if (ValidateControl())
			{
                // Parent<RadSplitter>() reaches the enclosing splitter wrapper, and its SplitterId
                // is the first id in ClientSideLocator.
                splitterId = this.Parent<RadSplitter>().SplitterId;
			}
		}

		#endregion

		#endregion
        #region Public Methods
        public void Collapse()
        {
            // Calls Collapse() on the client pane directly, a separate path from the Collapsed
            // setter, which sends set_collapsed.
            string command = "Collapse()";
            CallMethod<string>(command);
        }

        public void Expand()
        {
            string command = "Expand()";
            CallMethod<string>(command);
        }
        /// <summary>
        /// Returns a new assertion helper bound to this pane on each call.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
               
        #endregion

        #region Private
        private void InitializeLocator()
        {
            // The "~" makes the class condition a partial match, so a td carrying rspPane among
            // other classes still qualifies.
            locator = new HtmlFindExpression(new string[] { "class=~rspPane", "TagName=td" });
        }
        #endregion
    }
}
