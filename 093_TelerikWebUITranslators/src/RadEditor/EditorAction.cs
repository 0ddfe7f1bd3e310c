/*
 * Holds a recorded RadEditor action, with its command type stored as a serializable data member,
 * and either runs it against a live browser or writes it out as test code. Execute turns the
 * stored target element into a RadEditorHtmlControl and acts on it. ToCode first adds the action's
 * description as a comment and then emits a method call. Only the SetHtml command type does
 * anything in either path; any other value falls through to a no-op default.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using System.CodeDom;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.Web.UI.Translators.RadEditor
{
    [Serializable]
    [DataContract(Name = "EditorAction")]
    public class EditorAction : RadControlAction
    {
        #region Fields

        /// <summary>
        /// Chooses the branch taken by both Execute and ToCode, so the two paths stay in step for
        /// the same recorded action.
        /// </summary>
        private RadEditorAction commandType;

        public EditorAction(Element editor, RadEditorAction commandType)
            : base("RadEditor", editor) 
        {
            this.commandType = commandType;
        }
        public EditorAction() { }

        #endregion

        #region Properties

        [DataMember]
        public RadEditorAction CommandsType
        {
            get { return commandType; }
            // Raising the change notification after the assignment lets anything bound to this
            // property see the new command type.
            set { commandType = value; this.OnPropertyChanged("CommandsType"); }
        }

        protected override string Description
        {
            get { return string.Format("RadEditor: '{0}'", commandType.ToString()); }
        }

        #endregion

        #region Execute & Code Generation

        public override void Execute(Browser browser)
        {
            // The element stored under the "editor" target key is reinterpreted as the editor
            // wrapper, so its Html property can be set.
            RadEditorHtmlControl radEditorHtmlControl = ((Element)Targets["editor"]).As<RadEditorHtmlControl>();

            switch (commandType)
            {
                case RadEditorAction.SetHtml:
                    radEditorHtmlControl.Html = "some text";
                    break;
                default:
                    break;
            }
        }
        
        public override void ToCode()
        {
            // The comment statement is added before the call, so the generated test shows the
            // readable step description directly above the code it describes.
            this.TestMethod.Statements.Add(new CodeCommentStatement(this.FriendlyDescription));
            
            switch (commandType)
            {
                case RadEditorAction.SetHtml:
                    // Emits a call to SetHtml on the editor wrapper for the "editor" target,
                    // mirroring the SetHtml branch of Execute.
                    InvokeMethod("editor", typeof(RadEditorHtmlControl), true, "SetHtml");
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
