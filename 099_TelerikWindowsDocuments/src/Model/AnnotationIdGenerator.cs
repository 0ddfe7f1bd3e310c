/*
 * Hands out integer IDs from a static counter starting at int.MinValue, so the first returns
 * int.MinValue + 1; a lock serializes increments.
 */
namespace Telerik.Windows.Documents.Model
{
    internal static class AnnotationIdGenerator
    {
        static int lastId = int.MinValue;
        static readonly object LockObject = new object();

        public static int GetNext()
        {
            lock (LockObject)
            {
                lastId++;
                int result = AnnotationIdGenerator.lastId;
                return result;
            }
        }
    }
}
