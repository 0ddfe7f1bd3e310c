using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.KendoUI.Common;
namespace Telerik.TestStudio.Translators.KendoUI.TreeView
{
    /// <summary>
    /// This descriptor defines the action of invoking "KendoTreeNode Expand" on a "KendoTreeNode" Html object.
    /// </summary>
    /// <remarks> The following actions are available as methods on KendoTreeNode control: Expand.
    /// </remarks>
    [Serializable]
    [DataContract(Name = "KendoTreeNodeExpand")]
    public class KendoTreeNodeExpand : KendoUIAction
    {

        /// <summary>
        /// Text of the node when recorded; it is used only in the step description and never to
        /// find the node.
        /// </summary>
        private string text;

        /// <summary>
        /// Constructs the action descriptor using the provided html element:
        /// </summary>
        public KendoTreeNodeExpand(Element nodeElement, string nodeText) : base("KendoTreeNode", nodeElement)
        {
            // A null text is kept as is and shows as empty quotes in the description.
            this.text = nodeText;
            // Maps the control name to the tree node type so playback and code generation treat
            // the element as a tree node.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode));
        }

        /// <summary>
        /// Parameterless constructor is required for deserialization of descriptors.
        /// </summary>
        public KendoTreeNodeExpand() : base() { }

        /// <summary>
        /// The data member name "NodeText" is part of the saved format and must stay stable.
        /// </summary>
        [Category("Behavior")]
        [Description("The text of the node: available for vizualization only")]
        [DataMemberAttribute(Name = "NodeText")]
        [DataDrivenAttribute()]
        public string NodeText
        {
            get
            { 
                return this.text; 
            }
            set
            {
                // Raising the change lets the designer redraw the step description after an edit.
                this.text = value;
                this.OnPropertyChanged("NodeText");
            }
        }

        /// <summary>
        /// Provides a description for this action.
        /// </summary>
        protected override string Description
        {
            get 
            { 
                // Example description: ": 'Item 1' node expand."
                return String.Format(": \'{0}\' node expand.", NodeText); 
            }
        }

        /// <summary>
        /// Executes the specified action on the element referenced in this action.
        /// </summary>
        public override void Execute(Browser browser)
        {
            // Expands through the control API rather than replaying the plus icon click.
            var kendoNode = ControlElement.As<KendoTreeNode>();
            kendoNode.Expand();
        }

        /// <summary>
        /// Generates code for this action in both C# and VB.NET (based on the settings in the new project dialog).
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The control name passed here must match the one given to the base constructor, or
            // the generated code refers to a different element.
            base.InvokeMethod("KendoTreeNode", typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode), true, "Expand");
        }
    }
}
