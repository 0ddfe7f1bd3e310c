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
    }
}
