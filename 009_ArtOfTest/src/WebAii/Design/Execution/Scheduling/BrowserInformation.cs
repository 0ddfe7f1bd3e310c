using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Serialization;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    /// <summary>
    /// This class has been added temporary until the client will be reimplemented without wcf
    /// </summary>
    [DataContract]
    [Obsolete("Use Telerik.TestStudio.Shared.Communication.Transports instead. Use this type only for deserializing legacy results.")]
    public class BrowserInformation : IXmlPersistable
    {

        #region Members

        /// <summary>
        /// These fields back both the DataContract members and the XML persistence.
        /// </summary>
        private Core.BrowserType _type;
        private string _version;
        private bool _isConfigured;

        [DataMember]
        public Core.BrowserType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        [DataMember]
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        [DataMember]
        public bool IsConfigured
        {
            get
            {
                return _isConfigured;
            }
            set
            {
                _isConfigured = value;
            }
        }

        /// <summary>
        /// A null transport gives null rather than an empty object.
        /// </summary>
        internal static BrowserInformation FromTransport(BrowserInformationTransport browserInformation)
        {
            if (browserInformation == null)
            {
                return null;
            }

            return new BrowserInformation()
            {
                Type = ToBrowserType(browserInformation.Type),
                Version = browserInformation.Version,
                IsConfigured = browserInformation.IsConfigured
            };
        }

        /// <summary>
        /// The framework's browser type of a transport's browser (the transports number their browsers otherwise).
        /// </summary>
        private static Core.BrowserType ToBrowserType(Telerik.TestStudio.Shared.Communication.Enums.BrowserType type)
        {
            switch (type)
            {
                case Telerik.TestStudio.Shared.Communication.Enums.BrowserType.IE:
                    return Core.BrowserType.InternetExplorer;
                case Telerik.TestStudio.Shared.Communication.Enums.BrowserType.Firefox:
                    return Core.BrowserType.FireFox;
                case Telerik.TestStudio.Shared.Communication.Enums.BrowserType.Safari:
                    return Core.BrowserType.Safari;
                case Telerik.TestStudio.Shared.Communication.Enums.BrowserType.Chrome:
                    return Core.BrowserType.Chrome;
                case Telerik.TestStudio.Shared.Communication.Enums.BrowserType.Edge:
                    return Core.BrowserType.MicrosoftEdge;
                case Telerik.TestStudio.Shared.Communication.Enums.BrowserType.EdgeChromium:
                    return Core.BrowserType.EdgeChromium;
                default:
                    return Core.BrowserType.NotSet;
            }
        }

        /// <summary>
        /// A null sequence gives null; null entries stay as null elements in the array.
        /// </summary>
        internal static BrowserInformation[] FromTransport(IEnumerable<BrowserInformationTransport> browserInformation)
        {
            if (browserInformation == null)
            {
                return null;
            }
            List<BrowserInformation> results = new List<BrowserInformation>();
            foreach (var info in browserInformation)
            {
                results.Add(FromTransport(info));
            }
            return results.ToArray();
        }

        #endregion
        #region IXmlPersistable Members

        public string RootName
        {
            get { return  "BrowserInformation"; }
        }


        public System.Version CurrentVersion
        {
            get { return new System.Version(VersionConstants.DesignerVersion); }
        }

        /// <summary>
        /// IsConfigured is not written to XML, so after LoadFrom it keeps its default of false even
        /// though a key for it exists.
        /// </summary>
        public void SaveTo(Common.Serialization.XmlStoreNode store)
        {
            store.AddValue(XmlDataKeys.BrowserType, _type);
            store.AddValue(XmlDataKeys.BrowserVersion, _version);
        }

        public void LoadFrom(Common.Serialization.XmlStoreNode store)
        {
            _type = store.GetValue<Core.BrowserType>(XmlDataKeys.BrowserType);
            _version = store.GetValue<string>(XmlDataKeys.BrowserVersion);
        }

        [Browsable(false)]
        public Common.Serialization.XmlBlob XmlBlob
        {
            get;
            set;
        }

        private class XmlDataKeys
        {
            public const string BrowserType = "BrowserType";
            /// <summary>
            /// Saved under the key "Version", not "BrowserVersion"; changing it would stop old
            /// files from loading.
            /// </summary>
            public const string BrowserVersion = "Version";
            public const string IsConfigured = "IsConfigured";
        }

        #endregion

    }
}
