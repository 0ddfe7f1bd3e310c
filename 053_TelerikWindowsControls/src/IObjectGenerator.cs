namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents an object that is able to generate new object instances for <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IObjectGenerator<T>
    {
        /// <summary>
        /// Creates new instance of an object.
        /// </summary>
        T CreateNew();

        /// <summary>
        /// Creates new instance of an object.
        /// </summary>
        T CreateNew(T item);
    }
}
