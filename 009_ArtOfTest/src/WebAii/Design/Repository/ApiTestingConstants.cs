namespace ArtOfTest.WebAii.Design.Repository
{
    /// <summary>
    /// Where a project keeps its API tests (ApiTestingFileHandler, the project data manager, the API test
    /// runner's project path).
    /// </summary>
    public static class ApiTestingConstants
    {
        /// <summary>
        /// The folder of the API tests, under the project folder.
        /// </summary>
        public const string ApiTestsFolder = "ApiTests";

        /// <summary>
        /// The API project's settings file (JSON with $version and projectLanguage), in ApiTestsFolder.
        /// </summary>
        public const string ApiProjectSettingsFileName = "settings.json";

        /// <summary>
        /// Folders under ApiTestsFolder whose files are build output, not the project's.
        /// </summary>
        public static readonly string[] ApiTestsExcludedFolders = { "bin", "obj" };
    }
}
