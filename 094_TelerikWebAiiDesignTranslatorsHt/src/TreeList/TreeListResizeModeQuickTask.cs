/*
 * Reads a RadTreeList's column resize mode and offers it as the expected value for a resize mode
 * check. Initialize stores the mode, and DisplayMessage and GetTask reuse it.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents verification descriptor for RadTreeList's mode property
    /// </summary>
    public class TreeListResizeModeQuickTask : RadControlQuickTask
    {
        #region Fields

        private ResizeModes mode;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Prints the ResizeModes member name, with a space before the period.
                return string.Format("TreeList resize mode is '{0}' .", this.mode);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes TreeListResizeModeQuickTask instance
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadTreeList");

            RadTreeList treelist = ControlElement.As<RadTreeList>();
            // The mode is stored whether or not resizing is allowed.
            mode = treelist.ResizeMode;
            // The result follows AllowColumnResize, so with resizing off this is false even though
            // the mode was stored.
            return treelist.AllowColumnResize;
        }

        /// <summary>
        /// Creates TreeListResizingModeVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The stored mode becomes the expected value.
            return new TreeListResizingModeVerificationDescriptor(ControlElement, this.mode);
        }
        #endregion        
    }
}
