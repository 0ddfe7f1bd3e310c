/*
 * Marks a property for XML persistence under a given name, with flags saying whether the value is
 * a collection or custom; it only stores these settings.
 */
using System;

namespace ArtOfTest.Common.Design.Extensibility
{
    [AttributeUsage(AttributeTargets.Property, Inherited=true)]
    public class PersistToXMLAttribute : Attribute
    {
        private string _name;

        public PersistToXMLAttribute(string name)
        : base()
        {
            _name = name;
        }

        public string Name
        {
            get{return _name;}
            set{_name = value;}
        }

        /// <summary>
        /// Both flags stay false unless they are set as named arguments.
        /// </summary>
        private bool _isCollection;

        public bool IsCollection
        {
            get { return _isCollection; }
            set { _isCollection = value; }
        }

        private bool _isCustom;

        public bool IsCustom
        {
            get { return _isCustom; }
            set { _isCustom = value; }
        }
    }
}
