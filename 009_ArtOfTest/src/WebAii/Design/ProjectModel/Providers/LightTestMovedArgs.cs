/*
 * Event data for a moved LightTest, carrying the test and the path it had before the move.
 */
using System;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class LightTestMovedArgs : EventArgs
    {
        public LightTest Test
        {
            get;
            private set;
        }
        public string OldPath
        {
            get;
            private set;
        }

        public LightTestMovedArgs(LightTest lTest, string oldPath)
        {
            Test = lTest;
            OldPath = oldPath;
        }
    }
}
