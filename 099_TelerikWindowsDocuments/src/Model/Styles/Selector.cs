namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Picks one value out of <paramref name="source"/>: a style property out of its properties
    /// object, or a default out of a document.
    /// </summary>
    public delegate TResult Selector<TSource, TResult>(TSource source);

    /// <summary>
    /// Hands every style property definition its own index, in creation order.
    /// </summary>
    internal static class GlobalPropertyIndexGenerator
    {
        private static int lastIndex;

        public static int GetNext()
        {
            return System.Threading.Interlocked.Increment(ref lastIndex);
        }
    }
}
