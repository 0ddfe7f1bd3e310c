using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Holds state on all aspects of editor's splitbutton is on.
    /// </summary>
    public class EditorSplitButtonIsOnQuickTask
    : RadControlQuickTask
    {
        #region Private

        RadEditorSplitButtonHtmlControl radEditorSplitButton;
        bool isOn;

        #endregion

        #region Public

        /// <summary>
        /// Initialize for editor split button object.
        /// </summary>
        /// <param name="currentElement">The split button element.</param>
        /// <returns>Always true.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadEditorSplitButton");
            radEditorSplitButton = currentElement.As<RadEditorSplitButtonHtmlControl>();
            // The on state is captured once; DisplayMessage and GetTask both use this snapshot.
            isOn = radEditorSplitButton.IsOn;

            return true;
        }
        #endregion

        #region Protected

        /// <summary>
        /// DisplayMessage
        /// </summary>
        protected override string DisplayMessage
        {
            // CommandName is read from the live control each time, while the on state is the
            // captured value.
            get { return string.Format("{0} {1} On.", radEditorSplitButton.CommandName, (isOn ? "is" : "is not")); }
        }

        /// <summary>
        /// GetTask
        /// </summary>
        /// <returns>The verification descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The captured state becomes the descriptor's expected value, which the descriptor
            // maps to Is or IsNot.
            return new EditorSplitButtonIsOnVerificationDescriptor(ControlElement, isOn);
        }
        #endregion
    }
}
