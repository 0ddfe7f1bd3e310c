/*
 * Maps a pending change onto the ArtOfTest PendingChangeInfo, copying its local path and delete
 * flag and keeping the original change.
 */
using Microsoft.TeamFoundation.VersionControl.Client;
using AFS=ArtOfTest.Common.SourceControl;

namespace ArtOfTest.Common.TFSClient
{
    class TFSPendingChangeInfo:AFS.PendingChangeInfo
    {
        PendingChange _change;

        public TFSPendingChangeInfo(PendingChange change)
        {
            _change = change;
            LocalPath = change.LocalItem;
            // ChangeType is a flags enum, so the mask marks a delete even when it is combined with
            // other kinds, such as Delete together with Lock.
            IsDelete = (change.ChangeType & ChangeType.Delete) == ChangeType.Delete;
        }

        public PendingChange PendingChange
        {
            get { return _change; }
        }
    }
}
