using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Serialization;

using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
	/// <summary>
    /// Class storying information about the server
    /// </summary>
    [Serializable()]
	[DataContract]
    public class ProfilerServerMetadata : Telerik.TestingFramework.ICloneable<ProfilerServerMetadata>, IXmlPersistable
    {
        #region Fields
        Guid _serverId = Guid.Empty;
        string _strName;
        string _strDescription;
		bool _bCollectProfilerSampleData = true;
        string _strServerPath;
        /// <summary>
        /// New instances start on DefaultServerPort; the XML load path overwrites it with whatever
        /// port was stored.
        /// </summary>
        int _iServerPort = DefaultServerPort;
        ProfiledServerType _serverType;
        /// <summary>
        /// Left null until the ProfilerPluginSettings getter or a load assigns it, so code reading
        /// this field directly must handle null.
        /// </summary>
        Dictionary<Guid, IProfilerPluginConfigurationSettings> _profilerPluginSettings = null;
        #endregion

        #region Properties

        /// <summary>
        /// Indicates when data persistance, that collecting profiler sample data should be collected for
        /// results.
        /// </summary>
        [DataMember]
        public bool CollectProfilerSampleData
        {
            get { return _bCollectProfilerSampleData; }
            set { _bCollectProfilerSampleData = value; }
        }
        [DataMember]
        public string Description
        {
            get { return _strDescription; }
            set { _strDescription = value; }
        }
        [DataMember]
        public string Name
        {
            get { return _strName; }
            set { _strName = value; }
        }

        public void ClearSettingPlugins()
        {
            // The field is still null if nothing has touched ProfilerPluginSettings, so clearing
            // is skipped rather than allocating a dictionary.
            if (_profilerPluginSettings != null)
            {
                _profilerPluginSettings.Clear();
            }
        }
        /// <summary>
        /// Previously we used to encode/serialize a base64 string of each configuration. The hashtable would map
        /// a plugin id to a base64 string. <IProfilerPluginConfigurationSettings> This was done to ensure backward 
        /// compatibility and help us locate a specific plugin's configuration in case it is removed. 
        /// With the introduction of the server as a plugin, we now need to maintain three different plugins loaded all the time, basically at designtime. At one
        /// time a use can have the three configuration window opened for editing!
        /// instead of the old "encoding" hashtable, now we store a Hashtbale of Guids to the actual object that implements the IProfilerPluginConfigurationSettings plugin interface.
        /// 
        /// </summary>
        [DataMember]
        public Dictionary<Guid, IProfilerPluginConfigurationSettings> ProfilerPluginSettings
        {
            get
            {
                // Lazy creation means the getter never returns null, although the setter can still
                // store null, which the next get replaces with an empty dictionary.
                if (_profilerPluginSettings == null)
                {
                    _profilerPluginSettings = new Dictionary<Guid, IProfilerPluginConfigurationSettings>();
                }

                return _profilerPluginSettings;
            }
            set { _profilerPluginSettings = value; }
        }
        [DataMember]
        public Guid ServerId
        {
            get { return _serverId;}
            set { _serverId = value; }
        }
        [DataMember]
        public string ServerPath
        {
            get { return _strServerPath; }
            set { _strServerPath = value; }
        }
        [DataMember]
        public int ServerPort
        {
            get { return _iServerPort; }
            set { _iServerPort = value; }
        }
        [DataMember]
        public ProfiledServerType ServerType
        {
            get { return _serverType; }
            set { _serverType = value; }
        }
        #endregion

        #region ICloneable<ProfilerServerMetadata> Members

        /// <summary>
        /// Clones the existing <see cref="ProfilerServerMetadata"/> server into a new instance.
        /// </summary>
        /// <returns><see cref="ProfilerServerMetadata"/></returns>
        public ProfilerServerMetadata ShallowClone()
        {
            var clonedServer = new ProfilerServerMetadata();
            clonedServer._serverId = this._serverId;
            clonedServer._strName = this._strName;
            clonedServer._strDescription = this._strDescription;
            clonedServer._bCollectProfilerSampleData = this._bCollectProfilerSampleData;
            clonedServer._strServerPath = this._strServerPath;
            clonedServer._iServerPort = this._iServerPort;
            clonedServer._serverType = this._serverType;
            // The same dictionary instance is handed to the clone, so adding, removing or clearing
            // plugin settings on either server changes both. Going through the getter also creates
            // the dictionary on the source first if it was null.
            clonedServer.ProfilerPluginSettings = this.ProfilerPluginSettings; 
            return clonedServer;
        }

        /// <summary>
        /// Clones the existing <see cref="ProfilerServerMetadata"/> server into a new instance.
        /// </summary>
        /// <returns><see cref="ProfilerServerMetadata"/></returns>
        public ProfilerServerMetadata DeepClone()
        {
            //
            // this is boiled down because the code has changed to no persist the server metadata using the object
            // serializer. the C'tor of this class aka cloning is no some random logic, but the object itself, which we want to persis 
            // using .NET object serializer formatters.
            // 
            var clonedServer = ShallowClone();
            clonedServer.ProfilerPluginSettings = new Dictionary<Guid, IProfilerPluginConfigurationSettings>(this.ProfilerPluginSettings);
            return clonedServer;
        }


        #endregion

        #region IXmlPersistable Members

		#region Obsolete
		[Obsolete]
        string IXmlPersistable.RootName
        {
            get
            {
                return "ProfilerServerMetadata";
            }
        }

		[Obsolete]
        Version IXmlPersistable.CurrentVersion
        {
            // The version reported is always the current designer version, not the version the
            // data was saved with.
            get { return new Version(VersionConstants.DesignerVersion); }
        }

		[Obsolete]
        void IXmlPersistable.SaveTo(XmlStoreNode store)
        {
            // ServerId and the plugin settings are written as values and the other fields as
            // attributes, and LoadFrom must read each key with the same kind of call.
            store.AddValue(DataKeys.ServerId, this._serverId);
            store.AddAttribute(DataKeys.Name, this._strName);
            store.AddAttribute(DataKeys.Description, this._strDescription);
            store.AddAttribute(DataKeys.ShouldCollectProfilerSampleData, this._bCollectProfilerSampleData);
            store.AddAttribute(DataKeys.ServerPath, this._strServerPath);
            store.AddAttribute(DataKeys.ServerPort, this._iServerPort);
            store.AddAttribute(DataKeys.ServerType, this._serverType);

            // The raw field is written, so it is null when the getter has never been used.
            store.AddValue(DataKeys.ProfilerPluginSettings, this._profilerPluginSettings);

        }

		[Obsolete]
        void IXmlPersistable.LoadFrom(XmlStoreNode store)
        {
            this._serverId = store.GetValue<Guid>(DataKeys.ServerId);
            this._strName = store.GetAttribute<string>(DataKeys.Name);
            this._strDescription = store.GetAttribute<string>(DataKeys.Description);
            this._bCollectProfilerSampleData = store.GetAttribute<bool>(DataKeys.ShouldCollectProfilerSampleData);
            this._strServerPath = store.GetAttribute<string>(DataKeys.ServerPath);
            this._iServerPort = store.GetAttribute<int>(DataKeys.ServerPort);
            this._serverType = store.GetAttribute<ProfiledServerType>(DataKeys.ServerType);

            // This reads the "PluginConfigurations" entry, but the result is never used and is not
            // copied into the plugin settings.
            var hashTablePluginConfiguration = store.GetValue<Dictionary<string, byte[]>>("PluginConfigurations");

            var pluginSettings = store.GetValue<Dictionary<Guid, IProfilerPluginConfigurationSettings>>(DataKeys.ProfilerPluginSettings);
            
            // When no plugin settings were stored, the dictionary already on the object is kept
            // rather than set to null.
            if (pluginSettings != null)
            {
                this._profilerPluginSettings = pluginSettings;
            }

        }

		[Obsolete]
        ArtOfTest.Common.Serialization.XmlBlob IXmlPersistable.XmlBlob
        {
            get;
            set;
        }
		#endregion

        #endregion

        #region Helpers

        /// <summary>
        /// These strings are the keys in saved XML, and changing one stops earlier saved data from
        /// loading under that key.
        /// </summary>
        private static class DataKeys
        {
            public const string ServerId = "ServerId";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string ShouldCollectProfilerSampleData = "ShouldCollectProfilerSampleData";
            public const string ServerPath = "ServerPath";
            public const string ServerPort = "ServerPort";
            public const string PluginConfigurations = "PluginConfigurations";
            public const string ProfilerPluginSettings = "ProfilerPluginSettings";
            public const string ServerType = "ServerType";

        }
        #endregion

        /// <summary>
        /// The default port for the profiler server 55555
        /// </summary>
        public static readonly int DefaultServerPort = 55555;
    }
}
