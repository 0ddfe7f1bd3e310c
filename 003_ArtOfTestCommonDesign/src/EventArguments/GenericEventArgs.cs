/*
 * Event argument carrying one value of type T, set at construction and replaceable through Value.
 */
using System;

namespace ArtOfTest.Common.Design.EventArguments
{
    internal class GenericEventArgs<T> : EventArgs
    {
        private T _value;
        public GenericEventArgs(T value)
        {
            _value = value;
        }

        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
