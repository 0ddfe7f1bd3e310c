using System.Linq;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// FromRealObject runs the opposite way to ToRealObject, filling this peer's properties from a
    /// live platform object.
    /// </summary>
    public interface IPeerConverter
    {
        /// <summary>
        /// Returns an object that is not
        /// a peer. In the agent side, this
        /// will return the real object back.
        /// The implementation should take care of
        /// setting properties right in the real object.
        /// </summary>
        object ToRealObject();

        /// <summary>
        /// Used only by Silverlight side from C#.
        /// </summary>
        void FromRealObject(object o);
    }
}
