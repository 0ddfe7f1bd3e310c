/*
 * Assembly-level attribute, repeatable, that records a type name string given at construction in
 * its settable TypeName property.
 */
using System;
namespace ArtOfTest.Common.Design.Translation
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
    public class IntrinsicTranslatorGroupAttribute : Attribute
    {
        public string TypeName { get; set; }

        public IntrinsicTranslatorGroupAttribute(string typeName)
        {
            TypeName = typeName;
        }
    }
}
