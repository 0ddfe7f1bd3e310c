namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Provides common interface for clonning or copying an object instance to an existing one.
    /// </summary>
    public interface ICopyable<T>
    {
        /// <summary>
        /// Copy the current instance and return it.
        /// </summary>
        T Copy();

        /// <summary>
        /// Copy the current instance into the specified parameter <paramref name="other"/>.
        /// </summary>
        /// <param name="other"></param>
        void CopyFrom(T other);
    }
}
