using System;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Names the element type (and the assembly that declares it) that a control wrapper stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class SupportedElementAttribute : Attribute
    {
        public SupportedElementAttribute(string elementName, string assemblyName)
        {
            ElementName = elementName;
            AssemblyName = assemblyName;
        }

        public string ElementName { get; private set; }

        public string AssemblyName { get; private set; }
    }
}
