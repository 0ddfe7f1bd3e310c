using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Wraps one node of the tree widget; the node is an li element whose class contains rtLI.
	/// State is read and written through the client-side node object, while clicks and drags go to
	/// the rendered child elements found in AssignElement.
	/// </summary>
	public class RadTreeNode : HtmlContainerControl
	{
		#region Private variables

		/// <summary>
		/// Built once in the constructor and returned by LocatorExpression, so every RadTreeNode is
		/// located by class and tag rather than by ID or Name.
		/// </summary>
		private HtmlFindExpression expressionList;
		/// <summary>
		/// Set only in AssignElement when the control validates. Until then ClientSideLocator
		/// formats a null ID into the script.
		/// </summary>
		private String treeViewId;
		/// <summary>
		/// Each element reference below is captured once per AssignElement. If the page re-renders
		/// the node, they refer to the old elements until the node is assigned again.
		/// </summary>
		private HtmlSpan triStateCheckBox;
		private HtmlSpan plusSign;
		private HtmlInputCheckBox checkBox;
		private HtmlAnchor linkElement;
		private HtmlContainerControl textElement;
		/// <summary>
		/// Lazily filled cache of descendant nodes. AssignElement resets it to null, so it is
		/// rebuilt for each newly assigned element.
		/// </summary>
		private IList<RadTreeNode> nodeList;

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the RadTreeNode class.
		/// </summary>
		public RadTreeNode()
			: base()
		{
			// The locator must exist before any search, so both constructors build it.
			InitializeTreeNodeLocator();
		}

		/// <summary>
		/// Initializes a new instance of the RadTreeNode class with the specified element.
		/// </summary>
		/// <param name="element">The element to be associated with the control.</param>
		/// <exception cref="ArgumentNullException">Thrown when an argument passed as null or with a 
		/// null value where the argument is null if they do not resolve to a valid value.</exception>
		/// <exception cref="ArgumentException">Thrown when an argument passed does not resolve to a valid
		/// value.</exception>
		public RadTreeNode(Element element)
			: base(element)
		{
			InitializeTreeNodeLocator();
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
		/// Example: 'treeNode.ClientSideLocator' would yield a result such as --> $find('RadTreeView1')._extractItemFromDomElement(...).
		/// The client-side locator can be used when needing to create expression statements to perform an event, apply a property, or
		/// call a method to the corresponding element.
		/// </remarks>
		public override String ClientSideLocator
		{
			// The script resolves the tree with $find by its ID, then asks it for the item object
			// that belongs to this node's DOM element. Every CallMethod on a node goes through
			// this expression, so it depends on treeViewId having been set.
			get
			{
				return String.Format("$find('{0}')._extractItemFromDomElement({1})", treeViewId, GetElementByTagNameClientSideLocator);
			}
		}


		/// <summary>
		/// The LocatorExpression provides a way you can directly assign a locator expression. Other
		/// properties are exposed as well that will try to make this easier on you such as Id, Name,
		/// Caption, etc. With these properties you do not have to be aware of any locator expression.
		/// In the LocatorExpression you simply list your properties in the order you want the expression.
		/// Example1:
		/// textArea.LocatorExpression.Properties = "id=helloworld,name=none";
		/// Example2:
		/// textArea.LocatorExpression.Properties = "tagname=textarea,rows=3";
		/// This property is returned as a IFindExpression which has other uses and helper methods on it.
		/// </summary>
		public override ArtOfTest.Common.IFindExpression LocatorExpression
		{
			get { return expressionList; }
		}

		/// <summary>
		/// Gets or sets the URL the node will navigate to upon clicking it.
		/// </summary>
		/// <value>The URL the node will navigate to upon clicking it.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Change the node's URL
		/// node.NavigateUrl = "somepage.aspx";
		/// </code>
		/// </example>
		public String NavigateUrl
		{
			get { return CallMethod<String>("get_navigateUrl()"); }
			// The value goes inside a single-quoted script literal, so it is escaped first. A
			// quote or newline left unescaped would end the literal or break the statement.
			set { CallMethod<String>(String.Format("set_navigateUrl('{0}')", EscapeScriptString(value))); }
		}

		/// <summary>
		/// Gets whether the node will navigate upon clicking it.
		/// </summary>
		/// <value>A value indicating whether the node will navigate upon clicking it.</value>
		public Boolean ShouldNavigate
		{
			// "#" is treated the same as an empty or missing URL, meaning the node does not
			// navigate. The getter runs a client call for each comparison, so it reaches the page
			// twice.
			get { return (this.NavigateUrl != "#") && !String.IsNullOrEmpty(this.NavigateUrl); }
		}

		/// <summary>
		/// Gets or sets whether the node is expanded.
		/// </summary>
		/// <value>A value indicating whether the node is expanded.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Expand the node
		/// node.Expanded = true;
		/// </code>
		/// </example>
		public Boolean Expanded
		{
			get { return CallMethod<Boolean>("get_expanded()"); }
			// The boolean is written as an unquoted lowercase literal, so the script receives
			// a script boolean. The other boolean setters build the same form.
			set { CallMethod<Boolean>(String.Format("set_expanded({0})", value ? "true" : "false")); }
		}

		/// <summary>
		/// Gets or sets whether the node is selected.
		/// </summary>
		/// <value>A value indicating whether the node is selected.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Select the node
		/// node.Selected = true;
		/// </code>
		/// </example>
		public Boolean Selected
		{
			get { return CallMethod<Boolean>("get_selected()"); }
			set { CallMethod<Boolean>(String.Format("set_selected({0})", value ? "true" : "false")); }
		}

		/// <summary>
		/// Gets or sets whether the node is enabled.
		/// </summary>
		/// <value>A value indicating whether the node is enabled.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Enable the node
		/// node.Enabled = true;
		/// </code>
		/// </example>
		public Boolean Enabled
		{
			get { return CallMethod<Boolean>("get_enabled()"); }
			set { CallMethod<Boolean>(String.Format("set_enabled({0})", value ? "true" : "false")); }
		}

		/// <summary>
		/// Gets or sets whether the node is checked.
		/// </summary>
		/// <value>A value indicating whether the node is checked.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Check the node
		/// node.Checked = true;
		/// </code>
		/// </example>
		public Boolean Checked
		{
			get { return CallMethod<Boolean>("get_checked()"); }
			set { CallMethod<Boolean>(String.Format("set_checked({0})", value ? "true" : "false")); }
		}

		/// <summary>
		/// Gets or sets the text of the node.
		/// </summary>
		/// <value>The text of the node.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Get the text of the node
		/// string nodeText = node.Text;
		/// // Change the text of the node
		/// node.Text = "node_1_changed";
		/// </code>
		/// </example>
		public String Text
		{
			get { return CallMethod<String>("get_text()"); }
			set { CallMethod<String>(String.Format("set_text('{0}')", EscapeScriptString(value))); }
		}

		/// <summary>
		/// Gets whether the node value associated with the node.
		/// </summary>
		/// <value>The value associated with the node.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Get the node's value
		/// string nodeValue = node.NodeValue;
		/// </code>
		/// </example>
		public String NodeValue
		{
			get { return CallMethod<String>("get_value()"); }
		}

		/// <summary>
		/// Gets or sets the category of the node.
		/// </summary>
		/// <value>The category of the node.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Get the node's category
		/// string nodeCategory = node.Category;
		/// // Set the node's category
		/// node.Category = "nodeCategoryChanged";
		/// </code>
		/// </example>
		public String Category
		{
			get { return CallMethod<String>("get_category()"); }
			set { CallMethod<String>(String.Format("set_category('{0}')", EscapeScriptString(value))); }
		}
		/// <summary>
		/// Gets the nodes under this node.
		/// </summary>
		/// <value>A list of the nodes under this node.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Return all the nodes underneath "node_1"
		/// IList<RadTreeNode> nodes = node.Nodes;
		/// </code>
		/// </example>
		public IList<RadTreeNode> Nodes
		{
			get
			{
				// The list is built on first access and not refreshed afterwards. Nodes added or
				// removed on the page later stay invisible until AssignElement runs again.
				if (nodeList == null)
				{
					// AllControls searches from this node's element and returns the node itself
					// first, followed by every descendant at any depth, so the list is more than
					// the direct children.
					nodeList = new List<RadTreeNode>(Find.AllControls<RadTreeNode>());
					// Drops the first match, which is this node. A node with no children gives a
					// one-item list that becomes empty here. If the search returned nothing,
					// RemoveAt(0) would throw.
					nodeList.RemoveAt(0);
				}

				return nodeList;
			}
		}

		/// <summary>
		/// Gets whether the node has any child nodes.
		/// </summary>
		/// <value>A value indicating whether the node has any child nodes.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// Assert.IsTrue(node.HasChildren);
		/// </code>
		/// </example>
		public Boolean HasChildren
		{
			// Counts all cached descendants. It is true exactly when at least one descendant
			// exists.
			get { return Nodes.Count > 0; }
		}

		/// <summary>
		/// Gets whether the node is expandable.
		/// </summary>
		/// <value>A value indicating whether the node is expandable.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// Assert.IsTrue(node.Expandable);
		/// 
		/// /// If it is true, we may want to see if it is Expanded or Collapsed
		/// if(node.Expandable == true)
		/// {
		///     if(node.Expanded == true)
		///     {
		///         node.Collapse();
		///     }
		///     else
		///     {
		///         node.Expand();
		///     }
		/// }
		/// </code>
		/// </example>
		public Boolean Expandable
		{
			get
			{
				// The result is stored in plusSign as a side effect, and each read searches the
				// page again. Any element under the node whose class contains rtPlus counts,
				// including one inside a child node.
				plusSign = Find.ByAttributes<HtmlSpan>("class=~rtPlus");
				return (plusSign != null);
			}
		}

		/// <summary>
		/// Gets the parent node of this node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Get the parent of node_1
		/// RadTreeNode parentNode = node.ParentNode;
		/// </code>
		/// </example>
		public RadTreeNode ParentNode
		{
			get
			{
				// Nodes at level 0 are roots and have no parent node, so null is returned for
				// them. For every other level the nearest enclosing RadTreeNode is taken.
				if (this.Level != 0)
					return Parent<RadTreeNode>();
				else
					return null;
			}
		}

		/// <summary>
		/// Gets whether the whether the node has a context menu.
		/// </summary>
		/// <value>A value indicating whether the node has a context menu.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Determine if the node has a context menu by searching for the 
		/// // context menu's ID
		/// Boolean hasContextMenu = node.HasContextMenu;
		/// </code>
		/// </example>
		public Boolean HasContextMenu
		{
			// The explicit null argument passed to CallMethod is kept as written. When no menu ID
			// comes back, null or empty is read as "no context menu".
			get { return !String.IsNullOrEmpty(CallMethod<String>("get_contextMenu().get_id()", null)); }
		}

		/// <summary>
		/// Gets whether the node's context menu is shown. <br/>
		/// Returns false if the node does not have a context menu.
		/// </summary>
		/// <value>A value indicating whether the node's context menu is shown.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// if (!node.ContextMenuShown)
		/// {
		///    node.ShowContextMenu();
		/// }
		/// </code>
		/// </example>
		public Boolean ContextMenuShown
		{
			get
			{
				// Checking HasContextMenu first prevents reading _shown on a menu that does not
				// exist.
				if (!HasContextMenu)
				{
					return false;
				}

				return CallMethod<Boolean>("get_contextMenu()._shown");
			}
		}

		/// <summary>
		/// Gets or sets the target of the node.
		/// </summary>
		/// <value>The target of the node.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Get the node's target attribute
		/// string nodeTarget = node.Target;
		/// // Set the node's target attribute
		/// node.Target = "targetModified";
		/// </code>
		/// </example>
		public String Target
		{
			get { return CallMethod<String>("get_target()"); }
			set { CallMethod<String>(String.Format("set_target('{0}')", EscapeScriptString(value))); }
		}

		/// <summary>
		/// Gets or sets the tool tip for the node.
		/// </summary>
		/// <value>A value indicating the nodes tooltip.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Get the node's tool tip attribute
		/// String nodeToolTip = node.ToolTip;
		/// // Set the node's tool tip attribute
		/// node.ToolTip = "nodeToolTipChanged";
		/// </code>
		/// </example>
		public String ToolTip
		{
			get { return CallMethod<String>("get_toolTip()"); }
			set { CallMethod<String>(String.Format("set_toolTip('{0}')", EscapeScriptString(value))); }
		}

		/// <summary>
		/// Gets the level the node is in on the RadTreeView.
		/// </summary>
		/// <value>The level the node is in on the RadTreeNode.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Get the node's level
		/// int nodeLevel = node.Level;
		/// </code>
		/// </example>
		public Int32 Level
		{
			get { return CallMethod<Int32>("get_level()"); }
		}

		/// <summary>
		/// Gets the index of where the node is son on the RadTreeView.
		/// </summary>
		/// <value>The index of where the node is son on the RadTreeNode.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // get the index of where the node is son on the RadTreeView
		/// int nodeIndex = node.Index;
		/// </code>
		/// </example>
		public Int32 Index
		{
			get { return CallMethod<Int32>("get_index()"); }
		}

		/// <summary>
		/// Gets the hierarchical index of the node.
		/// </summary>
		/// <value>The hierarchical index of the node.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node1" });
		/// // Return the hierarchical index of the node
		/// String hierarchalIndex = node.HierarchicalIndex;
		/// </code>
		/// </example>
		public String HierarchicalIndex
		{
			get { return CallMethod<String>("_getHierarchicalIndex()"); }
		}

		/// <summary>
		/// Gets or sets the ID of the context menu associated with the node.
		/// </summary>
		/// <value>The ID of the context menu associated with the node.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Return the ID of the context menu that is associated with the node
		/// String contextMenuId = node.ContextMenuId;
		/// </code>
		/// </example>
		public String ContextMenuId
		{
			get { return CallMethod<String>("get_contextMenuID()"); }
			set { CallMethod<String>(String.Format("set_contextMenuID('{0}')", EscapeScriptString(value))); }
		}

		/// <summary>
		/// Gets or sets whether the node is in a postback mode.
		/// </summary>
		/// <value>A value indicating whether the node is in a postback mode.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Return whether the node is in a postback mode
		/// Boolean nodeInPostBackMode = node.PostBack;
		/// // Set the node to be in postback mode
		/// node.PostBack = true;
		/// </code>
		/// </example>
		public Boolean PostBack
		{
			get { return CallMethod<Boolean>("get_postBack()"); }
			set { CallMethod<Boolean>(String.Format("set_postBack({0})", value ? "true" : "false")); }
		}

		/// <summary>
		/// Gets whether the node is visible to the user.
		/// </summary>
		/// <value>A value indicating whether the node is visible to the user.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Is the node visible to the end user
		/// if(node.Visible == true)
		/// {
		/// node.Check();
		/// }
		/// </code>
		/// </example>
		public Boolean Visible
		{
			get { return this.IsVisible(); }
		}

		/// <summary>
		/// Gets whether the node has a check box.
		/// </summary>
		/// <value>A value indicating whether the node has a check box.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Does the node have a CheckBox
		/// if(node.Checkable == true)
		/// {
		/// node.Check();
		/// }
		/// </code>
		/// </example>
		public Boolean Checkable
		{
			// True when AssignElement found either a plain check box or a tri-state span. The
			// answer is fixed at assignment time, so it is not a live query.
			get { return checkBox != null || triStateCheckBox != null; }
		}

		/// <summary>
		/// Gets whether the node is in edit mode.
		/// </summary>
		/// <value>A value indicating whether the node is in edit mode.</value>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Is the node in edit mode at this time?
		/// if(node.IsInEditMode == true)
		/// {
		/// node.EditNode();
		/// }
		/// </code>
		/// </example>
		public Boolean IsInEditMode
		{
			get
			{
				return (this.EditInputElement != null);
			}
		}

		/// <summary>
		/// Gets the element corrsponding to &lt;input&gt; if the node is in edit mode.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// if(node.IsInEditMode == true)
		/// {
		///    Element input = node.EditInputElement;
		/// }
		/// </code>
		/// </example>
		public Element EditInputElement
		{
			get
			{
				// textElement is null before a successful AssignElement, and also when no rtIn
				// container was found. In both cases the node reports that it is not in edit mode.
				if (textElement == null)
				{
					return null;
				}

				// While editing, the text container holds an input element, and only the first one
				// is returned. The search is run twice when an input exists.
				if (textElement.Find.AllByTagName("input").Count > 0)
				{
					return textElement.Find.AllByTagName("input")[0];
				}

				return null;
			}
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

			// The caches are reset and the element references captured only when the assigned
			// element is a valid node. Otherwise the previous values are kept.
			if (ValidateControl())
			{
				// Clears the Nodes cache so it is built again for the new element.
				nodeList = null;

				// Needs an enclosing RadTreeView. Its ID is what ClientSideLocator passes to
				// $find.
				treeViewId = Parent<RadTreeView>().ID;

				checkBox = Find.ByAttributes<HtmlInputCheckBox>("class=rtChk");
				// "~hecked" matches the class by substring, so class names such as Checked and
				// Unchecked both match.
				triStateCheckBox = Find.ByAttributes<HtmlSpan>("class=~hecked");
				// The same rtIn class is looked up as an anchor, which Navigate clicks, and as a
				// generic container, which EditInputElement searches. Either lookup may come back
				// null.
				linkElement = Find.ByAttributes<HtmlAnchor>("class=rtIn");
				textElement = Find.ByAttributes<HtmlContainerControl>("class=rtIn");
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
		/// Find a node by its text.
		/// </summary>
		/// <param name="nodeText">The nodes text.</param>
		/// <returns>A RadTreeNode if a node with the text of nodeText is found; otherwise, null.</returns>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// 
		/// // Find the node that has the text of 'child2_2'
		/// RadTreeNode node = treeView.FindNodeByText("child2_2");
		/// </code>
		/// </example>
		public RadTreeNode FindNodeByText(String nodeText)
		{
			// Searches only within this node's subtree, comparing Text exactly and
			// case-sensitively. Every candidate costs one client call, and the first match in
			// search order wins.
			return FindNode(delegate(RadTreeNode node) { return node.Text == nodeText; });
		}

		/// <summary>
		/// Find a node by its value.
		/// </summary>
		/// <param name="nodeValue">The node's value.</param>
		/// <returns>A RadTreeNode if a node with the value of nodeValue is found; otherwise, null.</returns>
		/// <example>
		/// <code>
		/// RadTreeNode RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// 
		/// // Find the node with the value 'val2_2'
		/// RadTreeNode node = treeView.FindNodeByValue("val2_2");
		/// </code>
		/// </example>
		public RadTreeNode FindNodeByValue(String nodeValue)
		{
			return FindNode(delegate(RadTreeNode node) { return node.NodeValue == nodeValue; });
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
			// All matches are collected before the first is taken, so the whole subtree is
			// evaluated even when an early node matches.
			IList<RadTreeNode> nodes = FindNodes(predicate);

			if (nodes.Count > 0)
				return nodes[0];
			else
				return null;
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
			// The tree's client-side node list is initialised before searching, because the node
			// locators depend on it.
			Parent<RadTreeView>().InitializeNodes();

			// The result is copied into a new list, so later changes on the page do not change it.
			return new List<RadTreeNode>(this.Find.AllByCustom<RadTreeNode>(predicate));
		}

		#region Node Actions

		/// <summary>
		/// Expands the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Expand the node
		/// node.Expand();
		/// </code>
		/// </example>
		public void Expand()
		{
			// Only calls expand when the node is collapsed, so calling it repeatedly has no
			// further effect. Toggle does not make this check.
			if (!Expanded)
			{
				CallMethod("expand()");
			}
		}

		/// <summary>
		/// Collapses the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Collapse the node
		/// node.Collapse();
		/// </code>
		/// </example>
		public void Collapse()
		{
			if (Expanded)
			{
				CallMethod("collapse()");
			}
		}

		/// <summary>
		/// Expands or collapses the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Change the expanded state of the node
		/// node.Toggle();
		/// </code>
		/// </example>
		public void Toggle()
		{
			CallMethod("toggle()");
		}

		/// <summary>
		/// Hightlights the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Hightlight the node
		/// node.Highlight();
		/// </code>
		/// </example>
		public void Highlight()
		{
			CallMethod("highlight()");
		}

		/// <summary>
		/// Removes the highlight from the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Unhightlight the node
		/// node.UNHighlight();
		/// </code>
		/// </example>
		public void UNHighlight()
		{
			CallMethod("unhighlight()");
		}

		/// <summary>
		/// Selects the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Select the node
		/// node.Select();
		/// </code>
		/// </example>
		public void Select()
		{
			CallMethod("select()");
		}

		/// <summary>
		/// Deselects the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Unselect the node
		/// node.Unselect();
		/// </code>
		/// </example>
		public void Unselect()
		{
			CallMethod("unselect()");
		}

		/// <summary>
		/// Enables the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Enable the node
		/// node.Enable();
		/// </code>
		/// </example>
		public void Enable()
		{
			CallMethod("enable()");
		}

		/// <summary>
		/// Disables the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Disable the node
		/// node.Disable();
		/// </code>
		/// </example>
		public void Disable()
		{
			CallMethod("disable()");
		}

		/// <summary>
		/// Checks the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Check the node
		/// node.Check();
		/// </code>
		/// </example>
		public void Check()
		{
			// Reads the checked state first, so Check and Uncheck run at most one client call
			// besides the read.
			if (!Checked)
			{
				CallMethod("check()");
			}
		}

		/// <summary>
		/// Unchecks the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // UnCheck the node
		/// node.Uncheck();
		/// </code>
		/// </example>
		public void Uncheck()
		{
			if (Checked)
			{
				CallMethod("uncheck()");
			}
		}

		/// <summary>
		/// Clicks the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Click the node
		/// node.Click();
		/// </code>
		/// </example>
		public override void Click()
		{
			// A node with a URL is followed through its link. Without one, the rtIn span is
			// clicked, and if there is no span, the whole li element is clicked.
			if (this.ShouldNavigate)
			{
				this.Navigate();
				return;
			}

			HtmlSpan span = Find.ByAttributes<HtmlSpan>("class=~rtIn");
			if (span != null)
			{
				span.Click();
				return;
			}

			base.Click();
		}

		/// <summary>
		/// Clicks the node. <br/>
		/// If the node will close after the click, set isClosing to true.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Click the node with isClosing set
		/// node.Click(true);
		/// </code>
		/// </example>
		/// <param name="isClosing">If the opened element will close on this click, set this to true.</param>
		public override void Click(bool isClosing)
		{
			// Unlike Click(), this overload does not try the rtIn span. A node without a URL
			// clicks the li element itself.
			if (this.ShouldNavigate)
			{
				this.Navigate();
				return;
			}

			base.Click(isClosing);
		}

		/// <summary>
		/// Clicks the node's link, navigating to its URL. <br/>
		/// Throws an InvalidOperationException when the node has no URL to navigate to.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Click the node's link
		/// node.Navigate();
		/// </code>
		/// </example>
		public void Navigate()
		{
			if (this.ShouldNavigate)
			{
				// linkElement comes from AssignElement. If no rtIn anchor was found, this call
				// fails even though ShouldNavigate is true.
				linkElement.Click();
			}
			else
			{
				// Throws when NavigateUrl is null, empty or "#".
				throw new InvalidOperationException("Cannot navigate -- NavigateURL is not set!");
			}
		}

		/// <summary>
		/// Fires the context menu attached to the node.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// //Fire the context menu attached to the node
		/// node.ShowContextMenu();
		/// </code>
		/// </example>
		public void ShowContextMenu()
		{
			if (!ContextMenuShown)
			{
				HtmlSpan nodeLink = Find.ByAttributes<HtmlSpan>("class=~rtIn");
				// Right-clicks the centre of the text span in desktop coordinates. For example, a
				// span at (100, 40) that is 60 by 20 pixels is clicked at (130, 50). The integer
				// halves drop any odd pixel, and each coordinate reads the rectangle again.
				Point linkCenter = new Point(nodeLink.GetRectangle().X + nodeLink.GetRectangle().Width / 2,
					nodeLink.GetRectangle().Y + nodeLink.GetRectangle().Height / 2);
				// This is a real desktop mouse click, not a script event, so the browser window
				// must be visible for it to land.
				Manager.Current.Desktop.Mouse.Click(MouseClickType.RightClick, linkCenter);
			}
		}

		#endregion

		#region Other Actions

		/// <summary>
		/// Drags the node by offsetX, offsetY. <br/>
		/// There is not always a "good" place to drag a node, but this action will hit most.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Drag the node using relative coordinates
		/// node.DragAndDropWithOffset(20, 40);
		/// </code>
		/// </example>
		/// <param name="offsetX">The number of pixels to move horizontally.</param>
		/// <param name="offsetY">The number of pixels to move vertically.</param>
		public void DragAndDropWithOffset(int offsetX, int offsetY)
		{
			// The drag source first gets a scripted mousedown on its text span, and only then is
			// the drag performed.
			InvokeMouseDownOnDrag();
			this.DragTo(offsetX, offsetY);
		}

		/// <summary>
		/// Drags the node to destination. <br/>
		/// There is not always a "good" place to drag a node, but this action will hit most.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Drag the node to the destination
		/// node.DragAndDropTo(dest);
		/// </code>
		/// </example>
		/// <param name="destination">An HtmlControl representing the destination to drag the node to.</param>
		public void DragAndDropTo(HtmlControl destination)
		{
			InvokeMouseDownOnDrag();
			this.DragTo(destination);
		}

		/// <summary>
		/// Drags the node to destination. <br/>
		/// There is not always a "good" place to drag a node, but this action will hit most.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node1 = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// RadTreeNode node2 = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_2" });
		/// // Drag the node to the destination
		/// node1.DragAndDropTo(node2);
		/// </code>
		/// </example>
		/// <param name="node">A RadTreeNode representing the destination to drag the node to.</param>
		public void DragAndDropTo(RadTreeNode node)
		{
			InvokeMouseDownOnDrag();
			// The drop target is the destination node's text span, not its whole li element.
			this.DragTo(node.Find.ByAttributes<HtmlSpan>("class=~rtIn"));
		}

		private void InvokeMouseDownOnDrag()
		{
			// Uses the first rtIn element inside this node. Its class must contain rtIn, and it is
			// treated as a span.
			Find.ByAttributes("class=~rtIn").As<HtmlSpan>().InvokeEvent(ScriptEventType.OnMouseDown);
		}

		#endregion

		#region Node Edit Actions
		private void StartEdit()
		{
			CallMethod("startEdit()");
		}

		private void EndEdit()
		{
			CallMethod("endEdit()");
		}

		/// <summary>
		/// Begins edit the node, if possible.
		/// </summary>
		/// <example>
		/// <code>
		/// RadTreeView treeView = new RadTreeView();
		/// treeView.Actions.Navigate();
		/// RadTreeNode node = treeView.FindNode(delegate(RadTreeNode node) { return node.Text == "node_1" });
		/// // Start edit on the node
		/// node.EditNode();
		/// </code>
		/// </example>
		public void EditNode()
		{
			// Only asks the client to begin editing. Nothing here checks whether editing is
			// allowed, so IsInEditMode is the way to confirm it took effect.
			StartEdit();
		}

		#endregion

		#region Private Helpers

		/// <summary>
		/// Initializes the locator expression used to find tree nodes.
		/// </summary>
		/// <remarks>
		/// We use the explicit locator property with our own locator as to
		/// not depend on ID/Name as defaults. We can also make searching quicker
		/// with our own locator
		/// </remarks>
		private void InitializeTreeNodeLocator()
		{
			// Matches li elements whose class contains rtLI. Because this is a substring match,
			// other classes containing rtLI also match.
			expressionList = new HtmlFindExpression("class=~rtLI",
				"TagName=li");
		}

		/// <summary>
		/// Escapes a value so it can be placed inside a single-quoted script string.
		/// </summary>
		private static String EscapeScriptString(String value)
		{
			// Null passes through unchanged. String.Format then writes it as an empty literal.
			if (value == null)
			{
				return value;
			}

			// Backslash is escaped first. If it were done later, the backslashes added for quotes
			// and newlines would be doubled. For example, a'b becomes a\'b.
			return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		#endregion
	}
}
