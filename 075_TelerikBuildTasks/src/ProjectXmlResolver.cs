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
                // LocalPath, not the URI text: an include resolved against its document is a
                // "file:///..." URI, which is no file path.
                var absoluteFile = absoluteUri.LocalPath;
                return File.OpenRead(absoluteFile);
            }

            throw new NotImplementedException(string.Format(
                "GetEntity of Type {0} not implemented.",
                ofObjectToReturn));
        }
    }
}
