using Telerik.TestStudio.Shared.Storage.Cloud;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    /// <summary>
    /// What a test list result data bus is made for: the project whose results it moves (the local bus keeps them
    /// under the project's Results folder) and the credentials of the cloud storage (the cloud bus only).
    /// </summary>
    public class TestListResultDataBusParams
    {
        public string ProjectPath { get; set; }

        public CloudStorageCredentials Credentials { get; set; }
    }
}
