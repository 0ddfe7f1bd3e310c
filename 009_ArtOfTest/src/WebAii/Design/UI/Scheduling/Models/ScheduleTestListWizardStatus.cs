using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.Models
{
    /// <summary>
    /// What the scheduling wizard has gathered so far: the job it builds, the chosen test list and its name, and whether
    /// the scheduling server is remote (then the job's path is the test list's id, else its .aiilist file name).
    /// Written from the wizard's code.
    /// </summary>
    public class ScheduleTestListWizardStatus
    {
        public Job Job { get; set; }

        public TestList TestList { get; set; }

        public string TestListName { get; set; }

        public bool IsServerRemote { get; set; }
    }
}
