/*
 * Writes information about the current Visual Studio instance as XML to a fixed file in the temp
 * folder, then starts the start page executable with the "-feedback" argument. If writing the file
 * throws, the start page is never launched, and the base Execute swallows the exception.
 */
using System.ComponentModel.Design;
using System.IO;
using EnvDTE80;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    class ReportIssueCommand : JustMockCommand
    {
        public ReportIssueCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
        }

        public override string Identifier
        {
            get
            {
                return "ReportIssueCommand";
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
            DumpVisualStudioExtensionData();
            VSCommandsService.StartJustMockStartPage("-feedback");
        }

        void DumpVisualStudioExtensionData()
        {
            // FileMode.Create replaces the previous dump on each run.
            string temporaryFilePath = Path.Combine(Path.GetTempPath(), "JustMockVisualStudioInformation.xml");
            JustMockStartPage.VisualStudioInformation visualStudioInformation =
                VisualStudioInformationHelper.GetCurrentVisualStudioInformation(this.Application);
            using(FileStream destinationStream = new FileStream(temporaryFilePath, FileMode.Create))
            {
                // DataContractSerializer writes the object as XML into the temp file.
                new System.Runtime.Serialization.DataContractSerializer(typeof(JustMockStartPage.VisualStudioInformation)).WriteObject(destinationStream, visualStudioInformation);
                destinationStream.Close();
            }
        }
    }
}
