/*
 * Enumerates conflict causes: none, a stale local copy, or an unresolved merge.
 */
namespace ArtOfTest.Common.SourceControl
{
    enum ConflictReason
    {
        None,
        StaleLocalCopy,
        UnresolvedMergeConflict,
    }
}
