using System;
using System.IO;
using System.Net;
using System.Xml;

namespace Telerik.BuildTasks
{
    /// <summary>
    /// Serves external entities only as file streams opened directly from the URI text.
    /// </summary>
    public class ProjectXmlResolver : XmlResolver
    {
        public override ICredentials Credentials
        {
            set
            {
                throw new NotImplementedException();
            }
        }

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            // Requests for Stream or object also pass this check, because FileStream is assignable
            // to them.
            if (ofObjectToReturn.IsAssignableFrom(typeof(FileStream)))
            {
                // OriginalString is used rather than LocalPath, so the URI text must already be a
                // usable file path.
                var absoluteFile = absoluteUri.OriginalString;
                var fileStream = File.OpenRead(absoluteFile);
                return fileStream;
            }

            throw new NotImplementedException(string.Format(
                "GetEntity of Type {0} not implemented.",
                ofObjectToReturn));
        }
    }
}
