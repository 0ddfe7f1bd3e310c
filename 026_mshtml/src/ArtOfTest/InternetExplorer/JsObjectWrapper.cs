using System;
using System.Reflection;

namespace ArtOfTest.InternetExplorer
{
    /// <summary>
    /// A script object of the page (an element, a plug-in's scriptable content, a value one of them gives back), read
    /// late bound through its IDispatch: properties by name and methods called by name.
    /// </summary>
    internal class JsObjectWrapper
    {
        private readonly object _target;

        public JsObjectWrapper(object target)
        {
            _target = target;
        }

        public JsObjectWrapper GetProperty(string name)
        {
            return new JsObjectWrapper(_target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, _target, null));
        }

        public JsObjectWrapper Call(string name, params object[] args)
        {
            return new JsObjectWrapper(_target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, _target, args));
        }

        /// <summary>The value as text; empty for a script null or undefined.</summary>
        public override string ToString()
        {
            return _target == null ? string.Empty : _target.ToString();
        }
    }
}
