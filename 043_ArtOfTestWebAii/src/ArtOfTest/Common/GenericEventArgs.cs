using System;

namespace ArtOfTest.Common
{
    /// <summary>
    /// A generic event args class.
    /// </summary>
    public class GenericEventArgs<T> : EventArgs
    {

        T _value;

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        public GenericEventArgs(T value)
        {
            _value = value;
        }
        /// <summary>
        /// Returns the enclosed value.
        /// </summary>
        public T Value
        {
            set { _value = value; }
            get { return _value; }
        }

        /// <summary>
        /// Returns the enclosed value wrapped in braces.
        /// </summary>
        public override string ToString()
        {
            // Doubled braces escape to literal braces, so a value of 5 is formatted as "{5}".
            return string.Format("{{{0}}}", Value);
        }

        /// <summary>
        /// Overrided implict cast from type T to GenericEventArgs
        /// </summary>
        public static implicit operator GenericEventArgs<T>(T value)
        {
            return new GenericEventArgs<T>(value);
        }
    }

}
