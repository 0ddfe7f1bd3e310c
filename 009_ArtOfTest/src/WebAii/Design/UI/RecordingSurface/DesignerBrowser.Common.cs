// Declared nowhere in the first commit: the part of the partial DesignerBrowser that both constructors call for a
// top-level browser (not a frame), written from them and from the members it readies.
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal partial class DesignerBrowser
    {
        /// <summary>
        /// Readies a top-level designer browser: its lookup of frames by unique id (frames share the top browser's)
        /// and the watcher's window events, which Suspend and Resume take off and put back.
        /// </summary>
        private void InitializeDesignerBrowserCommon()
        {
            _frameInfoUniqueId = new Dictionary<string, FrameInfo>();
            Resume();
        }
    }
}
