using System.Collections.Generic;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The recorder window of web tests (the host's Recorders entry of TestType.Web).
    /// </summary>
    public interface IWebRecorderWindowManager : IRecorderWindowManager
    {
        /// <summary>
        /// The browsers a recorder is connected to now.
        /// </summary>
        IEnumerable<Browser> GetRunningRecorders();

        /// <summary>
        /// Puts the recording browser on the left (right) half of the screen, beside the IDE.
        /// </summary>
        void TileRecorderLeft();
        void TileRecorderRight();
    }
}
