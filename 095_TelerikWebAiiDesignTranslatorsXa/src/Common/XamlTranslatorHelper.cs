/*
 * Static helpers for XAML translators: map a control interface to its control type, take the last
 * dotted segment of a type's full name, and check whether an element has a given parent.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    using System;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility;

    /// <summary>
    /// Provides general xaml translator helper functionality.
    /// </summary>
    public static class XamlTranslatorHelper
    {
        public static Type GetControlType(System.Type type)
        {
            // A null type, or a type that is not an interface, is returned unchanged.
            if (type != null && type.IsInterface)
            {
                return FrameworkElement.GetControlTypeFromInterface(type);
            }

            return type;
        }

        internal static string GetControlNamespaceName(System.Type type)
        {
            // For example, "A.B.RadButton" yields "RadButton"; a null type throws
            // NullReferenceException.
            string[] allWords = type.FullName.Split('.');
            return allWords[allWords.Length - 1];
        }

        internal static bool IsParentByXamlTag(FrameworkElement element, FrameworkElement parent)
        {
            // Looks up an ancestor by the parent's XAML tag, then requires that ancestor to equal
            // the given parent itself.
            FrameworkElement candidate = element.Parent(parent.XamlTag);

            return candidate != null && candidate.Equals(parent);
        }
    }
}
