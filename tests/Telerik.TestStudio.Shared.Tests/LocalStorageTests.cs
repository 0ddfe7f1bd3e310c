using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Storage;
using Telerik.TestStudio.Shared.Storage.Local;
using Xunit;

namespace Telerik.TestStudio.Shared.Tests
{
    public class LocalStorageTests
    {
        private static StorageDocument<ProjectFile> Document(string name, string content)
        {
            var id = Guid.NewGuid();
            return new StorageDocument<ProjectFile>
            {
                Id = id.ToString(),
                Data = new ProjectFile { Id = id, Name = name, Content = content },
                Metadata = new StorageMetadata { LastUpdatedBy = "tester", Schema = "1" },
            };
        }

        // Job: a project's load results are kept under <project>/Results/Load, one JSON file per
        // document, and read back whole.
        [Fact]
        public async Task StoresAndReadsBackAProjectsFiles()
        {
            using (var project = new TempFolder())
            {
                var session = new LocalStorageSession(project.Path);
                var io = new FileReaderWriterSync();
                var repository = new LocalStorageRepository<StorageDocument<ProjectFile>, ProjectFile>(io, new FlatPathBuilder(io, session.RepositoryUri));
                var login = Document("Login.tstest", "<Test/>");
                var search = Document("Search.tstest", "<Test steps='2'/>");

                await repository.Add(new[] { login, search });

                Assert.Equal(Path.Combine(project.Path, "Results", "Load"), session.RepositoryUri);
                Assert.True(File.Exists(Path.Combine(session.RepositoryUri, login.Data.Id + ".json")));
                var read = await repository.GetById(search.Data.Id.ToString());
                Assert.Equal("<Test steps='2'/>", read.Data.Content);
                Assert.Equal("tester", read.Metadata.LastUpdatedBy);
                Assert.Equal(new[] { "Login.tstest", "Search.tstest" }, (await repository.All()).Select(d => d.Data.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public async Task UpdateOverwritesAndDeleteRemovesTheItemFolder()
        {
            using (var project = new TempFolder())
            {
                var io = new FileReaderWriterSync();
                var repository = new LocalStorageRepository<StorageDocument<ProjectFile>, ProjectFile>(io, new FolderPathBuilder(io, project.Path));
                var doc = Document("a", "1");
                await repository.Add(doc);
                doc.Data.Content = "2";
                await repository.Update(doc);

                Assert.Equal("2", (await repository.GetSingle(d => d.Data.Name == "a")).Data.Content);
                Assert.True(File.Exists(Path.Combine(project.Path, doc.Data.Id.ToString(), doc.Data.Id + ".aiiresult")));

                await repository.Delete(doc);
                Assert.False(Directory.Exists(Path.Combine(project.Path, doc.Data.Id.ToString())));
                Assert.Null(await repository.GetById(doc.Data.Id.ToString()));
            }
        }

        [Fact]
        public async Task PagingCountsTheMatchingDocumentsBeforeThePage()
        {
            using (var folder = new TempFolder())
            {
                var io = new FileReaderWriterSync();
                var repository = new LocalStorageRepository<StorageDocument<ProjectFile>, ProjectFile>(io, new FlatPathBuilder(io, folder.Path));
                await repository.Add(Enumerable.Range(0, 5).Select(i => Document("f" + i, i % 2 == 0 ? "even" : "odd")));

                var page = await repository.All(d => d.Data.Content == "even", 1, 1);

                Assert.Single(page);
                Assert.Equal(3, page.TotalCount);
            }
        }

        [Fact]
        public async Task MissingCollectionGivesNothingAndUnreadableFilesAreSkipped()
        {
            using (var folder = new TempFolder())
            {
                var io = new FileReaderWriterSync();
                var missing = new LocalStorageRepository<StorageDocument<ProjectFile>, ProjectFile>(io, new FlatPathBuilder(io, Path.Combine(folder.Path, "none")));
                Assert.Empty(await missing.All());

                var repository = new LocalStorageRepository<StorageDocument<ProjectFile>, ProjectFile>(io, new FlatPathBuilder(io, folder.Path));
                await repository.Add(Document("good", "x"));
                File.WriteAllText(Path.Combine(folder.Path, "broken.json"), "{ not json");

                Assert.Equal("good", Assert.Single(await repository.All()).Data.Name);
            }
        }

        // A file holding a bare transport, without the document wrapper, is wrapped when a
        // serializer is given; without one the document comes back with no data.
        [Fact]
        public async Task BareTransportFileIsWrappedOnlyWithASerializer()
        {
            using (var folder = new TempFolder())
            {
                var io = new FileReaderWriterSync();
                var id = Guid.NewGuid();
                File.WriteAllText(Path.Combine(folder.Path, id + ".json"), JsonConvert.SerializeObject(new ProjectFile { Id = id, Name = "bare" }));

                var plain = new LocalStorageRepository<StorageDocument<ProjectFile>, ProjectFile>(io, new FlatPathBuilder(io, folder.Path));
                var withSerializer = new LocalStorageRepository<StorageDocument<ProjectFile>, ProjectFile>(io, new FlatPathBuilder(io, folder.Path), () => new JsonSerializerService());

                Assert.Null((await plain.GetById(id.ToString())).Data);
                Assert.Equal("bare", (await withSerializer.GetById(id.ToString())).Data.Name);
            }
        }
    }

    public class FileReaderWriterSyncTests
    {
        [Fact]
        public async Task WriteCreatesTheFolderAndReadGivesTheText()
        {
            using (var folder = new TempFolder())
            {
                var io = new FileReaderWriterSync();
                var path = Path.Combine(folder.Path, "a", "b", "f.txt");

                Assert.True(await io.WriteFileAsync(path, "héllo"));
                Assert.Equal("héllo", await io.ReadFileAsync(path));
            }
        }

        [Fact]
        public void DeleteTakesFoldersWithContentsAndAcceptsMissingPaths()
        {
            using (var folder = new TempFolder())
            {
                var io = new FileReaderWriterSync();
                var sub = Path.Combine(folder.Path, "sub");
                Directory.CreateDirectory(sub);
                File.WriteAllText(Path.Combine(sub, "x"), "x");
                var file = Path.Combine(folder.Path, "f");
                File.WriteAllText(file, "f");

                Assert.True(io.Delete(sub));
                Assert.True(io.Delete(file));
                Assert.True(io.Delete(Path.Combine(folder.Path, "never")));
                Assert.Empty(Directory.GetFileSystemEntries(folder.Path));
            }
        }

        [Fact]
        public async Task StreamsRoundTripFromTheStartAndMissingFileGivesNoStream()
        {
            using (var folder = new TempFolder())
            {
                var io = new FileReaderWriterSync();
                var path = Path.Combine(folder.Path, "d", "s.bin");
                var source = new MemoryStream(new byte[] { 1, 2, 3 });
                source.Position = 2;

                Assert.True(await io.SaveStreamToFileAsync(path, source));
                var copy = await io.SaveFileToStreamAsync(path);

                Assert.Equal(0, copy.Position);
                Assert.Equal(new byte[] { 1, 2, 3 }, ((MemoryStream)copy).ToArray());
                Assert.Null(await io.SaveFileToStreamAsync(Path.Combine(folder.Path, "none")));
            }
        }

        [Fact]
        public void WritableCheckLeavesNothingBehindAndFailsForAMissingFolder()
        {
            using (var folder = new TempFolder())
            {
                var io = new FileReaderWriterSync();

                Assert.True(io.CheckIfDirectoryIsWritable(folder.Path));
                Assert.Empty(Directory.GetFileSystemEntries(folder.Path));
                Assert.False(io.CheckIfDirectoryIsWritable(Path.Combine(folder.Path, "none")));
            }
        }
    }
}
