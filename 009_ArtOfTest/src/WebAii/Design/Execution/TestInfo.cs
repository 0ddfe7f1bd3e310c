/*
 * Identifies a test by id and file path, with a path type, for passing between execution
 * components as JSON; the loaded Test object itself is not serialized. Its XML support is
 * read-only: SaveTo throws, and LoadFrom reads only the id and path.
 */
using System;

using ArtOfTest.Common.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using Newtonsoft.Json;
using System.ComponentModel;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution
{
    [JsonObject(MemberSerialization.OptIn)]
    public class TestInfo : IXmlPersistable
    {
        private string path;

        public TestInfo() { }

        public TestInfo(string id, string path, PathType pathtype = PathType.Default)
            : this()
        {
            this.PathType = pathtype;
            this.Id = id;
            this.path = path;
        }

        public override String ToString()
        {
            // Joins id and path with one space, e.g. id "42" and path "a.tstest" give "42
            // a.tstest"; a null member becomes an empty string.
            return $"{this.Id} {this.path}";
        }

        [JsonProperty]
        public string Id { get; set; }

        [JsonProperty]
        public string Path
        {
            get => path;
            // The setter is private, so the path comes only from the constructor, LoadFrom, or
            // Json.NET, which can use a private setter on a property marked JsonProperty.
            private set => path = value;
        }

        [JsonProperty]
        public PathType PathType { get; set; }

        public TestBase Test { get; set; }

        #region XmlBlobable Members
        [Browsable(false)]
        public string RootName
        {
            get => "TestInfo";
        }

        [Browsable(false)]
        public Version CurrentVersion
        {
            // Parses VersionConstants.DesignerVersion on every read, so a value that is not in
            // version format throws here.
            get => new Version(VersionConstants.DesignerVersion);
        }

        private class XmlDataKeys
        {
            public const string ID = "ID";
            public const string Path = "Path";
        }

        public void SaveTo(XmlStoreNode store)
        {
            throw new System.Runtime.Serialization.SerializationException("This class should be serialized via DCS or JSON.net");
        }

        public void LoadFrom(XmlStoreNode store)
        {
            this.Id = store.GetValue<string>(XmlDataKeys.ID);
            // PathType is not read, so it keeps the value it had before loading.
            this.path = store.GetValue<string>(XmlDataKeys.Path);
        }

        [Browsable(false)]
        public XmlBlob XmlBlob { get; set; }
        #endregion
    }
}
