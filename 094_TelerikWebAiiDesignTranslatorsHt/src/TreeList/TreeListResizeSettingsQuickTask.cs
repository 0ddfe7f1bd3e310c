/*
 * Decides which column resize setting of a RadTreeList to check and whether it is on. When both
 * settings are on, Initialize prefers real-time resizing, stores the setting and its state, and
 * returns that state. DisplayMessage and GetTask reuse the stored pair.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents verification descriptor for RadTreeList's resize properties
    /// </summary>
    public class TreeListResizeSettingsQuickTask : RadControlQuickTask
    {
        #region Fields

        private bool enabled;
        private ResizingType type;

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
        /// Initializes TreeListResizeSettingsQuickTask instance
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadTreeList");

            RadTreeList treelist = ControlElement.As<RadTreeList>();
            // Starts from the general setting. With column resizing off, the result is false
            // whatever EnableRealTimeResize says.
            enabled = treelist.AllowColumnResize;
            type = ResizingType.AllowColumnResize;
            // When both are true, EnableRealTimeResize is picked, and enabled stays true because
            // that flag is true in this branch. Example message: TreeList 'EnableRealTimeResize'
            // is 'enabled' .
            if (treelist.AllowColumnResize && treelist.EnableRealTimeResize)
            {
                enabled = treelist.EnableRealTimeResize;
                type = ResizingType.EnableRealTimeResize;
            }
            return enabled;
        }

        /// <summary>
        /// Creates TreeListResizingSettingsVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The same type and state pair becomes the descriptor's expected values.
            return new TreeListResizingSettingsVerificationDescriptor(ControlElement,
                this.type, this.enabled);
        }
        #endregion        
    }
}
