/*
 * Verifies that a tree node is, or is not, in one state: enabled, checked, expanded, selected or
 * visible. Verify reads the matching flag from the node control and throws a verification
 * exception on mismatch. ToCode emits an equivalent check. Editing Text after it already held a
 * value re-targets the descriptor to the node with the new text. Both constructors register the
 * tree node control type.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadTreeView
{
	[Serializable]
	[DataContract(Name = "RadTreeNodeStateVerificationDescriptor")]
	[RuleEditor("TreeNode State", typeof(TreeNodeStateVerificationRuleEditor))]	
	public class RadTreeNodeStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		private string text;
		private TreeNodeState nodeState;

		public RadTreeNodeStateVerificationDescriptor()
			: base()
		{
			TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeNodeHtmlControl));
		}

		public RadTreeNodeStateVerificationDescriptor(Element node, TreeNodeState state, bool value, string text)
			: base("RadTreeNode", node)
		{
			nodeState = state;
			// A true value means the state must hold. False means it must not.
			IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
			this.text = text;

			TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeNodeHtmlControl));
		}

		[Description("Gets or sets the node text to verify.")]
		[Category("Behavior")]
		[ReadOnly(true)]
		[DataDriven]
		[DataMember(Name = "Text")]
		public string Text
		{
			get { return text; }
			set
			{
				string oldString = this.text;
				this.text = value;

				// Relocation runs only when a non-empty old text is replaced by a different one.
				// Setting the first value, or the same value, just raises the change.
				OnPropertyChanged("Text", !string.IsNullOrEmpty(oldString) && oldString != this.text);
			}
		}

		[Description("The tree node state.")]
		[Category("Behavior")]
		[DataMember(Name = "State")]
		public TreeNodeState State
		{
			get { return nodeState; }
			set
			{
				nodeState = value;
				OnPropertyChanged("State");
			}
		}

		protected override string Description
		{
			get { return string.Format("'{0}' {1} '{2}'", Text, (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", State.ToString()); }
		}

		public override void Verify(Browser targetBrowser)
		{
			RadTreeNodeHtmlControl node = ControlElement.As<RadTreeNodeHtmlControl>();
			bool stateBool = false;

			// A state outside these five cases leaves stateBool false.
			switch (State)
			{
				case TreeNodeState.Enabled: stateBool = node.Enabled; break;
				case TreeNodeState.Checked: stateBool = node.Checked; break;
				case TreeNodeState.Expanded: stateBool = node.Expanded; break;
				case TreeNodeState.Selected: stateBool = node.Selected; break;
				case TreeNodeState.Visible: stateBool = node.Visible; break;
			}

			bool expected = ((IsOrIsNot == SimpleBooleanLogic.Is) ? true : false);

			if (stateBool != expected)
			{
				string message = string.Format("RadTreeNode '{0}' state '{1}' verification failed", this.Text, this.State);

				// The message, expected value and actual value are given to the exception as text,
				// for example "True" and "False".
				throw new VerificationException(targetBrowser, this, message, expected.ToString(), stateBool.ToString());
			}
		}

		/// <summary>
		/// Offers the expanded, checked and selected quick tasks when the rule is edited.
		/// </summary>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[]
			{
				new NodeExpandedQuickTask(),
				new NodeCheckedQuickTask(),
				new NodeSelectedQuickTask()
			};
		}

		public override void ToCode()
		{
			base.ToCode();

			string message = string.Format("RadTreeNode '{0}' state '{1}' verification failed", this.Text, this.State);

			ToCode(message, typeof(RadTreeNodeHtmlControl), State.ToString(), IsOrIsNot == SimpleBooleanLogic.Is);
		}

		public void UpdateElement(string newNodeText)
		{
			RadTreeNodeHtmlControl currentNode = ControlElement.As<RadTreeNodeHtmlControl>();
			// A root-level node (Level 0) searches the whole tree view for the new text; a deeper
			// node searches its parent node. The found node's element becomes the new target.
			RadTreeNodeHtmlControl node = currentNode.Level == 0 ? currentNode.Parent<RadTreeViewHtmlControl>().FindNodeByText(newNodeText) : currentNode.Parent<RadTreeNodeHtmlControl>().FindNodeByText(newNodeText);

			ControlElement = node.BaseElement;
		}

		/// <summary>
		/// Always raises the base change notification; relocation happens only for "Text" with
		/// elementChange set.
		/// </summary>
		private void OnPropertyChanged(string propertyName, bool elementChange)
		{
			base.OnPropertyChanged(propertyName);

			if ("Text".Equals(propertyName) && elementChange)
				UpdateElement(this.Text);
		}
	}
}
