/*
 * Uploads to cloud either from a project node tree, with a test list id, host and source-control
 * flag, or from a test list path.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Threading.Tasks;

namespace ArtOfTest.WebAii.Design.Repository
{
    public interface IStorageUploader
    {
        Task UploadToCloudAsync(
            ProjectNode rootNode,
            string testListId,
            IUIProject host,
            bool useSourceControlVersion);
        Task UploadToCloudAsync(string testListPath);
    }
}
