using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    /// <summary>
    /// Descriptor for node contextmenu shown.
    /// </summary>
    [Serializable()]
    [DataContract(Name="NodeContextMenuShownVerificationDescriptor")]
    public class NodeContextMenuShownVerificationDescriptor: IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The node text is used only in messages, never in the comparison.
        /// </summary>
        private string text;

        /// <summary>  Verifies the IsContextMenuShown of the current node element.  </summary>
        public NodeContextMenuShownVerificationDescriptor(Element node, bool value, string text): base("RadTreeNode", node)
        {
            // The recorded shown flag becomes Is or IsNot, so the expected state is the state at
            // recording.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.text = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeNodeHtmlControl)); //Indicate the types of supported custom control
        }

        /// <summary>  Required by serialization.  </summary>
        public NodeContextMenuShownVerificationDescriptor() { /*required default constructor by serialization */ }

        /// <summary> Get or set the node text to validate. </summary>
        [DataDriven]
        [DataMember(Name = "NodeText")]
        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("Get or set the node text to validate.")]
        public string NodeText
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("NodeText");
            }
        }

        /// <summary>  Provides a description for this descriptor that will be shown in the code blocks AND quick info. Should provide user friendly description.  </summary>
        protected override string Description
        {
            // For example, "node 'Inbox' context menu is shown".
            get { return string.Format("node '{0}' context menu {1} shown", NodeText, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); }
        }

        /// <summary>  When the user wants to verify this descriptors verification,
        /// you are responsible for doing the verification here.<remarks>If the verification fails,
        /// you must throw a user friendly <see cref="VerificationException"/>  </remarks>  </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadTreeNodeHtmlControl node = ControlElement.As<RadTreeNodeHtmlControl>(); 
            bool elActual = node.ContextMenuShown;
            // Is expects the menu to be shown, and IsNot expects it to be hidden.
            bool isIs = IsOrIsNot == SimpleBooleanLogic.Is;

            //Perform verification
            if (isIs != elActual)
                throw new VerificationException(targetBrowser, this, string.Format("TreeNode '{0}' context menu shown verification failed", NodeText), isIs.ToString(), elActual.ToString());

            //Otherwise verification passed, continue to next descriptor
        }

        /// <summary>  Return the collection of quick tasks this verification descriptor provides. Used by Telerik engine.  </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ContextMenuShownQuickTask() };  //List only the types of the IQuickTask you are interested
        }

        /// <summary>  Convert this into c# code so that users can copy and past into test cases  </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The message is built the same way as in Verify so generated code and playback match.
            string verifyMessage = string.Format("TreeNode '{0}' context menu shown verification failed", NodeText);
            ToCode(verifyMessage, typeof(RadTreeNodeHtmlControl), "ContextMenuShown", IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
