/*
 * Describes one execution machine (id, network name, OS, installed browsers, status, service
 * address, a DB state number and a user name) for both data contract serialization and XML
 * persistence. SaveTo and LoadFrom write and read the same keys from XmlDataKeys, so a key changed
 * in one must also change in the other. UserName is a data member but is neither written to nor
 * read from XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Serialization;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    [DataContract]
    public class Machine : IXmlPersistable
    {
        private class XmlDataKeys
        {
            public const string Id = "Id";
            public const string NetworkName = "NetworkName";
            public const string OperatingSystem = "OperatingSystem";
            public const string InstalledBrowsers = "InstalledBrowsers";
            public const string Status = "Status";
            public const string ServiceUri = "ServiceUri";
            public const string DBState = "DBState";
        }

        private Guid _id;
        private string _name;
        private string _os;
        private BrowserInformation[] _browsers;
        private MachineStatus _status;
        private string _uri;
        private int _dbState;

        [DataMember]
        public Guid Id { get => _id; set => _id = value; }

        [DataMember]
        public string NetworkName { get => _name; set => _name = value; }

        [DataMember]
        public string OperatingSystem { get => _os; set => _os = value; }

        [DataMember]
        public BrowserInformation[] InstalledBrowsers { get => _browsers; set => _browsers = value; }

        [DataMember]
        public MachineStatus Status { get => _status; set => _status = value; }

        [DataMember]
        public string ServiceUri { get => _uri; set => _uri = value; }

        /// <summary>
        /// IsRequired = false lets contracts that lack DBState, or UserName below, still
        /// deserialize, leaving the property at its default.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int DBState { get => _dbState; set => _dbState = value; }

        [DataMember(IsRequired = false)]
        public string UserName { get; set; }

        #region IXmlPersistable

        public string RootName => "Machine";

        /// <summary>
        /// Builds a new Version from the designer version string on each access.
        /// </summary>
        public Version CurrentVersion => new Version(ArtOfTest.Common.Design.VersionConstants.DesignerVersion);

        public void SaveTo(XmlStoreNode store)
        {
            // The Guid is stored as text and parsed back in LoadFrom.
            store.AddValue(XmlDataKeys.Id, _id.ToString());
            store.AddValue(XmlDataKeys.NetworkName, _name);
            store.AddValue(XmlDataKeys.OperatingSystem, _os);
            // Browsers are stored as a List and turned back into an array in LoadFrom.
            store.AddValue(XmlDataKeys.InstalledBrowsers, new List<BrowserInformation>(_browsers));
            store.AddValue(XmlDataKeys.Status, _status);
            store.AddValue(XmlDataKeys.ServiceUri, _uri);
            store.AddValue(XmlDataKeys.DBState, _dbState);
        }

        public void LoadFrom(XmlStoreNode store)
        {
            string id= store.GetValue<string>(XmlDataKeys.Id);
            // A missing or empty id leaves _id as it was, which is Guid.Empty on a new instance.
            if (!string.IsNullOrEmpty(id))
                _id = new Guid(id);
            _name = store.GetValue<string>(XmlDataKeys.NetworkName);
            _os = store.GetValue<string>(XmlDataKeys.OperatingSystem);
            var bInfo = store.GetValue<List<BrowserInformation>>(XmlDataKeys.InstalledBrowsers);
            // A missing browser list keeps the current array instead of setting it to null.
            if (bInfo != null) _browsers = bInfo.ToArray();
            _status = store.GetValue<MachineStatus>(XmlDataKeys.Status);
            _uri = store.GetValue<string>(XmlDataKeys.ServiceUri);
            _dbState = store.GetValue<int>(XmlDataKeys.DBState);
        }

        /// <summary>
        /// Browsable(false) hides this property from property grids.
        /// </summary>
        [Browsable(false)]
        public XmlBlob XmlBlob { get; set; }

        #endregion IXmlPersistable
    }
}
