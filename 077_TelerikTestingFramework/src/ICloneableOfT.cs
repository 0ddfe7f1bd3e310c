namespace Telerik.TestingFramework
{
    /// <summary>
    /// A typed copy of an object: a shallow one (fields copied, referenced objects shared) and a deep one.
    /// </summary>
    public interface ICloneable<T>
    {
        T ShallowClone();

        T DeepClone();
    }
}
