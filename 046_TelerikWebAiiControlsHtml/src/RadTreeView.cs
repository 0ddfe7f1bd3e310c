using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;


namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Wraps the tree's div and its client object. The node searches here operate on the whole
	/// tree.
	/// </summary>
	public class RadTreeView : HtmlContainerControl
	{
		#region Variables

		private HtmlFindExpression expressionList;
		/// <summary>
		/// Both lists are built on first access and not refreshed afterwards. AssignElement clears
		/// them.
		/// </summary>
		private IList<RadTreeNode> rootNodes;
		private IList<RadTreeNode> allNodes;

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the RadTreeView class with the specified element.
		/// </summary>
		/// <param name="element">The element to be associated with the control.</param>
		public RadTreeView(Element element)
			: base(element)
		{
			InitializeTreeViewLocator();
		}

		/// <summary>
		/// Initializes a new instance of the RadTreeView class.
		/// </summary>
		public RadTreeView()
			: base()
		{
			InitializeTreeViewLocator();
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets the client-side locator that can be used with client-side script statements.
		/// </summary>
		/// <value>The client-side locator.</value>
		/// <remarks>
		/// The client-side locator is the JavaScript equivalant to the Locator property being
		/// input when searching for an element in the Document object model.  
		/// Example: 'treeView.ClientSideLocator' would yield a result such as --> $find('RadTreeView1').
		/// The client-side locator can be used when needing to create expression statements to perform an event, apply a property, or
		/// call a method to the corresponding element.
		/// </remarks>
		public override string ClientSideLocator
		{
			get
			{
				// Uses the element ID. Each node's ClientSideLocator is built from the same ID.
				return String.Format("$find('{0}')", this.ID);
			}
		}

		/// <summary>
		/// The LocatorExpression provides a way you can directly assign a locator expression. Other
		/// properties are exposed as well that will try to make this easier on you such as Id, Name,
		/// Caption, etc. With these properties you do not have to be aware of any locator expression.
		/// In the LocatorExpression you simply list your properties in the order you want the expression.
		/// Example1:
		///     textArea.LocatorExpression.Properties = "id=helloworld,name=none";
		/// Example2:
		///     textArea.LocatorExpression.Properties = "tagname=textarea,rows=3";
		/// This property is returned as a IFindExpression which has other uses and helper methods on it.
		/// </summary>
		public override ArtOfTest.Common.IFindExpression LocatorExpression
		{
			get { return expressionList; }
		}

		/// <summary>
		/// Gets or sets whether the tree view is enabled.
		/// </summary>
		/// <value>A value indicating whether the tree view is enabled.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Is the treeView enabled?
		/// if(treeView.Enabled == true)
		/// {
		///     treeView.LocatorExpression.Properties = "id=helloworld, name=none";
		/// }
		/// </code>
		/// </example>
		public Boolean Enabled
		{
			get { return CallMethod<Boolean>("get_enabled()"); }
			set { CallMethod<Boolean>(String.Format("set_enabled({0})", value ? "true" : "false")); }
		}

		/// <summary>
		/// Gets a list of all selected nodes.
		/// </summary>
		/// <value>A list of all selected nodes.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// IList<RadTreeNode> selectedNodes = treeView.SelectedNodes;
		/// Assert.IsTrue(selectedNodes.Count == 10);
		/// </code>
		/// </example>
		/// 
		public IList<RadTreeNode> SelectedNodes
		{
			get
			{
				// Evaluates Selected on every node with one client call per node, so the cost
				// grows with the size of the tree.
				return FindNodes(delegate(RadTreeNode node) { return node.Selected; });
			}
		}

		public IList<RadTreeNode> CheckedNodes
		{
			get
			{
				return FindNodes(delegate(RadTreeNode node) { return node.Checked; });
			}
		}

		public Boolean CheckBoxesEnabled
		{
			get
			{
				// Reads a field of the client object directly, not through a get_ method.
				return CallMethod<Boolean>("_checkBoxes");
			}
		}

		/// <summary>
		/// Gets all nodes directly under the tree view.
		/// </summary>
		/// <value>A list of all nodes directly under the tree view.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// IList<RadTreeNode> rootNodes = treeView.RootNodes;
		/// Assert.IsTrue(rootNodes.Count == 17);
		/// </code>
		/// </example>
		public IList<RadTreeNode> RootNodes
		{
			get
			{
				if (rootNodes == null)
				{
					// Level 0 defines the root nodes. This runs one client call per node the first
					// time and is cached after that.
					rootNodes = FindNodesByLevel(0);
				}

				return rootNodes;
			}
		}

		/// <summary>
		/// Gets a list of all nodes.
		/// </summary>
		/// <value>A list of all the nodes.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// IList<RadTreeNode> allNodes = treeView.AllNodes;
		/// Assert.IsTrue(allNodes.Count == 376);
		/// </code>
		/// </example>
		public IList<RadTreeNode> AllNodes
		{
			get
			{
				if (allNodes == null)
				{
					// Client initialisation has to happen before the controls are collected.
					InitializeNodes();
					allNodes = new List<RadTreeNode>(Find.AllControls<RadTreeNode>());
				}

				return allNodes;
			}
		}

		/// <summary>
		/// Gets or sets whether node editing is allowed.
		/// </summary>
		/// <value>A value indicating whether node editing is allowed.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Get the allowNodeEditing attribute
		/// Boolean allowedNodeEditing = treeView.AllowedNodeEditing;
		/// // Set the allowNodeEditing to false
		/// treeView.AllowedNodeEditing = false;
		/// </code>
		/// </example>
		public Boolean AllowedNodeEditing
		{
			get { return CallMethod<Boolean>("get_allowNodeEditing()"); }
			set { CallMethod<Boolean>(String.Format("set_allowNodeEditing({0})", value ? "true" : "false")); }
		}
		#endregion

		/// <summary>
		/// Assigns the element to matching element currently accessible within the Document Object Model.
		/// </summary>
		/// <param name="e">The element to be assigned.</param>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ArgumentException"></exception>
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			if (ValidateControl())
			{
				rootNodes = null;
				allNodes = null;
			}
		}

		/// <summary>
		/// Gets the RadControlAssert object for the RadControl.
		/// </summary>
		/// <returns>A RadControlAssert object for the RadControl.</returns>
		public RadControlAssert ControlAssert()
		{
			return new RadControlAssert(this);
		}


		/// <summary>
		/// Gets the hierarchical index of the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <returns>The hierarchical index of the node.</returns>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find the hierarchical index of the node with the specified text.
		/// string nodeText = treeView.FindNodeHierarchicalIndexByText("child2_2");
		/// </code>
		/// </example>
		public string FindNodeHierarchicalIndexByText(string nodeText)
		{
			InitializeNodes();
			// The client-side search returns the first node whose text matches. If none exists,
			// calling _getHierarchicalIndex on the empty result fails in script.
			return this.CallMethod<string>(string.Format("findNodeByText('{0}')._getHierarchicalIndex()", EscapeScriptString(nodeText)));
		}

		/// <summary>
		/// Gets the hierarchical index of the node with nodeValue value.
		/// </summary>
		/// <param name="nodeValue">The value of the node.</param>
		/// <returns>The hierarchical index of the node.</returns>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find the hierarchical index of the node with the specified value.
		/// string nodeValue = treeView.FindNodeHierarchicalIndexByValue("val2_2");
		/// </code>
		/// </example>
		public string FindNodeHierarchicalIndexByValue(string nodeValue)
		{
			InitializeNodes();
			return this.CallMethod<string>(string.Format("findNodeByValue('{0}')._getHierarchicalIndex()", EscapeScriptString(nodeValue)));
		}
		
		public RadTreeNode FindNodeByHierarchicalIndex(string hierarchicalIndex)
		{
			// An empty or null index is treated as "not found".
			if (String.IsNullOrEmpty(hierarchicalIndex))
			{
				return null;
			}

			HtmlContainerControl control = this;

			// Parts are zero-based child positions separated by ':'. For example, "1:0" means the
			// second root, then that node's first child.
			foreach (String part in hierarchicalIndex.Split(new Char[] { ':' }))
			{
				// A part that is not a number throws FormatException. An index past the number of
				// children throws as well.
				int partAsInt = Convert.ToInt32(part);

				// At each level, the first rtUL list under the current control is taken and the
				// child at that position is picked. This only works if the first such list holds
				// the direct children.
				control = control.Find.ByAttributes<HtmlUnorderedList>("class=~rtUL").ChildNodes[partAsInt].As<HtmlListItem>();
			}

			return control.BaseElement.As<RadTreeNode>();
		}


		/// <summary>
		/// Gets the RadTreeNode of the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <returns>The RadTreeNode of the node with the specificed text.</returns>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find the node with the specified text.
		/// RadTreeNode node = treeView.FindNodeByText("child2_2");
		/// </code>
		/// </example>
		public RadTreeNode FindNodeByText(string nodeText)
		{
			// The lookup is done by the client and then resolved back to an element, so a
			// duplicated text always resolves to the first node found.
			string hierarchicalIndex = FindNodeHierarchicalIndexByText(nodeText);
			return FindNodeByHierarchicalIndex(hierarchicalIndex);
		}

		/// <summary>
		/// Gets the RadTreeNode of the node with nodeValue value.
		/// </summary>
		/// <param name="nodeValue">The value of the node.</param>
		/// <returns>The RadTreeNode of the node with the specificed value.</returns>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find the node with the specified value.
		/// RadTreeNode node = treeView.FindNodeByValue("val2_2");
		/// </code>
		/// </example>
		public RadTreeNode FindNodeByValue(string nodeValue)
		{
			string hierarchicalIndex = FindNodeHierarchicalIndexByValue(nodeValue);
			return FindNodeByHierarchicalIndex(hierarchicalIndex);
		}

		/// <summary>
		/// Find the first node that matches the predicate.
		/// </summary>
		/// <param name="predicate">The function to evaluate each node against.</param>
		/// <returns>A RadTreeNode that matches the predicate; otherwise, null.</returns>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// 
		/// // Find the first node that has the same text as 'child2_2_2'.
		/// // Text is case-sensitive.
		/// RadTreeNode node = treeView.FindNode(delegate (RadTreeNode node2)
		/// {
		///     return node2.Text == "child2_2_2"
		/// });
		/// </code>
		/// </example>
		public RadTreeNode FindNode(Predicate<RadTreeNode> predicate)
		{
			IList<RadTreeNode> nodes = FindNodes(predicate);

			if (nodes.Count > 0)
				return nodes[0];
			else
				return null;
		}

		/// <summary>
		/// Find all nodes at the specified level.
		/// </summary>
		/// <param name="level">The level to find.</param>
		/// <returns>A list of RadTreeNodes at a specified level.</returns>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// 
		/// // Find the root nodes.
		/// IList<RadTreeNode> nodeList = treeView.FindNodesByLevel(0);
		/// </code>
		/// </example>
		public IList<RadTreeNode> FindNodesByLevel(int level)
		{
			return FindNodes(delegate(RadTreeNode node) { return node.Level == level; });
		}

		/// <summary>
		/// Find all nodes that match the predicate.
		/// </summary>
		/// <param name="predicate">The function to evaluate each node against.</param>
		/// <returns>A list of RadTreeNodes that match the predicate.</returns>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// 
		/// // Find all nodes that have the same text as 'child2_2_2'.
		/// // Text is case-sensitive.
		/// IList<RadTreeNode> nodeList = treeView.FindNodes(delegate (RadTreeNode node)
		/// {
		///     return node.Text == "child2_2_2"
		/// });
		/// /// Find all nodes that start with 'child2_2'.
		/// // Text is case-sensitive.
		/// IList<RadTreeNode> nodeList2 = treeView.FindNodes(delegate (RadTreeNode node)
		/// {
		///     return node.Text.StartsWith("child2_2");
		/// });
		/// </code>
		/// </example>
		public IList<RadTreeNode> FindNodes(Predicate<RadTreeNode> predicate)
		{
			InitializeNodes();

			// Searches the whole tree. It matches whatever the node locator matches.
			return new List<RadTreeNode>(this.Find.AllByCustom<RadTreeNode>(predicate));
		}

		#region Navigation
		/// <summary>
		/// Expand the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find and expand the node with the specified text.
		/// treeView.ExpandNodeByText("child2_2");
		/// </code>
		/// </example>
		public void ExpandNodeByText(string nodeText)
		{
			RadTreeNode node = this.FindNodeByText(nodeText);

			if (node == null)
			{
				// The tree-level helpers throw when no node is found, where FindNode returns null.
				throw new ArgumentException("Unable to find node by text '" + nodeText + "'!");
			}

			node.Expand();
		}

		/// <summary>
		/// Collapse the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find and collapse the node with the specified text.
		/// treeView.CollapseNodeByText("child2_2");
		/// </code>
		/// </example>
		public void CollapseNodeByText(string nodeText)
		{
			RadTreeNode node = this.FindNodeByText(nodeText);

			if (node == null)
			{
				throw new ArgumentException("Unable to find node by text '" + nodeText + "'!");
			}

			node.Collapse();
		}

		/// <summary>
		/// Check the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find and check the node with the specified text.
		/// treeView.CheckNodeByText("child2_2");
		/// </code>
		/// </example>
		public void CheckNodeByText(string nodeText)
		{
			RadTreeNode node = this.FindNodeByText(nodeText);

			if (node == null)
			{
				throw new ArgumentException("Unable to find node by text '" + nodeText + "'!");
			}

			node.Check();
		}

		/// <summary>
		/// Uncheck the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find and uncheck the node with the specified text.
		/// treeView.UnCheckNodeByText("child2_2");
		/// </code>
		/// </example>
		public void UnCheckNodeByText(string nodeText)
		{
			RadTreeNode node = this.FindNodeByText(nodeText);

			if (node == null)
			{
				throw new ArgumentException("Unable to find node by text '" + nodeText + "'!");
			}

			node.Uncheck();
		}

		/// <summary>
		/// Select the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find and select the node with the specified text.
		/// treeView.SelectNodeByText("child2_2");
		/// </code>
		/// </example>
		public void SelectNodeByText(string nodeText)
		{
			RadTreeNode node = this.FindNodeByText(nodeText);

			if (node == null)
			{
				throw new ArgumentException("Unable to find node by text '" + nodeText + "'!");
			}

			node.Select();
		}

		/// <summary>
		/// Click the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find and click the node with the specified text.
		/// treeView.ClickNodeByText("child2_2");
		/// </code>
		/// </example>
		public void ClickNodeByText(string nodeText)
		{
			// Because of the cast, the virtual Click() still dispatches to RadTreeNode's override,
			// including the navigate and span rules.
			HtmlControl node = (HtmlControl)this.FindNodeByText(nodeText);

			if (node == null)
			{
				throw new ArgumentException("Unable to find node by text '" + nodeText + "'!");
			}

			node.Click();
		}

		/// <summary>
		/// Get into edit mode on the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find and edit the node with the specified text.
		/// treeView.EditNodeByText("child2_2");
		/// </code>
		/// </example>
		public void EditNodeByText(string nodeText)
		{
			RadTreeNode node = this.FindNodeByText(nodeText);

			if (node == null)
			{
				throw new ArgumentException("Unable to find node by text '" + nodeText + "'!");
			}

			node.EditNode();
		}

		/// <summary>
		/// Fire the context menu of the node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find the node with the specified text and fire its context menu.
		/// treeView.ShowContextMenuForNode("child2_2");
		/// </code>
		/// </example>
		public void ShowContextMenuForNode(string nodeText)
		{
			RadTreeNode node = this.FindNodeByText(nodeText);

			if (node == null)
			{
				throw new ArgumentException("Unable to find node by text '" + nodeText + "'!");
			}

			node.ShowContextMenu();
		}

		/// <summary>
		/// Navigate to node with nodeText text.
		/// </summary>
		/// <param name="nodeText">The text of the node.</param>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Find and navigate to the node with the specified text.
		/// treeView.NavigateNodeByText("child2_2");
		/// </code>
		/// </example>
		public void NavigateNodeByText(string nodeText)
		{
			RadTreeNode node = this.FindNodeByText(nodeText);

			if (node == null)
			{
				throw new ArgumentException("Unable to find node by text '" + nodeText + "'!");
			}

			node.Navigate();
		}

		/// <summary>
		/// Unselect all nodes in the RadTreeView.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// // Unselect all the nodes.
		/// treeView.UnselectAllNodes();
		/// </code>
		/// </example>
		public void UnselectAllNodes()
		{
			// Done in one client call, without visiting each node.
			CallMethod("unselectAllNodes()");
		}
		#endregion

		/// <summary>
		/// Flattens the hierarchy of the RadTreeView. If you are creating a locator, you must call this 
		/// or allNodes() or findNodeByText() first.
		/// </summary>
		public void InitializeNodes()
		{
			// The list is requested only for its side effect of building the client's flat node
			// list. The return value is discarded.
			CallMethod("get_allNodes()");
		}

		#region Private Helpers

		/// <summary>
		/// Initializes the locator expression used to find the tree view.
		/// </summary>
		/// <remarks>
		/// We use the explicit locator property with our own locator as to
		/// not depend on ID/Name as defaults. We can also make searching quicker
		/// with our own locator
		/// </remarks>
		private void InitializeTreeViewLocator()
		{
			// Matches div elements whose class contains "RadTreeView RadTreeView". Depending on
			// the class order, a div carrying the class only once may not match.
			expressionList = new HtmlFindExpression("class=~RadTreeView RadTreeView",
				"TagName=div");
		}

		/// <summary>
		/// Escapes a value so it can be placed inside a single-quoted script string.
		/// </summary>
		private static string EscapeScriptString(string value)
		{
			if (value == null)
			{
				return value;
			}

			// Same escaping as in RadTreeNode. The backslash must be replaced first, and null is
			// returned unchanged.
			return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		#endregion
	}
}
