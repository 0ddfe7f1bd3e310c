/*
 * Wraps a splitter's sliding pane for tests. It is found as a div whose class is exactly
 * rspSlidePane, under a one-level hierarchy constraint on a table whose class contains
 * rspSlideContainer. State is read through script fragments sent with the inherited CallMethod
 * against $find with the pane's own id. Docking, undocking and collapsing go to the client parent
 * object instead, which receives this pane's id. The dock, undock and collapse icons are found
 * inside the pane by ids made from a fixed prefix and the pane id.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;

namespace Telerik.WebAii.Controls.Html
{
	public class RadSlidingPane : HtmlDiv
	{
		/// <summary>
		/// Built by InitializeLocator in both constructors, together with its hierarchy constraint.
		/// </summary>
		private HtmlFindExpression locator = null;
	
		#region Public Constructors

		public RadSlidingPane()
		{
            InitializeLocator();
		}

		public RadSlidingPane(Element element)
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
                // A sliding pane is reached directly by its own id, with no splitter id involved.
                return string.Format("$find('{0}')", ID);
            }
        }

		#endregion

		#region Control Properties

        public bool ScrollingEnabled
        {
            get
            {
                // Reads the client field _scrollingEnabled directly rather than through a getter.
                string command = string.Format("_scrollingEnabled");
                return CallMethod<bool>(command);
            }
        }

        public bool Docked
        {
            get
            {
                string command = "get_docked()";
                return CallMethod<bool>(command);
            }
        }

        public bool Expanded
        {
            get
            {
                string command = "get_expanded()";
                return CallMethod<bool>(command);
            }
        }

        public HtmlDiv DockIconElement
        {
            get
            {
                // For pane id "P1" this searches for RAD_SPLITTER_SLIDING_PANE_DOCK_P1, and only
                // inside this pane's element.
                string id = "RAD_SPLITTER_SLIDING_PANE_DOCK_" + ID;
                return this.Find.ById<HtmlDiv>(id);
            }
        }

        public HtmlDiv UnDockIconElement
        {
            get
            {
                string id = "RAD_SPLITTER_SLIDING_PANE_UNDOCK_" + ID;
                return this.Find.ById<HtmlDiv>(id);
            }
        }

        public HtmlDiv CollapseIconElement
        {
            get
            {
                string id = "RAD_SPLITTER_SLIDING_PANE_COLLAPSE_" + ID;
                return this.Find.ById<HtmlDiv>(id);
            }
        }

		#region Overrides

		public override void AssignElement(Element e)
		{
			base.AssignElement(e);
			// The validation result is not used, so AssignElement completes either way.
			ValidateControl();
		}

		#endregion

		#endregion

        #region Public Methods
        public void Dock()
        {
            // The action is sent to the parent client object with this pane's id, e.g.
            // get_parent().DockPane('P1'), not to the pane itself.
            string command = string.Format("get_parent().DockPane('{0}')",ID);
            CallMethod<string>(command);
        }


        public void Undock()
        {
            string command = string.Format("get_parent().UndockPane('{0}')", ID);
            CallMethod<string>(command);
        }

        public void Collapse()
        {
            string command = string.Format("get_parent().CollapsePane('{0}')", ID);
            CallMethod<string>(command);
        }
        #endregion

        #region Private
        private void InitializeLocator()
        {
            locator = new HtmlFindExpression(new string[] { "class=rspSlidePane", "TagName=div" });
			// The depth-1 constraint ties the div to a table whose class contains
			// rspSlideContainer, so a div with the same class elsewhere is not matched.
			HierarchyConstraint slidingPaneHierarchyConstraint = new HierarchyConstraint(
				new HtmlFindExpression(new string[] { "class=~rspSlideContainer", "TagName=table" })
				, 1);
			locator.AddHierarchyConstraint(slidingPaneHierarchyConstraint);
        }

        #endregion
    }
}
