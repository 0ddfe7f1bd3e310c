/*
 * Event arguments carrying one value of type T, which handlers can both read and replace through
 * Value.
 */
using System;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    internal class GenericEventArgs<T>:EventArgs
    {
        T _value;

        public GenericEventArgs(T value)
        {
            _value = value;
        }

        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }


    }
}
