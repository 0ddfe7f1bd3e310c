/*
 * Base contract for loading a T from a file path.
 */
namespace ArtOfTest.Common.Design
{
    public abstract class FileHandlerBase<T>
    {
        public abstract T LoadFromDisk(string filePath, bool autoLoadTypes);
    }
}
