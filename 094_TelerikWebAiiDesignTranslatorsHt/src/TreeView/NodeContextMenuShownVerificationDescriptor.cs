/*
 * Checks whether a RadTreeNode's context menu is shown, as a yes/no step. ExtractData reads the
 * node's ContextMenuShown value into the value store under the key "ContextMenuShown". Verify
 * later reads that same key and compares it with the expected state derived from IsOrIsNot, so the
 * two key strings must stay identical. The node text is read only by Description and
 * FailureMessage.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// RadTreeNode context menu is displayed. Verifies wheather node context menu is opened.
    /// </summary>
    [ Serializable()]
    [ DataContract(Name="NodeContextMenuShownVerificationDescriptor" , Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView")]
    public class NodeContextMenuShownVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
		#region Fields
        /// <summary>
        /// Text of the checked node, used only in the description and failure message.
        /// </summary>
        string text;
        #endregion

		#region Constructors

		/// <summary>
		/// Leaves the node text null and registers no custom control type.
		/// </summary>
		public NodeContextMenuShownVerificationDescriptor ()
		{
		}

		public NodeContextMenuShownVerificationDescriptor (Element node, bool value, string text) : base ("RadTreeNode", node)
		{
			// true maps to Is and false to IsNot, so the expected state is set here and changes
			// only if IsOrIsNot is set again.
			this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
			this.text = text;

			// Registers RadTreeNode as the custom type of the control target, as the other tree
			// node descriptors in this namespace do.
			TargetsCustomControlTypes.Add (ControlName, typeof (RadTreeNode));
		}
		#endregion

 		[Description("Get or set the node text to validate."),
		ReadOnly(true),
		DataMember(Name="NodeText"),
		DataDriven,
		Category("Behavior")]
		public string NodeText
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
				// The name passed must match the property name for change listeners to react to
				// it.
				this.OnPropertyChanged("NodeText");
			}
		}
        
		#region VerificationDescriptor overrides
		/// <summary>Gets the descriptor's description.</summary>
		/// <remarks>This string is used to display the descriptor in GUI fields
		/// (such as the Test Editor and Execution Log).</remarks>
		protected override string Description
		{
			get
			{
				// An extraction step shows only the subject, without the Is or IsNot wording.
				if (this.StepType == AutomationDescriptorType.Extraction)
				{
					return string.Format("node '{0}' context menu shown state", this.NodeText);	
				}
				else
				{
					// Other step types include the expected state; for example, Is on node 'Root'
					// reads "node 'Root' context menu is shown".
					return string.Format("node '{0}' context menu {1} shown", this.NodeText, this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
				}
			}
		}

        protected override string FailureMessage
        {
            get
            {
                return string.Format("TreeNode '{0}' context menu shown verification failed", NodeText);                 
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			// The node's shown state is read at extraction time and stored for Verify, which does
			// no browser access of its own.
			bool actual = this.ControlElement.As<RadTreeNode>().ContextMenuShown;
			dataStore.Add("ContextMenuShown", actual);
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Expected is true only for Is; IsNot expects the menu to be closed.
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("ContextMenuShown");

            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ContextMenuShownQuickTask() };
        }

        // ----------- ToCode -----------

		/// <summary>Generate code that represents this descriptor.</summary>
		public override void ToCode()
		{
            // Passes the RadTreeNode property name ContextMenuShown, which the generated check
            // reads.
            ToCode(typeof(RadTreeNode), "ContextMenuShown");
		}
		#endregion

    }
}
