/*
 * Event data holding a generic parameter's value before and after a change; both are fixed at
 * construction and exposed read-only as OldWord and NewWord.
 */
using System;

namespace ArtOfTest.WebAii.Design.Extensibility.Editors
{
    public class RuleParameterValueChangedEventArgs<T> : EventArgs
    {
        T _oldValue;
        T _newValue;

        public RuleParameterValueChangedEventArgs(T oldValue, T newValue)
        {
            _oldValue = oldValue;
            _newValue = newValue;
        }

        public T OldWord
        {
            get { return _oldValue; }
        }

        public T NewWord
        {
            get { return _newValue; }
        }

    }

}
