/*
 * Serializable abstract implementation of IServerInfo, where subclasses must report the server
 * address and whether latest content can be fetched for remote execution.
 */
using System;
using System.Xml.Serialization;

namespace ArtOfTest.Common.SourceControl
{
	[Serializable]
    abstract public class ServerInfo : Telerik.TestStudio.SourceControl.IServerInfo
	{
        abstract public string ServerAddress
        {
            get;
        }
        abstract public bool CanGetLatestForRemoteExecution
        {
            get;
        }
    	
        protected ServerInfo()
		{
		}

	}
}
