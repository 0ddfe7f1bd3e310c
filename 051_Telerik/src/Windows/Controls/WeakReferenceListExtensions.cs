namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Upkeep of a <see cref="WeakReferenceList{T}"/>.
    /// </summary>
    internal static class WeakReferenceListExtensions
    {
        /// <summary>
        /// Drops the entries whose items have been collected.
        /// </summary>
        internal static void CleanUp<T>(this WeakReferenceList<T> list) where T : class
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] == null)
                {
                    list.RemoveAt(i);
                }
            }
        }
    }
}
