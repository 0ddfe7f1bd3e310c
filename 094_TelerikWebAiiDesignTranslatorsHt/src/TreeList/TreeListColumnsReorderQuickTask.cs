/*
 * Decides which column-reorder setting of a RadTreeList to check and whether it is on. When both
 * settings are on, Initialize picks the more specific one, stores the setting and its state, and
 * returns that state. DisplayMessage and GetTask both reuse the stored pair.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents verification descriptor for RadTreeList's column reorder properties
    /// </summary>
    public class TreeListColumnsReorderQuickTask : RadControlQuickTask
    {
        #region Fields

        private bool enabled;
        private ColumnsReorderType type;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("TreeList '{0}' is '{1}' .", 
                    this.type, this.enabled ? "enabled" : "disabled");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes TreeListColumnsReorderQuickTask instance
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadTreeList");

            RadTreeList treelist = ControlElement.As<RadTreeList>();
            // Starts from the general setting. If reordering is off, the result is false whatever
            // ReorderColumnsOnClient says.
            enabled = treelist.AllowColumnsReorder;
            type = ColumnsReorderType.AllowColumnsReorder;
            // When both are true, ReorderColumnsOnClient is picked, and enabled stays true because
            // that flag is true in this branch. Example: true and true give the message TreeList
            // 'ReorderColumnsOnClient' is 'enabled' .
            if (treelist.AllowColumnsReorder && treelist.ReorderColumnsOnClient)
            {
                enabled = treelist.ReorderColumnsOnClient;
                type = ColumnsReorderType.ReorderColumnsOnClient;
            }
            return enabled;            
        }

        /// <summary>
        /// Creates TreeListColumnsReorderVerificationDescripttor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The same type and state pair goes to the descriptor as the expected values.
            return new TreeListColumnsReorderVerificationDescriptor(ControlElement,
                this.type, this.enabled);
        }
        #endregion        
    }
}
