using System;
using System.IO;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Win32.Dialogs;
using Newtonsoft.Json;
using Telerik.TestStudio.Aws;

namespace ArtOfTest.WebAii.Design.DialogMatchUpdate
{
    /// <summary>
    /// Updates the dialog-match plug-in (the assembly the framework's dialog monitor loads from its own folder) from the
    /// cloud storage: the storage's dialog-match manifest (DialogMatchManifest, under the storage's
    /// DialogMatchesManifestKey) names, for each release of the product, the object of
    /// the plug-in built for it. An update keeps the replaced plug-in as a backup beside it until it can be deleted:
    /// while the running product still holds it, the product must restart to use the new one.
    /// </summary>
    public class DialogMatchUpdater : IDialogMatchUpdater
    {
        private const string BackupExtension = ".bak";
        private const string SourceExtension = ".source";

        private readonly IConnector connector;
        private readonly string bucketName;
        private readonly string assemblyPath;

        /// <param name="connector">The cloud storage.</param>
        /// <param name="bucketName">The storage's container of the manifest and the plug-ins.</param>
        public DialogMatchUpdater(IConnector connector, string bucketName)
            : this(connector, bucketName, Path.Combine(Path.GetDirectoryName(typeof(DialogMonitor).Assembly.Location), DialogMonitor.DialogMatchesAssemblyFileName))
        {
        }

        internal DialogMatchUpdater(IConnector connector, string bucketName, string assemblyPath)
        {
            this.connector = connector;
            this.bucketName = bucketName;
            this.assemblyPath = assemblyPath;
        }

        /// <summary>
        /// The product's release, whose plug-in the manifest names.
        /// </summary>
        internal string Release
        {
            get { return typeof(DialogMatchUpdater).Assembly.GetName().Version.ToString(); }
        }

        public async Task<bool> IsNewDialogMatchAssemblyAvailableAsync()
        {
            string key = await GetReleaseAssemblyKeyAsync();
            return key != null && key != ReadInstalledKey();
        }

        public async Task<bool> UpdateCurrentDialogMatchAssemblyAsync()
        {
            string key = await GetReleaseAssemblyKeyAsync();
            if (key == null)
            {
                return false;
            }

            string downloaded = assemblyPath + ".new";
            try
            {
                await connector.GetObjectAsync(key, bucketName, downloaded);
                if (File.Exists(assemblyPath))
                {
                    File.Delete(assemblyPath + BackupExtension);
                    File.Move(assemblyPath, assemblyPath + BackupExtension);
                }
                File.Move(downloaded, assemblyPath);
                File.WriteAllText(assemblyPath + SourceExtension, key);
                return true;
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (File.Exists(downloaded))
                {
                    File.Delete(downloaded);
                }
                return false;
            }
        }

        public Task CleanUpDialogMatchAssemblyBackUpAsync()
        {
            try
            {
                File.Delete(assemblyPath + BackupExtension);
            }
            catch (IOException)
            {
                // still held by the running product
            }
            catch (UnauthorizedAccessException)
            {
            }
            return Task.FromResult(0);
        }

        public Task<bool> IsProductRestartRequiredAsync()
        {
            return Task.FromResult(File.Exists(assemblyPath + BackupExtension));
        }

        /// <summary>
        /// The storage's object of this release's plug-in; null when the manifest names none or cannot be read.
        /// </summary>
        private async Task<string> GetReleaseAssemblyKeyAsync()
        {
            try
            {
                string text = await connector.GetObjectAsync(Constants.DialogMatchesManifestKey, bucketName);
                var manifest = JsonConvert.DeserializeObject<DialogMatchManifest>(text);
                string key;
                if (manifest != null && manifest.ReleaseDialogMatchAssemblies != null
                    && manifest.ReleaseDialogMatchAssemblies.TryGetValue(Release, out key))
                {
                    return key;
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
            return null;
        }

        private string ReadInstalledKey()
        {
            string path = assemblyPath + SourceExtension;
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }
}
