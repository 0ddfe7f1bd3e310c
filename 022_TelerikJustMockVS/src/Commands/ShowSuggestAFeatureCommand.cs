/*
 * Opens the feature feedback page through DefaultBrowserHelper, which falls back to a direct start
 * and then to a message box if opening fails.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    class ShowSuggestAFeatureCommand : JustMockCommand
    {
        public ShowSuggestAFeatureCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
        }

        protected override void OnExecute()
        {
            DefaultBrowserHelper.OpenUrl("http://feedback.vendor.example/Project/105");
        }
    }
}
