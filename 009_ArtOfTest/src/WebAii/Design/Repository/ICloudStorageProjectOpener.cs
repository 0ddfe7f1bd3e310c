/*
 * Declares how a cloud-stored project is brought onto the local disk. It exposes a connection
 * status, a license session and a credentials-changed flag, and resolves a project's local path by
 * name. Projects are copied into a path alone, with their test lists and tests, or with one test.
 * Single tests are copied by id or by relative path into an existing project folder.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using System;
using System.Threading.Tasks;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Cloud;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Repository
{


    public interface ICloudStorageProjectOpener
    {
        /// <summary>
        /// Gets the connection status
        /// </summary>
        string ConnectionStatus { get; }
        
        /// <summary>
        /// Gets or sets the license session
        /// </summary>
        ICloudLicenseSession LicenseSession { get; set; }

        bool IsCredentialsChanged { get; set; }

        /// <param name="projectName">Name of the project</param>
        /// <returns>Returns the local project path</returns>
        string GetLocalProjectPath(string projectName);
        Task<Project> SaveProjectLocallyAsync(IStorageDocument<ProjectNameTransport> projectNameDocument, string path);
        /// <summary>
        /// skipLoadTests defaults to false when a caller omits it.
        /// </summary>
        Task<Project> SaveProjectWithTestListsAndTestsLocallyAsync(IStorageDocument<ProjectNameTransport> projectNameDocument, string path, bool skipLoadTests = false);
        /// <summary>
        /// Unlike the other project copies, this one returns a bool rather than the Project.
        /// </summary>
        Task<bool> SaveProjectAndTestLocallyAsync(IStorageDocument<ProjectNameTransport> projectNameDocument, Guid testId, string path);
        Task SaveTestLocallyAsync(Guid testId, string projectPath);
        Task SaveTestByPathLocallyAsync(string projectPath, string relativeTestPath);
    }
}
