using System;

namespace ArtOfTest.Common.Design.Translation
{
    /// <summary>
    /// Optional Assembly level custom attribute which, when used, automatically registers a
    /// new intrinsic TranslatorGroup used for translations.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple=true)]
    public class IntrinsicTranslatorGroupAttribute : Attribute
    {
        /// <summary>
        /// A fully qualified type name of a TranslatorGroup be added fro full load
        /// and registration.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Constructor. This constructor is also part of the public API to register additional intrinsic
        /// translator groups.
        /// </summary>
        /// <param name="typeName">A fully qualified type name of a TranslatorGroup be added fro full load
        /// and registration.</param>
        public IntrinsicTranslatorGroupAttribute(string typeName)
        {
            // Stores the type name only. Resolving and registering the group happens wherever the
            // attribute is read.
            TypeName = typeName;
        }
    }
}
