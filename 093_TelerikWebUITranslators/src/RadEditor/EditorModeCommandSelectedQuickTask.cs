using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Holds state on whether an editor mode command is selected.
    /// </summary>
    public class EditorModeCommandSelectedQuickTask
    : RadControlQuickTask
    {
        #region Private

        RadEditorModeCommandHtmlControl modeCommand;
        bool isSelected;

        #endregion

        #region Public

        /// <summary>
        /// Initialize for editor mode command object.
        /// </summary>
        /// <param name="currentElement">The mode command element.</param>
        /// <returns>Always true.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadEditorModeCommand");
            modeCommand = currentElement.As<RadEditorModeCommandHtmlControl>();
            // The selection is captured at Initialize; later changes on the page are not reflected
            // in this task.
            isSelected = modeCommand.IsSelected;

            return true;
        }
        #endregion

        #region Protected

        /// <summary>
        /// DisplayMessage
        /// </summary>
        protected override string DisplayMessage
        {
            // Example: 'Design' is selected.
            get { return string.Format("'{0}' {1} selected.", modeCommand.CommandName, (isSelected ? "is" : "is not")); }
        }

        /// <summary>
        /// GetTask
        /// </summary>
        /// <returns>The verification descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The captured selection is passed as the expected value, which decides between Is and
            // IsNot.
            return new EditorModeCommandSelectedVerificationDescriptor(ControlElement, isSelected);
        }
        #endregion
    }
}
