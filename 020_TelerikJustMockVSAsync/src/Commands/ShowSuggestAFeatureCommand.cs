/*
 * Opens the feature suggestion page in the browser through DefaultBrowserHelper.OpenUrl. Its false
 * result is ignored here because OpenUrl already shows its own error box.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Async.Commands {
    internal class ShowSuggestAFeatureCommand : JustMockCommand {
        public ShowSuggestAFeatureCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        protected override void OnExecute() {
            DefaultBrowserHelper.OpenUrl("http://feedback.mockvendor.example/Project/105");
        }
    }
}
