using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A wrapper class around the RadSiteMap provided by Telerik
    /// </summary>
    public class RadSiteMap : HtmlContainerControl
    {
        #region Fields

        /// <summary>
        /// Locator that a framework find uses to recognise a site map root: a div whose class
        /// contains "RadSiteMap RadSiteMap".
        /// </summary>
        private HtmlFindExpression expressionList;
        /// <summary>
        /// Lazily filled node cache; null means "not yet read", and AssignElement resets it to null
        /// when a new element is bound.
        /// </summary>
        private IList<RadSiteMapNode> nodeList;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the RadSiteMap class.
        /// </summary>
        /// <param name="element">The base <see cref="Element">element</see> that represents the RadSiteMap</param>
        public RadSiteMap(Element element)
            : base(element)
        {
            InitializeSiteMapLocator();
        }

        /// <summary>
        /// Creates a new instance of the RadSiteMap class.
        /// </summary>
        /// <example>
        /// The following example shows how to use the RadSiteMap class
        /// <code lang="cs">
        /// // Get a RadSiteMap from client
        /// RadSiteMap siteMap = new RadSiteMap(currentBrowser.Find.ById("MySiteMap"));
        /// </code>
        /// </example>
        public RadSiteMap()
        {
            InitializeSiteMapLocator();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns the LocatorExpression for this particular element.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }

        /// <summary>
        /// Returns all nodes of the RadSiteMap.
        /// </summary>
        public IList<RadSiteMapNode> Nodes
        {
            get
            {
                // Cache the nodes
                if (nodeList == null)
                {
                    // The list is a snapshot taken on first access, so nodes added to or removed
                    // from the page later are not seen until AssignElement clears the cache.
                    nodeList = new List<RadSiteMapNode>(Find.AllControls<RadSiteMapNode>());
                }
                return nodeList;
            }
        }

        /// <summary>
        /// Reading this fills the node cache through Nodes if it is still empty.
        /// </summary>
        public int NodeCount
        {
            get
            {
                return Nodes.Count;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Replaces the current BaseElement with the new one. Also resets the cached nodes.
        /// </summary>
        /// <param name="e">The element to be used.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Always validate the control after assigning the element.
            if (ValidateControl())
            {
                // Clearing the cache here makes the next Nodes call search under the new element
                // instead of returning the old element's nodes.
                nodeList = null;
            }
        }

        private void InitializeSiteMapLocator()
        {
            expressionList = new HtmlFindExpression("class=~RadSiteMap RadSiteMap", "TagName=div");
        }

        #endregion Methods
    }
}
