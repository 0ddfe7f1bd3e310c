using System;
using System.ComponentModel;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Drag and drop to element action of rad tree node.
    /// </summary>
    [ Serializable()]
    [ DataContract(Name="DragAndDropToElement" , Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView")]
    public class DragAndDropToElement : RadControlAction
    {
        #region Fields
        string destinationNodeText;
        string sourceNodeText;
        #endregion

        #region Constructors

        /// <summary>
        /// The destination node's text doubles as its key in Targets. Two steps with the same
        /// destination text would collide on that key.
        /// </summary>
        public DragAndDropToElement(Element sourceNode, Element destinationNode, string text)
            : base("RadTreeNode", sourceNode)
        {
            this.destinationNodeText = text;
            // The source text is taken from the live element at record time, not from the caller.
            this.sourceNodeText = sourceNode.InnerText;

            // Execute takes this element as the target other than the source node, so editing
            // DestinationNodeText later does not lose it.
            Targets.Add(destinationNodeText, destinationNode);
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeNode));
        }

        /// <summary>
        /// Create a new DragAndDropToElement.
        /// </summary>
        public DragAndDropToElement()
        {
        }
        #endregion

        [Description("The text of the destination node."),
         Category("Behavior"),
         DataDriven,
         DataMember]
        public string DestinationNodeText
        {
            get
            {
                return destinationNodeText;
            }
            set
            {
                destinationNodeText = value;
                this.OnPropertyChanged("DestinationNodeText");
            }
        }

        [Description("The text of the source node."),
         Category("Behavior"),
         DataDriven,
         DataMember]
        public string SourceNodeText
        {
            get
            {
                return sourceNodeText;
            }
            set
            {
                sourceNodeText = value;
                this.OnPropertyChanged("SourceNodeText");
            }
        }

        #region ActionDescriptor overrides
        /// <summary>Gets the descriptor's description.</summary>
        /// <remarks>This string is used to display the descriptor in GUI fields
        /// (such as the Web Test Editor).</remarks>
        protected override string Description
        {
            get
            {
                return string.Format("'{0}' drag to '{1}' ", this.SourceNodeText, this.DestinationNodeText);
            }
        }

        /// <summary>Execute the node action.</summary>
        /// <param name="browser">The browser instance to execute against.</param>
        public override void Execute(Browser browser)
        {
            RadTreeNode sourceNode = ControlElement.As<RadTreeNode>();
            // The destination is the target other than the source node (ControlName), whatever
            // DestinationNodeText now says.
            RadTreeNode destinationNode = ((Element)Targets.First(t => t.Key != ControlName).Value).As<RadTreeNode>();
            sourceNode.DragAndDropTo(destinationNode);
        }

        /// <summary>Generate code that represents this descriptor.</summary>
        /// <remarks>ActionDescriptors should always override this method,
        /// so that a code generator (such as the WebTestGenerator) can interpret 
        /// the descriptor and will know which members to include in the generated 
        /// output.</remarks>
        public override void ToCode()
        {
            base.ToCode();

            // The destination node is the element other than the source node (ControlName), as in
            // Execute.
            InvokeMethod(ControlName, typeof(RadTreeNode), true, "DragAndDropTo", CreateElementReference(ElementDescriptors.Keys.First(k => k != ControlName)));
        }

        #endregion
    }
}
