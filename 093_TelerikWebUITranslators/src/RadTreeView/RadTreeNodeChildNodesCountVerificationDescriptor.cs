/*
 * Checks how many child nodes a tree node has, requiring the count to equal the expected value
 * under Is or to differ from it under IsNot. The node text travels with the count but appears only
 * in the description and failure messages; it plays no part in the comparison. Verify reads
 * RadTreeNodeHtmlControl.Nodes.Count, and ToCode emits a check against the same Nodes.Count path
 * with the same message.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    /// <summary>
    /// Verifies the number of items in a tree node
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadTreeNodeChildNodesCountVerificationDescriptor")]
    public class RadTreeNodeChildNodesCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private int count;
        private string nodeText;

        /// <summary>
        /// The count stays 0 and the text stays null until the properties are set.
        /// </summary>
        public RadTreeNodeChildNodesCountVerificationDescriptor()
        {
        }

        /// <summary>
        /// Verifies the number of items in a tree node
        /// </summary>
        public RadTreeNodeChildNodesCountVerificationDescriptor(Element node, int count, string text)
            : base("RadTreeNode", node)
        {
            this.count = count;
            // The text is stored as given. A null text later formats as empty quotes, as in ''
            // child nodes count is '3'.
            nodeText = text;

            // Add custom controls targeted
            this.TargetsCustomControlTypes.Add(this.ControlName,
                typeof(RadTreeNodeHtmlControl));
        }

        /// <summary>
        /// Gets or sets node text 
        /// </summary>
        [Description("Get or set the node text to validate.")]
        [Category("Behavior")]
        [ReadOnly(true)]
        [DataDriven]
        [DataMember(Name = "Text")]
        public string Text
        {
            get
            {
                return nodeText;
            }
            // The setter still works from code, even though ReadOnly(true) marks the property as
            // read-only in property editors.
            set
            {
                nodeText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets or sets child nodes count 
        /// </summary>
        [Description("Get or set the child nodes count to validate.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "NodesCount")]
        public int NodesCount
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("NodesCount");
            }
        }

        /// <summary>
        /// Verification description
        /// </summary>
        protected override string Description
        {
            get
            {
                // With text Fruits, Is and a count of 3, this gives 'Fruits' child nodes count is
                // '3'.
                return string.Format("'{0}' child nodes count {1} '{2}'", Text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", NodesCount);
            }
        }

        /// <summary>
        /// Verification invoker
        /// </summary>
        /// <param name="targetBrowser">Browser to run the verification on</param>
        public override void Verify(Browser targetBrowser)
        {
            RadTreeNodeHtmlControl ctrl = this.ControlElement.As<RadTreeNodeHtmlControl>();
            // The count is read from the wrapper's Nodes collection each time Verify runs, so it
            // reflects the page at that moment.
            var actualValue = ctrl.Nodes.Count;
            // Fails under Is when the counts differ, or under IsNot when they match. For example,
            // IsNot 0 against a node whose Nodes.Count is 0 throws with expected "not 0" and
            // actual "0".
            if ((IsOrIsNot == SimpleBooleanLogic.Is && actualValue != NodesCount) ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && actualValue == NodesCount))
            {
                string message = string.Format("RadTreeView node '{0}' child nodes count verification failed", Text);
                string expectedStr = IsOrIsNot == SimpleBooleanLogic.Is ? NodesCount.ToString() : "not " + NodesCount;
                throw new VerificationException(targetBrowser, this, message, expectedStr, actualValue.ToString());
            }
        }

        /// <summary>
        /// Create the actual code that performs this verification
        /// </summary>
        /// <returns>Generated code</returns>
        public override void ToCode()
        {
            base.ToCode();

            // Builds the same message text as Verify, node text included, for the generated check.
            string message = string.Format("RadTreeView node '{0}' child nodes count verification failed", Text);
            // "Nodes.Count" is passed as the property path, matching what Verify reads, and true
            // marks an Is comparison.
            this.ToCode(message,
                typeof(RadTreeNodeHtmlControl),
                "Nodes.Count",
                NodesCount,
                IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>
        ///  Gets ALL tasks supported by this descriptor
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
				new TreeNodeChildNodesCount()
            };
        }
    }
}
