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
    /// This descriptor defines the action of invoking "KendoTreeNode Collapse" on a "KendoTreeNode" Html object.
    /// </summary>
    /// <remarks> The following actions are available as methods on KendoTreeNode control: Collapse.
    /// </remarks>
    [Serializable]
    [DataContract(Name = "KendoTreeNodeCollapse")]
    public class KendoTreeNodeCollapse : KendoUIAction
    {

        /// <summary>
        /// Text of the node when recorded; it feeds only the step description and plays no part in
        /// locating the node.
        /// </summary>
        private string text;

        /// <summary>
        /// Constructs the action descriptor using the provided html element:
        /// </summary>
        public KendoTreeNodeCollapse(Element nodeElement, string nodeText) : base("KendoTreeNode", nodeElement)
        {
            // The text is stored as given, so a null text shows as empty quotes in the
            // description.
            this.text = nodeText;
            // Registers the control type under the control name so the step and generated code
            // resolve the element as a tree node.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode));
        }

        /// <summary>
        /// Parameterless constructor is required for deserialization of descriptors.
        /// </summary>
        public KendoTreeNodeCollapse() : base() { }

        /// <summary>
        /// Serialized under "NodeText"; renaming this data member would stop saved steps from
        /// loading the value.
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
                // Change notification lets the property grid and step list refresh the description
                // after an edit.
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
                // Starts with a colon, presumably so the base class can put the control name in
                // front; the text shows in quotes, for example ": 'Item 1' node collapse."
                return String.Format(": \'{0}\' node collapse.", NodeText); 
            }

        }

        /// <summary>
        /// Executes the specified action on the element referenced in this action.
        /// </summary>
        public override void Execute(Browser browser)
        {
            // Calls the control's own collapse rather than replaying the original click, so
            // playback does not depend on the icon element.
            var kendoNode = ControlElement.As<KendoTreeNode>();
            kendoNode.Collapse();
        }

        /// <summary>
        /// Generates code for this action in both C# and VB.NET (based on the settings in the new project dialog).
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The generated code calls Collapse on the element as a tree node; "KendoTreeNode"
            // must match the name given to the base constructor.
            base.InvokeMethod("KendoTreeNode", typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode), true, "Collapse");
        }
    }
}
