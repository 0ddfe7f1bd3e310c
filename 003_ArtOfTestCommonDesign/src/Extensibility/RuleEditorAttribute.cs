/*
 * Attribute that pairs a name with an editor Type on a class; AllowMultiple lets one class carry
 * several, and subclasses do not inherit them.
 */
using System;

namespace ArtOfTest.Common.Design.Extensibility
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class RuleEditorAttribute : Attribute
    {
        private Type _editorType;
        private string _name;

        public RuleEditorAttribute(string name, Type editorType)
        {
            _name = name;
            _editorType = editorType;
        }

        public Type EditorType { get { return _editorType; } }
        public string Name { get { return _name; } }
    }
}
