/*
 * Holds the settings for binding to a TFS server (name, port, HTTPS, 2010 flag, project
 * collection). It compares them by value and saves them to and loads them from XML attributes
 * under the root name TFSBindInfo.
 */
using System;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.WebAii.Design.UI.SourceControl
{
	internal class TFSBindInfo : IXmlPersistable
    {
        bool _useHttps;
        string _serverName;
        int _port;
		bool _tfs2010;
		string _tfs2010ProjectCollection;

		public TFSBindInfo()
        {
        }

		public TFSBindInfo(string server, int port, bool useHttps, bool tfs2010, string projectCollection)
        {
            _serverName = server;
            _port = port;
            _useHttps = useHttps;
			_tfs2010 = tfs2010;
			_tfs2010ProjectCollection = projectCollection;
        }

        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public bool UseHttps
        {
            get { return _useHttps; }
            set { _useHttps = value; }
        }

		public bool ServerIsTFS2010
		{
			get { return _tfs2010; }
			set { _tfs2010 = value; }
		}

		public string TeamProjectCollection
		{
			get { return _tfs2010ProjectCollection; }
			set { _tfs2010ProjectCollection = value; }
		}

		/// <summary>
		/// Server names must match exactly, case included, while project collections match ignoring
		/// case. Two null collections match, but null and empty do not.
		/// </summary>
		public override bool Equals(object obj)
		{
			TFSBindInfo bindInfo = obj as TFSBindInfo;
			if(bindInfo == null)
				return false;

			return
				string.Equals(ServerName, bindInfo.ServerName,
					StringComparison.Ordinal) &&
					Port == bindInfo.Port &&
					UseHttps == bindInfo.UseHttps &&
					ServerIsTFS2010 == bindInfo.ServerIsTFS2010 &&
					string.Equals(TeamProjectCollection,
						bindInfo.TeamProjectCollection,
						StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Builds a key from every field that Equals compares, lowering the collection so instances
		/// equal under its case-insensitive rule hash alike. For example, server tfs, port 8080, no
		/// HTTPS, 2010 on and collection Coll give tfs-8080-False-True-coll.
		/// </summary>
		public override int GetHashCode()
		{
			string temp = string.Empty;
			// A null or empty name adds nothing, so null and empty hash the same; this is allowed
			// even though Equals tells them apart.
			if (!string.IsNullOrEmpty(ServerName))
				temp += ServerName;

			temp +=
				"-" +
				this.Port.ToString() +
				"-" +
				this.UseHttps.ToString() +
				"-" +
				this.ServerIsTFS2010.ToString() +
				"-";

			if (!string.IsNullOrEmpty(TeamProjectCollection))
				temp += TeamProjectCollection.ToLowerInvariant();

			return temp.GetHashCode();
		}



		#region IXmlPersistable Members

		public string RootName
        {
            get { return "TFSBindInfo"; }
        }

        public Version CurrentVersion
        {
            get { return new System.Version("2012.2.1420.0"); }
        }

        public void SaveTo(XmlStoreNode store)
        {
            // These attribute names must stay the same as the names LoadFrom reads, so saved
            // settings can be read back.
            store.AddAttribute("ServerName", _serverName);
            store.AddAttribute("Port", _port);
            store.AddAttribute("UseHttps", _useHttps);
			store.AddAttribute("ServerIsTFS2010", _tfs2010);
			store.AddAttribute("TeamProjectCollection", _tfs2010ProjectCollection);
		}

        public void LoadFrom(XmlStoreNode store)
        {
            _serverName = store.GetAttribute<string>("ServerName");
            _port = store.GetAttribute<int>("Port");
			_useHttps = store.GetAttribute<bool>("UseHttps");
			_tfs2010 = store.GetAttribute<bool>("ServerIsTFS2010");
			_tfs2010ProjectCollection = store.GetAttribute<string>("TeamProjectCollection");
		}

        #endregion

        #region IXmlBlob Members

        public XmlBlob XmlBlob { get; set; }

        #endregion
    }
}
