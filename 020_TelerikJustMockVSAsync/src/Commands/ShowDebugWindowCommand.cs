/*
 * Opens the debug tool window, and is enabled whenever the trial has not expired. FindToolWindow
 * with create set to true makes instance 0 of MockDebugWindow if it does not exist yet. A missing
 * window or frame raises NotSupportedException, which the base Execute swallows.
 */
using System;
using System.ComponentModel.Design;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Async.Commands {
    public class ShowDebugWindowCommand : JustMockCommand {
        public ShowDebugWindowCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        public override bool CanExecute() {
            return !TrialVersionManager.IsExpired();
        }

        protected override void OnExecute() {
            var window = Package.FindToolWindow(typeof(MockDebugWindow), 0, true);
            if (window == null || window.Frame == null) {
                throw new NotSupportedException("Cannot create tool window");
            }

            var windowFrame = (IVsWindowFrame) window.Frame;
            // The frame's command UI GUID is set to a fixed value before the window is shown, and
            // a failing HRESULT from Show becomes an exception.
            const __VSFPROPID Id = __VSFPROPID.VSFPROPID_CmdUIGuid;
            windowFrame.SetProperty((int)Id, "1464bd7b-0a78-4199-951d-f78768b21fda");
            ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }
    }
}
