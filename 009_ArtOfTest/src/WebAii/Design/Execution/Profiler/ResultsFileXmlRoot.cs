using System;
using System.Collections.Generic;
using System.Linq;

using Telerik.TestStudio.Interfaces.Profiler;


using ArtOfTest.Common.Serialization;
using System.Runtime.Serialization;
using Telerik.TestStudio.Interfaces.Storage;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    [Serializable()]
	[DataContract(Name="ResultsFile")]
    public class  ResultsFileXmlRoot : IXmlPersistable, IDataTransport, IDispatchableTestResult
    {
        #region Fields
        /// <summary>
        /// The name of the index these results are filed under in cloud storage.
        /// </summary>
        public const string CLOUD_STORAGE_INDEX_NAME = "CloudPerfResult";


        [DataMember]
        [Obsolete]
        public Dictionary<string, byte[]> ConfigurationStreams;

        [DataMember]
        [Obsolete]
        public Dictionary<string, byte[]> SampleStreams;
        #endregion

        #region Constructors
        public ResultsFileXmlRoot()
        {
            // Every new instance is stamped with this fixed version and a fresh Id, and
            // deserialized data can overwrite both.
            Version = new Version("2020.1.306.0");
            Id = Guid.NewGuid();
        }

        #endregion

        #region Properties

        [DataMember]
        public Guid TestId { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid DispatchGroupId { get; set; }
        
        #endregion
        /// <summary>
        /// This attribute sits above the doc comment, so the doc comment is not attached to the
        /// property.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Configurations for each plugin, to the plugin name as key (getId) which is the GUID of the 
        /// entire Plugin. NOT the reported pluginId every plugin can have
        /// when passing back configurations from server back to the client.
        /// </summary>
        public Dictionary<string, IResultFileStoredConfiguration> Configurations { get; set; }

        [DataMember]
        /// <summary>
        /// Samples from each plugin, with the plugin guid as the string/key
        /// </summary>
        public Dictionary<string, IProfilerPluginConfigurationSettings>  Samples { get; set; }

        [DataMember]
        public List<ProfilerTestStep> Steps { get; set; }

        /// <summary>
        /// Any samples received from the profiler server. (these can be from plugins not loaded locally)
        /// </summary>
        [DataMember]
        public Dictionary<string, IProfilerPluginConfigurationSettings>
                    ServerEnumeratedSamples { get; set; }

        /// <summary>
        /// Represents the version of the file. This property will also
        /// be "serialized" by the serializer.
        /// </summary>
        [DataMember]
        public Version Version { get;  set; }

        #region IXmlPersistable Members

		#region Obsolete
		/// <summary>
		/// RootName is fixed and CurrentVersion is an auto property, kept only to satisfy
		/// IXmlPersistable.
		/// </summary>
		[Obsolete]
        public string RootName
        {
            get
            {
                return "ResultsFile";
            }
        }

		[Obsolete]
        public Version CurrentVersion
        {
            get;
            set;
        }

		/// <summary>
		/// The body is empty, so nothing of this object is written through the XML store path; only
		/// the DataContract members are persisted.
		/// </summary>
		[Obsolete]
        public void SaveTo(XmlStoreNode store)
        {
        }

		/// <summary>
		/// The body is empty, so nothing is read back through the XML store path and the object
		/// keeps its constructor values.
		/// </summary>
		[Obsolete]
        public void LoadFrom(XmlStoreNode store)
        {
        }


		[Obsolete]
        public XmlBlob XmlBlob
        {
            get;
            set;
        }
		#endregion
        #endregion

    }
}
