/*
 * Uploads the selected project's files to cloud storage for the test list that belongs to a
 * scheduled appointment. CreateCommand opens a cloud storage session, wraps it in a repository
 * factory and data bus, and shares one file reader/writer between the data bus and the command's
 * uploader. Execute reads the appointment from the results viewer model, finds the matching test
 * list by subject, and hands its id to ExecuteAsync. ExecuteAsync loads the test lists if none
 * exist yet, then passes the project root node, test list id and host to the uploader.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Repository;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Messaging;
using ArtOfTest.WebAii.Design.Repository.Commands;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Storage;
using Telerik.TestStudio.Shared.Storage.Cloud;
using Telerik.TestStudio.Shared.Storage.Local;

namespace ArtOfTest.WebAii.Design.Repository.Commands
{
    /// <summary>
    /// Used to upload a project from the local file system into documentDB.
    /// </summary>
    public class UploadToCloudCommand : ICommand
    {
        public static UploadToCloudCommand CreateCommand(IUIProject host, Uri storageServiceUri)
        {
            // The factory gets a storage session opened against the given service URI, plus the
            // resource mapping it uses to lay out repository items.
            var projectRepositoryFactory = new ProjectCloudStorageRepositoryFactory(
                new CloudStorageCredentials(storageServiceUri).CreateStorageSession(), 
                new RepositoryResourceMapping());

            // This one instance is given to both the data bus and the command, and the command
            // gives it to the uploader, so all three share it.
            var sessionManager = new FileReaderWriterSync();

            var dataBus = new RepositoryDataBus(projectRepositoryFactory, sessionManager);

            return new UploadToCloudCommand(host, dataBus, sessionManager);
        }

        private readonly IUIProject _host;
        private readonly IRepositoryDataBus _dataBus;
        private readonly IFileReaderWriterSync _fileReaderWriter;
        private readonly IStorageUploader _uploader;
        
        public UploadToCloudCommand(IUIProject host, IRepositoryDataBus dataBus, IFileReaderWriterSync fileReaderWriter)
        {
            _host = host;
            _dataBus = dataBus;
            _fileReaderWriter = fileReaderWriter;

            // The uploader is built here from the injected data bus and file reader/writer, so
            // tests can swap it by passing their own dependencies.
            _uploader = new StorageUploader(_dataBus, _fileReaderWriter);
        }

        public bool CanExecute(object parameter)
        {
            // Upload needs a selected project because every later step reads
            // _host.SelectedProject.RootNode.
            return _host.SelectedProject != null;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are attached to the WPF CommandManager, so CanExecute is checked again
            // whenever WPF suggests a requery; the command raises no event of its own.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Uploads a TestList from an appointment
        /// </summary>
        /// <param name="parameter">The appointment</param>
        public async void Execute(object parameter)
        {
            // The parameter is expected to be the results viewer view model; the appointment
            // selected in it identifies the test list.
            var viewModel = parameter as ResultsViewerControlViewModel;
            var appointment = viewModel.SelectedAppointment;

            if (appointment == null)
            {
                TraceInfo.Execution.WriteLine("Attempt to upload a null appointment!");
                return;
            }

            var testList = GetTestListFromAppointment(appointment);

            if (testList != null)
            {
                // The test list Guid is passed on as a string because the uploader takes the id as
                // text.
                await ExecuteAsync(testList.Id.ToString());
            }
            else
            {
                TraceInfo.Execution.WriteLine("Unable to upload latest project files for appointment with subject: {0}", appointment.Subject);
            }
        }

        public async Task ExecuteAsync(string testListId, bool useSourceControlVersion = false)
        {
            // If the project has no test list nodes yet, they are loaded first so the upload works
            // on a populated root node.
            await EnsureTestListsLoaded();

            await _uploader.UploadToCloudAsync(
                _host.SelectedProject.RootNode, 
                testListId, 
                _host,
                useSourceControlVersion);
        }

        private async Task EnsureTestListsLoaded()
        {
            // Refresh is only triggered when no test list nodes exist; otherwise the current nodes
            // are used as they are.
            if (_host.SelectedProject.RootNode.TestLists.TestListNodes.Count() == 0)
            {
                // Refresh reports completion through a callback, so a TaskCompletionSource turns
                // that callback into a task the caller can await.
                var tcs = new TaskCompletionSource<bool>();

                _host.SelectedProject.RootNode.TestLists.Refresh(null, true,
                    () => tcs.SetResult(true));

                await tcs.Task;
            }

        }

        private TestList GetTestListFromAppointment(FixedIdAppointment appointment)
        {
            string testListName;
            // A one-off appointment's subject has three words after the test list name, so the
            // last three space-separated words are dropped; for example "Smoke Tests a b c" gives
            // "Smoke Tests". With three words or fewer the name becomes empty.
            if (appointment.RecurrenceRule == null)
            {
                var subjectSplitBySpace = appointment.Subject.Split(' ');
                testListName = subjectSplitBySpace.Length > 3 ? String.Join(" ", subjectSplitBySpace.Take(subjectSplitBySpace.Length - 3)) : "";
            }
            else
            {
                // A recurring appointment's subject is used whole as the test list name.
                testListName = appointment.Subject;
            }

            // The name is compared case-insensitively with each node's FriendlyName, and the first
            // match wins if several lists share a name.
            var testListNode = _host.SelectedProject.RootNode.TestLists.TestListNodes.FirstOrDefault(testListNode1 => string.Compare(testListNode1.FriendlyName, testListName, true) == 0);

            if (testListNode != null)
            {
                return testListNode.TestList;
            }

            return null;

        }
    }
}
