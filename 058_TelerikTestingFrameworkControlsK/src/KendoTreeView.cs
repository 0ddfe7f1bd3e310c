/*
 * Wraps a Kendo tree view container. The locator matches any element with data-role=treeview,
 * RootNodes queries the client-side widget found through ClientSideLocator, and AllNodes gathers
 * the KendoTreeNode wrappers beneath it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Win32.Dialogs;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoTreeView : KendoUIContainerControlBase
    {
        IList<KendoTreeNode> nodes;

        public KendoTreeView() : base()
        {
        }

        public KendoTreeView(Element element)
            : base(element)
        {

        }

        /// <summary>
        /// Gets the total count of the root nodes in the Tree.
        /// </summary>
        public int RootNodes
        {
            get
            {
                // Evaluates root[0].children.length on the widget, so the count comes from the
                // client script, not from the wrappers in AllNodes.
                return this.CallMethod<int>("root[0].children.length");
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Always locates by tag name and TagNameIndex, never by ID; for a div with
                // TagNameIndex 2 it yields $("div:eq(2)").data("kendoTreeView").
                return String.Format("$(\"{0}:eq({1})\").data(\"kendoTreeView\")", this.BaseElement.TagName, this.BaseElement.TagNameIndex);
            }
        }


        /// <summary>
        /// Gets all the nodes that are currently in the TreeView.
        /// </summary>
        public IList<KendoTreeNode> AllNodes
        {
            get
            {
                // The list is built once per instance on first read and never rebuilt here, so
                // nodes added later are not included.
                if (nodes == null)
                {
                    nodes = new List<KendoTreeNode>(this.Find.AllControls<KendoTreeNode>());
                }

                return nodes;
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("data-role=treeview");
        }
    }
}
