using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Communication;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Storage.Local;

namespace Telerik.TestStudio.Shared.Tests
{
    /// <summary>
    /// A stored item of a test project, as the program's own transports are.
    /// </summary>
    public class ProjectFile : IDataTransport
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Content { get; set; }

        public int Size { get; set; }
    }

    /// <summary>
    /// Items as files directly in the collection folder: "{id}.json".
    /// </summary>
    public class FlatPathBuilder : LocalSimplePathBuilder
    {
        public FlatPathBuilder(IFileReaderWriterSync io, params string[] parts) : base(io, parts) { }

        protected override string CollectionPathFormat => "{0}";

        protected override string FilenameFormat => "{0}.json";
    }

    /// <summary>
    /// Items in a folder of their own: "{id}/{id}.aiiresult".
    /// </summary>
    public class FolderPathBuilder : LocalComplexPathBuilder
    {
        public FolderPathBuilder(IFileReaderWriterSync io, params string[] parts) : base(io, parts) { }

        protected override string CollectionPathFormat => "{0}";

        protected override string FilenameFormat => "{0}.aiiresult";
    }

    /// <summary>
    /// Json.NET behind the program's serializer interface.
    /// </summary>
    public class JsonSerializerService : ISerializerService
    {
        public JsonSerializerSettings SerializerSettings { get; } = new JsonSerializerSettings();

        public string SerializeToJSON(object objectToSerialize, bool autoLoad = true) => JsonConvert.SerializeObject(objectToSerialize, SerializerSettings);

        public T DeserializeFromJSON<T>(string serializedObject, bool autoLoad = true) => JsonConvert.DeserializeObject<T>(serializedObject, SerializerSettings);

        public string SerializeToJSON(object objectToSerialize, IEnumerable<Type> knownTypes) => SerializeToJSON(objectToSerialize);

        public T DeserializeFromJSON<T>(string serializedObject, IEnumerable<Type> knownTypes) => DeserializeFromJSON<T>(serializedObject);
    }

    public sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tss-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public void Dispose()
        {
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }

    public static class Clients
    {
        /// <summary>
        /// The exceptions the program's callers hand to the mapper.
        /// </summary>
        public static StatusCodeToExceptionMapper Mapper() => new StatusCodeToExceptionMapper(new ServiceExecutionException[]
        {
            new TestRunFailedException(),
            new NoDronesRegisteredException(),
            new StorageNotReachableException(),
            new EndPointNotImplementedException(),
            new Telerik.TestStudio.Services.Common.Exceptions.SourceControlNotReachableException(),
        });

        public static ExecutionManagerCommunicationLayer ExecutionManager(Uri uri) =>
            new ExecutionManagerCommunicationLayer(uri, new JsonSerializerService(), new HttpClient(), Mapper());

        public static ProcessManagerCommunicationLayer ProcessManager(Uri uri) =>
            new ProcessManagerCommunicationLayer(uri, new JsonSerializerService(), new HttpClient(), Mapper());

        /// <summary>
        /// An address on 127.0.0.1 where nothing listens.
        /// </summary>
        public static Uri DeadUri()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return new Uri($"http://127.0.0.1:{port}/");
        }
    }
}
