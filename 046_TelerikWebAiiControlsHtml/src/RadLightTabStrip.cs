/*
 * Wraps the items of a tab strip as test controls. RadLightTab and RadTab both extend BaseTab and
 * differ mainly in how they are located. RadLightTab keeps the plain list-item locator from
 * BaseTab. RadTab swaps in its own expression, constrained by an rtsLink anchor. Each class builds
 * its child-tab list once, on the first read of Tabs: it derives the next level's class from the
 * parent div, then picks the container whose first tab reports this tab as its client parent.
 * AssignElement records the owning strip's ID and the tab's link only when the element validates.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls;
using System.Web.UI.WebControls;

namespace Telerik.WebAii.Controls.Html
{
    public class RadLightTab : BaseTab
    {
        #region Fields (2)
        private string tabStripId;
        private HtmlAnchor linkElement;
        #endregion Fields

        #region Constructors (2)
        public RadLightTab()
        {
            InitializeLightTabLocator();
        }

        public RadLightTab(Element element)
            : base(element)
        {
            InitializeLightTabLocator();
        }
        #endregion Constructors

        #region Properties (3)
        /// <summary>
        /// Cached child-tab list. It is built on the first read of Tabs and never rebuilt
        /// afterwards, so tabs added to the page later are not seen through this instance.
        /// </summary>
        IList<RadLightTab> tabList;
        public new IList<RadLightTab> Tabs
        {
            get
            {
                if (this.tabList == null)
                {
                    //get the 'uls' that constains this tab children
                    string cssClass = (this.Parent<HtmlDiv>()).CssClass;
                    // The children sit one level below the digit that ends this tab's level class.
                    int nestedLevel = cssClass[cssClass.Length - 1] - '0' + 1;
                    // Example: a parent div class ending in '1' gives nestedLevel 2 and the
                    // partial class match 'rtsLevel rtsLevel2'.
                    string getAllTabsCommand = "rtsLevel rtsLevel" + nestedLevel.ToString();
                    // The container of the next level whose tabs have this tab as their client parent.
                    HtmlDiv container = this.Parent<RadTabStrip>().Find.AllByAttributes<HtmlDiv>("class=~" + getAllTabsCommand).First(div => div.Find.AllControls<RadLightTab>()[0].CallMethod<bool>("get_parent() === " + this.ClientSideLocator));

                    // First, in the line above, throws if no next-level container matches, so
                    // check HasChildren before reading Tabs on a tab that may have no children.
                    tabList = new List<RadLightTab>(container.Find.AllControls<RadLightTab>());
                }

                return tabList;
            }
        }

        /// <summary>
        /// Hides the base member with the same logic: it asks the client object for a child count
        /// through TabCount instead of building the cached Tabs list.
        /// </summary>
        public new bool HasChildren
        {
            get
            {
                return this.TabCount > 0;
            }
        }
        #endregion Properties

        #region Public Methods (1)
        
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if(base.ValidateControl())
            {

                tabStripId = this.Parent<RadTabStrip>().ID;
                // Unlike BaseTab.AssignElement, no exception from this lookup is caught here.
                this.linkElement = this.Find.ByAttributes("class=~rtsLink").As<HtmlAnchor>();
            }
        }

   	    #endregion Public Methods
        #region Private methods (1)

        /// <summary>
        /// Only forwards to BaseTab.InitializeTabLocator, so RadLightTab is found by the plain
        /// rtsLI list-item expression that the base constructor has already set.
        /// </summary>
        private void InitializeLightTabLocator()
        {
            this.InitializeTabLocator();
        }
        #endregion
    }

    public class RadTab : BaseTab
    {
        #region Fields (3)
        /// <summary>
        /// Hides BaseTab's private locator field. LocatorExpression below returns this field, which
        /// is filled by RadTab's own InitializeTabLocator.
        /// </summary>
        private HtmlFindExpression expressionList;
        private string tabStripId;
        private HtmlAnchor linkElement;
        #endregion Fields

        #region Constructors (2)
        public RadTab()
        {
            // The private InitializeTabLocator hides the base one, so this call sets RadTab's
            // field. BaseTab's constructor has already set its own.
            InitializeTabLocator();
        }

        public RadTab(Element element)
            : base(element)
        {
            InitializeTabLocator();
        }
        #endregion Constructors

        #region Properties (4)
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return this.expressionList;
            }
        }

        IList<RadTab> tabList;
        public new IList<RadTab> Tabs
        {
            get
            {
                if(this.tabList == null)
                {
                    //get the 'uls' that constains this tab children
                    string cssClass = (this.Parent<HtmlDiv>()).CssClass;
                    // The children sit one level below the digit that ends this tab's level class.
                    int nestedLevel = cssClass[cssClass.Length - 1] - '0' + 1;
                    string getAllTabsCommand = "rtsLevel rtsLevel" + nestedLevel.ToString();
                    // The container of the next level whose tabs have this tab as their client parent.
                    HtmlDiv container = this.Parent<RadTabStrip>().Find.AllByAttributes<HtmlDiv>("class=~" + getAllTabsCommand).First(div => div.Find.AllControls<RadTab>()[0].CallMethod<bool>("get_parent() === " + this.ClientSideLocator));

                    // The list holds every RadTab in the chosen container and is reused on later
                    // reads.
                    tabList = new List<RadTab>(container.Find.AllControls<RadTab>());
                }

                return tabList;
            }
        }

        public new bool HasChildren
        {
            get
            {
                return this.TabCount > 0;
            }
        }
        #endregion Properties

        #region Public Methods (1)

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if(base.ValidateControl())
            {

                tabStripId = this.Parent<RadTabStrip>().ID;
                this.linkElement = this.Find.ByAttributes("class=~rtsLink").As<HtmlAnchor>();
            }
        }

        #endregion Public Methods

        #region Private methods (1)

        private new void InitializeTabLocator()
        {
            // Matches li elements whose class contains rtsLI. A hierarchy constraint then ties
            // each match to an anchor whose class contains rtsLink, which narrows what counts as a
            // RadTab.
            var startTag = new HtmlFindExpression("class=~rtsLI", "tagname=li");
            var childTabLink = new HtmlFindExpression("class=~rtsLink", "tagname=a");
            startTag.AddHierarchyConstraint(new ArtOfTest.Common.HierarchyConstraint(childTabLink, new int[] { 1 }));

            this.expressionList = startTag;
        }
        #endregion

    }
}
