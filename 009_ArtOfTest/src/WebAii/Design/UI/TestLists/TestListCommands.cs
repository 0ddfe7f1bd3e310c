using System.Windows.Input;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    /// <summary>
    /// The commands of the test lists tab that its controller handles (declared in no file of the first commit; written
    /// from the controller): the ribbon's test list commands (003's RibbonCommands), under the names the controller
    /// gives them, and the remote run of a list, which has no ribbon command there.
    /// </summary>
    public static class TestListCommands
    {
        private static readonly RoutedUICommand remoteExecuteList =
            new RoutedUICommand("Run Remotely", "RemoteExecuteList", typeof(TestListCommands));

        public static ICommand AddNewList
        {
            get { return RibbonCommands.AddNewList; }
        }

        public static ICommand AddNewDynamicList
        {
            get { return RibbonCommands.AddNewFilteredList; }
        }

        public static ICommand EditList
        {
            get { return RibbonCommands.EditTestList; }
        }

        public static ICommand DeleteList
        {
            get { return RibbonCommands.EditDeleteList; }
        }

        public static ICommand CopyList
        {
            get { return RibbonCommands.EditCloneList; }
        }

        public static ICommand RunList
        {
            get { return RibbonCommands.ExecuteRunList; }
        }

        public static ICommand AbortRun
        {
            get { return RibbonCommands.ExecuteAbortExecution; }
        }

        public static ICommand ScheduleList
        {
            get { return RibbonCommands.ScheduleTestList; }
        }

        public static ICommand RemoteExecuteList
        {
            get { return remoteExecuteList; }
        }
    }
}
