/*
 * Source control states of an item, combining local and remote changes (for example
 * CheckedOutAndRemotelyDeleted), plus Uncontrolled and Offline.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    public enum VisualSourceControlStatus
    {
        Uncontrolled,
        Unmodified,
        CheckedOut,
        LocallyAdded,
        LocallyDeleted,
        RemotelyModified,
        CheckedOutAndRemotelyModified,
        RemotelyDeleted,
        CheckedOutAndRemotelyDeleted,
        Offline
    }
}
