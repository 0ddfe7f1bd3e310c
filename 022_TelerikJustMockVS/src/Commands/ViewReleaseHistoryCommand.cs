/*
 * Opens the release history page through DefaultBrowserHelper.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    class ViewReleaseHistoryCommand : JustMockCommand
    {
        public ViewReleaseHistoryCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
        }

        /// <summary>
        /// Used as the analytics event Id by the base TrackExecute.
        /// </summary>
        public override string Identifier
        {
            get
            {
                return "ViewReleaseHistory";
            }
        }

        public override bool ShouldTrackExecute
        {
            get
            {
                return true;
            }
        }

        protected override void OnExecute()
        {
            DefaultBrowserHelper.OpenUrl(@"https://www.vendor.example/support/whats-new/justmock/release-history");
        }
    }
}
