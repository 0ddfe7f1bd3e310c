/*
 * Writes information about the running Visual Studio instance to an XML file in the temp folder
 * using DataContractSerializer, replacing any earlier file. It then launches the start page with
 * the -feedback argument. The dump is written first so that the file is already on disk when that
 * process starts.
 */
using System.IO;
using System.Runtime.Serialization;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Async.Commands {
    internal class ReportIssueCommand : JustMockCommand {
        public ReportIssueCommand(IStateAddIn stateAddIn, DTE2 application, Package package, System.ComponentModel.Design.CommandID commandId) : base(stateAddIn, application, package, commandId) {
        }

        /// <summary>
        /// This text is the id used for this command's analytics events.
        /// </summary>
        public override string Identifier {
            get { return "ReportIssueCommand"; }
        }

        public override bool ShouldTrackExecute {
            get { return true; }
        }

        protected override void OnExecute() {
            DumpVisualStudioExtensionData();
            VSCommandsService.StartJustMockStartPage("-feedback");
        }

        private void DumpVisualStudioExtensionData() {
            var dumpFileName = Path.Combine(Path.GetTempPath(), "JustMockVisualStudioInformation.xml");
            var visualStudioInformation = VisualStudioInformationHelper.GetCurrentVisualStudioInformation(Application);
            var fileStream = new FileStream(dumpFileName, FileMode.Create);
            var serializer = new DataContractSerializer(typeof(JustMockStartPage.VisualStudioInformation));
            serializer.WriteObject(fileStream, visualStudioInformation);
            fileStream.Close();
        }
    }
}
