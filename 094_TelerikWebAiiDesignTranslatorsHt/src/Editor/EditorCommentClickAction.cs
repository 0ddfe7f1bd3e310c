/*
 * Records and replays a mouse click on a RadEditor comment. The element-taking constructor
 * registers RadEditorComment under ControlName. Execute wraps the stored element as that type and
 * clicks it. ToCode emits the same MouseClick call for a generated test.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Represents the click action on RadEditor comments.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "EditorCommentClickAction")]
    public class EditorCommentClickAction : RadControlAction
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public EditorCommentClickAction(
            ArtOfTest.WebAii.ObjectModel.Element editorComment)
            : base("RadEditorCommand", editorComment)
        {
            // Registers the custom type under ControlName, the same name that ToCode later passes
            // to InvokeMethod.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorComment));
        }

        /// <summary>
        /// The parameterless constructor skips the type registration that the other constructor
        /// performs.
        /// </summary>
        public EditorCommentClickAction()
        {
        }

        protected override string Description
        {
            get { return "RadEditor commented text click"; }
        }

        /// <summary>
        /// Performs the action at runtime.
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            RadEditorComment editorComment = this.ControlElement.As<RadEditorComment>();
            editorComment.MouseClick();
        }

        public override void ToCode()
        {
            // The base code is emitted first, and the MouseClick invocation is appended after it.
            base.ToCode();
            this.InvokeMethod(ControlName, typeof(RadEditorComment), true, "MouseClick");
        }
    }
}
