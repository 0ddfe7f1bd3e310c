using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.WebUITestStudio.Scheduling.Data;
using Run = Telerik.TestStudio.Shared.Communication.Transports.Job;
using ProjectInfo = Telerik.TestStudio.Shared.Communication.Transports.ProjectInfo;

namespace Telerik.TestStudio.Scheduling.WindowsService.ObjectParsing
{
    /// <summary>
    /// The conversions of ObjectParser as the schedule manager calls them, on the object converted
    /// (FromDataBase and ToDataBase are other names of the same conversions).
    /// </summary>
    internal static class ObjectParserExtensions
    {
        internal static RunResultDB ParseToDB(this RunResult runResult)
        {
            return ObjectParser.ParseToDB(runResult);
        }

        internal static RunResult ParseFromDB(this RunResultDB runResultDB)
        {
            return ObjectParser.ParseFromDB(runResultDB);
        }

        internal static RunResult FromDataBase(this RunResultDB runResultDB)
        {
            return ObjectParser.ParseFromDB(runResultDB);
        }

        internal static RunDB ParseToDB(this Run run, bool isUpdate)
        {
            return ObjectParser.ParseToDB(run, isUpdate);
        }

        internal static Run ParseFromDB(this RunDB runDB)
        {
            return ObjectParser.ParseFromDB(runDB);
        }

        internal static Run FromDataBase(this RunDB runDB)
        {
            return ObjectParser.ParseFromDB(runDB);
        }

        internal static MachineDB ParseToDB(this Machine machine)
        {
            return ObjectParser.ParseToDB(machine);
        }

        internal static Machine ParseFromDB(this MachineDB machineDB)
        {
            return ObjectParser.ParseFromDB(machineDB);
        }

        internal static ProjectInfoDB ParseToDB(this ProjectInfo projectInfo)
        {
            return ObjectParser.ParseToDB(projectInfo);
        }

        internal static SmtpSettingsDB ToDataBase(this SmtpSettings settings)
        {
            return ObjectParser.ParseToDB(settings);
        }

        internal static SmtpSettings FromDataBase(this SmtpSettingsDB settingsDB)
        {
            return ObjectParser.ParseFromDB(settingsDB);
        }
    }
}
