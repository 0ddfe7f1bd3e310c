/*
 * Distinguishes file entries from folder entries on the server.
 */
namespace ArtOfTest.Common.SourceControl
{
    enum ServerItemType
    {
        File,
        Folder        
    }
}
