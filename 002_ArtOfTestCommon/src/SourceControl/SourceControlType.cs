/*
 * Source control providers: None, which is zero and the default, or TFS.
 */
namespace ArtOfTest.Common.SourceControl
{
    enum SourceControlType
    {
        None = 0,
        TFS,
    }
}
