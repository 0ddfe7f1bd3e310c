using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Design.DialogMatchUpdate;
using Newtonsoft.Json;
using Telerik.TestStudio.Aws;
using Telerik.TestStudio.Aws.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The settings window's browsers page updates the dialog-match plug-in (DialogMatchUpdater) from the cloud
    /// storage: the storage's manifest names the plug-in of each release; an update keeps the replaced one as a
    /// backup, and the product must restart while the backup cannot be deleted.
    /// </summary>
    public class DialogMatchUpdaterTests : IDisposable
    {
        /// <summary>
        /// A storage that holds its objects in memory (only the reads the updater makes).
        /// </summary>
        private class MemoryStorage : IConnector
        {
            public readonly Dictionary<string, string> Objects = new Dictionary<string, string>();

            public bool IsReadOnly { get { return true; } }
            public Task<string> GetObjectAsync(string keyName, string bucketName)
            {
                string text;
                if (!Objects.TryGetValue(bucketName + "/" + keyName, out text)) throw new FileNotFoundException(keyName);
                return Task.FromResult(text);
            }
            public Task GetObjectAsync(string keyName, string bucketName, string localPath)
            {
                File.WriteAllText(localPath, GetObjectAsync(keyName, bucketName).Result);
                return Task.FromResult(0);
            }
            public Task<Manifest> GetVersionManifestAsync() { throw new NotSupportedException(); }
            public Task<string> GetRelaseNotesAsync() { throw new NotSupportedException(); }
            public Task<bool> PutReleaseNotesAsync(string notes) { throw new NotSupportedException(); }
            public Task<bool> PutVersionManifestAsync(Stream payLoad) { throw new NotSupportedException(); }
            public Task<bool> PutVersionManifestAsync(Manifest manifest) { throw new NotSupportedException(); }
            public Task<bool> PutInstallerAsync(string channelKey, Stream payLoad) { throw new NotSupportedException(); }
            public Task GetInstallerAsync(string channelKey, string localPath) { throw new NotSupportedException(); }
            public Task<bool> DeleteObjectAsync(string keyName) { throw new NotSupportedException(); }
            public Task<bool> DeleteObjectAsync(string keyName, string bucketName) { throw new NotSupportedException(); }
            public Task<IEnumerable<string>> ListObjectKeysAsync(string readFromKey, int maxKeys, string bucketName) { throw new NotSupportedException(); }
            public Task<bool> PutObjectAsync(string keyName, Stream payLoad, string bucketName, bool isPublicRead = false) { throw new NotSupportedException(); }
            public Task<bool> PutObjectAsync(string keyName, string bodyContent, string bucketName, bool isPublicRead = false) { throw new NotSupportedException(); }
        }

        private readonly string folder = Path.Combine(Path.GetTempPath(), "dialogmatch-" + Guid.NewGuid().ToString("N"));
        private readonly MemoryStorage storage = new MemoryStorage();
        private readonly DialogMatchUpdater updater;
        private readonly string plugin;

        public DialogMatchUpdaterTests()
        {
            Directory.CreateDirectory(folder);
            plugin = Path.Combine(folder, "Telerik.TestStudio.DialogMatches.dll");
            File.WriteAllText(plugin, "old");
            updater = new DialogMatchUpdater(storage, "updates", plugin);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private void Publish(string release, string key, string content)
        {
            var manifest = new DialogMatchManifest { ReleaseDialogMatchAssemblies = new Dictionary<string, string> { { release, key } } };
            storage.Objects["updates/" + Constants.DialogMatchesManifestKey] = JsonConvert.SerializeObject(manifest);
            storage.Objects["updates/" + key] = content;
        }

        [Fact]
        public async Task The_plugin_of_this_release_replaces_the_installed_one_until_a_restart()
        {
            Publish(updater.Release, "plugins/2/DialogMatches.dll", "new");
            Assert.True(await updater.IsNewDialogMatchAssemblyAvailableAsync());

            Assert.True(await updater.UpdateCurrentDialogMatchAssemblyAsync());

            Assert.Equal("new", File.ReadAllText(plugin));
            Assert.Equal("old", File.ReadAllText(plugin + ".bak"));
            Assert.False(await updater.IsNewDialogMatchAssemblyAvailableAsync());
            Assert.True(await updater.IsProductRestartRequiredAsync());
            // nothing holds the backup here, so it goes and no restart is needed any more
            await updater.CleanUpDialogMatchAssemblyBackUpAsync();
            Assert.False(await updater.IsProductRestartRequiredAsync());
        }

        [Fact]
        public async Task Nothing_is_offered_or_changed_without_a_plugin_for_this_release()
        {
            Publish("0.0.0.1", "plugins/1/DialogMatches.dll", "new");
            Assert.False(await updater.IsNewDialogMatchAssemblyAvailableAsync());
            Assert.False(await updater.UpdateCurrentDialogMatchAssemblyAsync());
            Assert.Equal("old", File.ReadAllText(plugin));

            // an unreachable storage offers nothing either
            storage.Objects.Clear();
            Assert.False(await updater.IsNewDialogMatchAssemblyAvailableAsync());
        }
    }
}
