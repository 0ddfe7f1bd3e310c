/*
 * Turns a version control conflict into the ArtOfTest ConflictInfo. It copies the server and local
 * paths and chooses a reason by exact, case-sensitive match on the conflict's brief message text.
 * The original Conflict is kept so callers can act on it.
 */
using System;
using AFS = ArtOfTest.Common.SourceControl;
using V = Microsoft.TeamFoundation.VersionControl.Client;

namespace ArtOfTest.Common.TFSClient
{
    class TFSConflictInfo:SourceControl.ConflictInfo
    {
        Microsoft.TeamFoundation.VersionControl.Client.Conflict _conflict;
        public TFSConflictInfo(Microsoft.TeamFoundation.VersionControl.Client.Conflict conflict)
        {
            RemotePath = conflict.YourServerItem;
            LocalPath = conflict.SourceLocalItem;
            // Any message other than these two exact strings leaves Reason unset by this
            // constructor, including the same text in another language or with different
            // punctuation.
            if ("A newer version exists on the server.".Equals(conflict.GetBriefMessage()))
            {
                Reason = AFS.ConflictReason.StaleLocalCopy;
            }
            else if ("You have a conflicting pending change.".Equals(conflict.GetBriefMessage()))
            {
                Reason = ArtOfTest.Common.SourceControl.ConflictReason.UnresolvedMergeConflict; ;
            }
            _conflict = conflict;
        }

        public Microsoft.TeamFoundation.VersionControl.Client.Conflict Conflict
        {
            get { return _conflict; }
        }
    }
}
