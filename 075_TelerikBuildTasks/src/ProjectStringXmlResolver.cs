/*
 * Serves text supplied by a delegate as a stream for matching paths, and falls back to
 * ProjectXmlResolver otherwise.
 */
using System;
using System.IO;

namespace Telerik.BuildTasks
{
    /// <summary>
    /// Gets merge or include fragment content from custom string resolver or the file system.
    /// </summary>
    public class ProjectStringXmlResolver : ProjectXmlResolver
    {
        /// <summary>
        /// Returns content for a path, or null to let the base class read the file.
        /// </summary>
        public Func<string, string> StringResolver;

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            if (this.StringResolver != null)
            {
                var absolutePath = absoluteUri.OriginalString;

                var content = this.StringResolver(absolutePath);

                if (content != null)
                {
                    var contentStream = new MemoryStream();
                    // StreamWriter is flushed but not disposed, since disposing it would close the
                    // MemoryStream.
                    TextWriter writer = new StreamWriter(contentStream);
                    writer.Write(content);
                    writer.Flush();
                    // Rewinds so the reader starts at the first byte.
                    contentStream.Position = 0;
                    return contentStream;
                }
            }

            return base.GetEntity(absoluteUri, role, ofObjectToReturn);
        }
    }
}
