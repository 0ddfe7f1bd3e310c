using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// The frames of a browser's document, one browser each in document order, also looked up by
    /// the frame's name (or, failing that, its id).
    /// </summary>
    public class FramesCollection : ReadOnlyCollection<Browser>
    {
        public FramesCollection(IList<Browser> frames)
            : base(frames)
        {
        }

        /// <summary>
        /// The frame with the name (else the id); null when no frame has it.
        /// </summary>
        public Browser this[string name]
        {
            get
            {
                foreach (Browser frame in this)
                {
                    if (frame.FrameInfo != null && string.Equals(frame.FrameInfo.Name, name, StringComparison.Ordinal))
                    {
                        return frame;
                    }
                }
                foreach (Browser frame in this)
                {
                    if (frame.FrameInfo != null && string.Equals(frame.FrameInfo.Id, name, StringComparison.Ordinal))
                    {
                        return frame;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The frame that the frame information's indexer (FrameInfo.GetIndexer) names: by name, id, src (the
        /// case of a URL aside) or index; null when no frame has it.
        /// </summary>
        public Browser this[FrameInfo info]
        {
            get
            {
                string keyName;
                object indexer = info.GetIndexer(out keyName);
                foreach (Browser frame in this)
                {
                    FrameInfo candidate = frame.FrameInfo;
                    if (candidate == null)
                    {
                        continue;
                    }
                    object value = keyName == "Index" ? (object)candidate.Index
                        : keyName == "Src" ? candidate.Src
                        : keyName == "Id" ? candidate.Id
                        : candidate.Name;
                    if (keyName == "Src" ? string.Equals((string)value, (string)indexer, StringComparison.OrdinalIgnoreCase) : Equals(value, indexer))
                    {
                        return frame;
                    }
                }
                return null;
            }
        }
    }
}
