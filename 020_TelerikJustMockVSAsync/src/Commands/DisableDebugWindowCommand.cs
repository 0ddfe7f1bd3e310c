/*
 * Turns the debug window off through the JustMockPackage's PackageImplementation by clearing the
 * enabled flag and stopping the debug window service host. The command is enabled only when the
 * trial has not expired, the package is a JustMockPackage, no debugging is under way and the debug
 * window is currently on. That makes it the exact opposite of EnableDebugWindowCommand.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Async.Commands {
    public class DisableDebugWindowCommand : JustMockCommand {
        public DisableDebugWindowCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        public override bool CanExecute() {
            if (TrialVersionManager.IsExpired()) {
                return false;
            }

            var jmPackage = Package as JustMockPackage;
            if (jmPackage != null) {
                var packageImplementation = jmPackage.PackageImplementation;
                return !packageImplementation.IsDebugging && packageImplementation.IsDebugWindowEnabled;
            }

            return false;
        }

        protected override void OnExecute() {
            var jmPackage = Package as JustMockPackage;
            if (jmPackage != null) {
                var packageImplementation = jmPackage.PackageImplementation;
                packageImplementation.IsDebugWindowEnabled = false;
                packageImplementation.StopDebugWindowServiceHost();
            }
        }
    }
}
