using System;
using System.IO;
using System.Linq;
using ArtOfTest.WebAii.Design.Repository;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The files of a project's API tests, which the project data manager puts under source control, and the API project's
    /// settings file with its language.
    /// </summary>
    public class ApiTestingFilesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DesignApiTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void ApiTestFiles_AreListedAtEveryDepth_WithoutTheBuildFolders()
        {
            string api = Path.Combine(_folder, ApiTestingConstants.ApiTestsFolder);
            Directory.CreateDirectory(Path.Combine(api, "Users", "bin"));
            Directory.CreateDirectory(Path.Combine(api, "bin"));
            Directory.CreateDirectory(Path.Combine(api, "obj"));
            File.WriteAllText(Path.Combine(api, "Login.tstest"), "{}");
            File.WriteAllText(Path.Combine(api, "Users", "Create.tstest"), "{}");
            File.WriteAllText(Path.Combine(api, "Users", "bin", "Kept.dll"), "");
            File.WriteAllText(Path.Combine(api, "bin", "Runner.dll"), "");
            File.WriteAllText(Path.Combine(api, "obj", "cache"), "");

            var files = ApiTestingFileHandler.GetApiTestingFilePaths(_folder).Select(f => f.Substring(api.Length + 1)).OrderBy(f => f, StringComparer.Ordinal);

            Assert.Equal(new[] { "Login.tstest", Path.Combine("Users", "Create.tstest"), Path.Combine("Users", "bin", "Kept.dll") }, files);
        }

        [Fact]
        public void NoApiTestsFolder_GivesNoFiles()
        {
            Assert.Empty(ApiTestingFileHandler.GetApiTestingFilePaths(_folder));
        }

        [Fact]
        public void ApiProject_SettingsFile_IsCreatedOnce_AndKeepsTheLanguage()
        {
            string api = Path.Combine(_folder, ApiTestingConstants.ApiTestsFolder);
            string settings = Path.Combine(api, ApiTestingConstants.ApiProjectSettingsFileName);

            Assert.True(ApiTestingFileHandler.TryCreateApiProjectFolder(api));
            Assert.True(ApiTestingFileHandler.TryCreateApiDefaultSettingsFile(settings));
            Assert.True(ApiTestingFileHandler.TrySaveProjectLanguage(settings, "csharp"));
            Assert.True(ApiTestingFileHandler.TryCreateApiDefaultSettingsFile(settings));

            Assert.Equal("csharp", ApiTestingFileHandler.GetProjectLanguage(settings));
            Assert.Contains("project-settings/v1", File.ReadAllText(settings));
        }
    }
}
