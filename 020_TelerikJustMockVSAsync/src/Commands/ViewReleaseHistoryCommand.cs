/*
 * Opens the release history page in the browser through DefaultBrowserHelper.OpenUrl. Its result
 * is ignored because OpenUrl reports failure itself. Identifier and ShouldTrackExecute name this
 * command and mark it for analytics.
 */
using System.ComponentModel.Design;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Async.Commands {
    internal class ViewReleaseHistoryCommand : JustMockCommand {
        public ViewReleaseHistoryCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        public override string Identifier {
            get { return "ViewReleaseHistory"; }
        }

        public override bool ShouldTrackExecute {
            get { return true; }
        }

        protected override void OnExecute() {
            DefaultBrowserHelper.OpenUrl("https://www.mockvendor.example/support/whats-new/justmock/release-history");
        }
    }
}
