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
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Drag and drop action of rad tree node.
    /// </summary>
    [ Serializable()]
    [ DataContract(Name="DradAndDropAction" , Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView")]
    public class DragAndDropAction : RadControlAction
    {
        #region Fields
        /// <summary>
        /// Recorded pixel offset from the centre of the source node to the drop point, worked out
        /// in TreeNodeTranslator.DragAndDropVariants.
        /// </summary>
        string sourceNodeText;
        int offsetX;
        int offsetY;
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new drag and drop action.
        /// </summary>
        /// <param name="sourceNode">The source tree node.</param>
        public DragAndDropAction(Element sourceNode, string sourceText, int offsetX, int offsetY)
            : base("RadTreeNode", sourceNode)
        {
            this.sourceNodeText = sourceText;
            this.offsetX = offsetX;
            this.offsetY = offsetY;
            // Registers the target as a RadTreeNode so that replay and generated code wrap the
            // element in that control type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeNode));
        }

        /// <summary>
        /// Create a new DragAndDropAction.
        /// </summary>
        public DragAndDropAction()
        {
        }
        #endregion

        /// <summary>
        /// This is only used by Description. Execute drags by the offsets alone, so editing this
        /// text does not change where the node is dropped.
        /// </summary>
        [Description("The text of the source node: available for vizualization only"),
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
                OnPropertyChanged("SourceNodeText");
            }
        }

        [Category("Behavior"),
        DataDriven,
        DataMember,
        Description("The destination node x offset towards source node .")]
        public int OffsetX
        {
            get
            {
                return this.offsetX;
            }
            set
            {
                this.offsetX = value;
                OnPropertyChanged("OffsetX");
            }
        }

        [Category("Behavior"),
        DataDriven,
        DataMember,
        Description("The destination node y offset towards source node.")]
        public int OffsetY
        {
            get
            {
                return this.offsetY;
            }
            set
            {
                this.offsetY = value;
                OnPropertyChanged("OffsetY");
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
                // An example of the output is "'Docs' drop with offset '(40,-12)'.".
                return string.Format("'{0}' drop with offset '({1},{2})'.", this.SourceNodeText, offsetX, offsetY);
            }
        }

        /// <summary>Execute the node action.</summary>
        /// <param name="browser">The browser instance to execute against.</param>
        public override void Execute(Browser browser)
        {
            RadTreeNode sourceNode = ControlElement.As<RadTreeNode>();
            // The offsets are measured from the source node's centre, which matches how the
            // recorder computed them. The target is a point, not a node, so a layout change can
            // move the drop.
            sourceNode.DragAndDropWithOffset(offsetX, offsetY);
        }

        /// <summary>Generate code that represents this descriptor.</summary>
        /// <remarks>ActionDescriptors should always override this method,
        /// so that a code generator (such as the WebTestGenerator) can interpret 
        /// the descriptor and will know which members to include in the generated 
        /// output.</remarks>
        public override void ToCode()
        {
            // The base call has to run first so that the generated step has its preamble before
            // the method call is added.
            base.ToCode();

            // Passes the offsets as literal values, so the generated code does not read the
            // data-driven properties at runtime.
            InvokeMethod(ControlName, typeof(RadTreeNode), true, "DragAndDropWithOffset", offsetX, offsetY);
        }
        #endregion
    }
}
