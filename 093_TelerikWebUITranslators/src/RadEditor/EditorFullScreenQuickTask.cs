/*
 * Captures whether a RadEditor is in full-screen mode and offers a verification of that state.
 * Initialize must run before DisplayMessage or GetTask, because both read the flag it stores.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    public class EditorFullScreenQuickTask : RadControlQuickTask
    {
        RadEditorHtmlControl radEditor;
        bool isFullScreen = false;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(" {0} in full screen.", isFullScreen ? "is" : "is not");
            }
        }

        public override bool Initialize(Element currentElement
            )
        {
            base.Initialize(currentElement, "RadEditor");
            this.radEditor = currentElement.As<RadEditorHtmlControl>();
            
            // Snapshot taken once. Later changes in the page are not seen until Initialize runs
            // again.
            this.isFullScreen = radEditor.IsFullScreen;
            // Returns true whatever the full-screen state is.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorFullScreenVerificationDescriptor(ControlElement, isFullScreen);
        }
    }
}
