using System;
using System.IO;

namespace Telerik.BuildTasks.Tests
{
    /// <summary>
    /// A new folder under the temp path for one test's files, deleted afterwards.
    /// </summary>
    internal sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            this.Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "buildtasks-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Path);
        }

        public string Path { get; }

        public string Write(string name, string text)
        {
            var file = System.IO.Path.Combine(this.Path, name);
            File.WriteAllText(file, text);
            return file;
        }

        public void Dispose()
        {
            Directory.Delete(this.Path, true);
        }
    }
}
