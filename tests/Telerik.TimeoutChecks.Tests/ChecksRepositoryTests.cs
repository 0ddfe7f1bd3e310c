using System;
using System.Collections;
using System.IO.IsolatedStorage;
using Telerik.TimeoutChecks;
using Telerik.TimeoutChecks.Models;
using Telerik.TimeoutChecks.Storage;
using Xunit;

namespace Telerik.TimeoutChecks.Tests
{
    public class NamedCheck : Check, IEquatable<NamedCheck>
    {
        public NamedCheck() { }

        public NamedCheck(string name, DateTime time) : base(time) { this.Name = name; }

        [System.Xml.Serialization.XmlAttribute]
        public string Name { get; set; }

        public bool Equals(NamedCheck other) { return other != null && other.Name == this.Name; }
    }

    public class NamedChecksStorage : ChecksIsolatedStorage<NamedChecksStorage, NamedCheck>
    {
        // A file of its own each run (the store belongs to the library's assembly, not to the tests); the test
        // removes it at the end.
        private static readonly string Path = "TimeoutChecksTests-" + Guid.NewGuid().ToString("N") + ".xml";

        public override string StoragePath { get { return Path; } }
    }

    public class ChecksRepositoryTests : IDisposable
    {
        // The file is in the library's store, named by the calling assembly, which the test can't open by the same
        // call: it is removed from whichever of the user's stores holds it, and the store with it when that is empty.
        public void Dispose()
        {
            string path = new NamedChecksStorage().StoragePath;
            IEnumerator stores = IsolatedStorageFile.GetEnumerator(IsolatedStorageScope.User);
            while (stores.MoveNext())
            {
                using (var store = (IsolatedStorageFile)stores.Current)
                {
                    if (store.FileExists(path))
                    {
                        store.DeleteFile(path);
                        if (store.GetFileNames("*").Length == 0 && store.GetDirectoryNames("*").Length == 0)
                            store.Remove();
                    }
                }
            }
        }

        [Fact]
        public void InvalidateOldChecks_RemovesDueCheck_KeepsOthers_AndPersists()
        {
            var repository = new ChecksRepository<NamedChecksStorage, NamedCheck>();
            repository.AddCheck(new NamedCheck("old", DateTime.UtcNow.AddDays(-2)));
            repository.AddCheck(new NamedCheck("fresh", DateTime.UtcNow.AddHours(-1)));
            repository.AddCheck(new NamedCheck("fresh", DateTime.UtcNow.AddDays(-5)));
            var manager = new ChecksRepositoryManager<NamedCheck>(repository, TimeSpan.FromDays(1));

            manager.InvalidateOldChecks();

            var reloaded = new ChecksRepository<NamedChecksStorage, NamedCheck>().GetChecks();
            var check = Assert.Single(reloaded);
            Assert.Equal("fresh", check.Name);
            Assert.False(manager.CheckIsExpired(check));
        }

        [Fact]
        public void CheckIsExpired_DueAtTheInterval_AndForUnreadableTime()
        {
            var manager = new ChecksRepositoryManager<NamedCheck>(null, TimeSpan.FromHours(1));

            Assert.True(manager.CheckIsExpired(new NamedCheck("due", DateTime.UtcNow.AddHours(-1))));
            Assert.False(manager.CheckIsExpired(new NamedCheck("notDue", DateTime.UtcNow.AddMinutes(-59))));
            Assert.True(manager.CheckIsExpired(new NamedCheck { LastChecked = "not a date" }));
        }
    }
}
