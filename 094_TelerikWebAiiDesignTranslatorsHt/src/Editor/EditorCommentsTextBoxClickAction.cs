/*
 * Records and replays a mouse click on the text area of a RadEditor comment. The element-taking
 * constructor registers RadEditorCommentsTextBox under ControlName. Execute wraps the stored
 * element as that type and clicks it. ToCode emits the matching MouseClick invocation for a
 * generated test.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Represents the click action on RadEditor comment's text area.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "EditorCommentsTextBoxClickAction")]
    public class EditorCommentsTextBoxClickAction : RadControlAction
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public EditorCommentsTextBoxClickAction(
            ArtOfTest.WebAii.ObjectModel.Element editorComment)
            : base("RadEditorCommand", editorComment)
        {
            // Registers the text area type under ControlName, the name that ToCode passes to
            // InvokeMethod.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorCommentsTextBox));
        }

        /// <summary>
        /// The parameterless constructor does no type registration.
        /// </summary>
        public EditorCommentsTextBoxClickAction()
        {
        }

        protected override string Description
        {
            get { return "RadEditor commented text box click"; }
        }

        /// <summary>
        /// Performs the action at runtime.
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            // Wrapped as RadEditorCommentsTextBox, the same type that was registered in the
            // element-taking constructor.
            RadEditorCommentsTextBox editorComment = this.ControlElement.As<RadEditorCommentsTextBox>();
            editorComment.MouseClick();
        }

        public override void ToCode()
        {
            base.ToCode();
            // Appended after the base code, so the emitted click follows whatever the base emits.
            this.InvokeMethod(ControlName, typeof(RadEditorCommentsTextBox), true, "MouseClick");
        }
    }
}
