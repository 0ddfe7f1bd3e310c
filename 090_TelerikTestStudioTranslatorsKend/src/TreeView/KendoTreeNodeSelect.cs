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
    /// This descriptor defines the action of invoking "KendoTreeNode Select" on a "KendoTreeNode" Html object.
    /// </summary>
    /// <remarks> The following actions are available as methods on KendoTreeNode control: Select.
    /// </remarks>
    [Serializable]
    [DataContract(Name = "KendoTreeNodeSelect")]
    public class KendoTreeNodeSelect : KendoUIAction
    {

        /// <summary>
        /// Text of the node when recorded; it is for display only and is not used to locate the
        /// node.
        /// </summary>
        private string text;

        /// <summary>
        /// Constructs the action descriptor using the provided html element:
        /// </summary>
        public KendoTreeNodeSelect(Element nodeElement, string nodeText) : base("KendoTreeNode", nodeElement)
        {
            // Stored without checking, so a null text gives empty quotes in the description.
            this.text = nodeText;
            // Maps the control name to the tree node type for playback and code generation.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode));
        }

        /// <summary>
        /// Parameterless constructor is required for deserialization of descriptors.
        /// </summary>
        public KendoTreeNodeSelect() : base() { }

        /// <summary>
        /// The serialized name "NodeText" has to stay unchanged so saved steps keep loading.
        /// </summary>
        [DataMemberAttribute(Name = "NodeText")]
        [DataDrivenAttribute()]
        [Category("Behavior")]
        [Description("The text of the node: available for vizualization only")]
        public string NodeText
        {
            get 
            { 
                return this.text; 
            }
            set
            {
                // Notifies listeners so the description shown for the step updates after an edit.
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
                // Example description: ": 'Item 1' node select."
                return String.Format(": \'{0}\' node select.", NodeText); 
            }
        }

        /// <summary>
        /// Executes the specified action on the element referenced in this action.
        /// </summary>
        public override void Execute(Browser browser)
        {
            var kendoNode = ControlElement.As<KendoTreeNode>();
            // Selects through the control API instead of replaying the click on the text element.
            kendoNode.Select();
        }

        /// <summary>
        /// Generates code for this action in both C# and VB.NET (based on the settings in the new project dialog).
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // Generates a Select call on the element resolved as a tree node.
            base.InvokeMethod("KendoTreeNode", typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode), true, "Select");
        }
    }
}
