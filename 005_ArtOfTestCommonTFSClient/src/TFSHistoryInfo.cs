/*
 * Carries a version control changeset inside the ArtOfTest HistoryInfo type so callers can get the
 * Changeset back. No base-class fields are filled from it here.
 */
using AFS = ArtOfTest.Common.SourceControl;
using V = Microsoft.TeamFoundation.VersionControl.Client;

namespace ArtOfTest.Common.TFSClient
{
    class TFSHistoryInfo:SourceControl.HistoryInfo
    {
        Microsoft.TeamFoundation.VersionControl.Client.Changeset _changeset;

        public TFSHistoryInfo(Microsoft.TeamFoundation.VersionControl.Client.Changeset changeset)
        {
            _changeset = changeset;
        }

        public Microsoft.TeamFoundation.VersionControl.Client.Changeset Changeset
        {
            get { return _changeset; }
        }
    }
}
