using System;
using System.Collections.Generic;
using System.Reflection;

namespace ArtOfTest.Common.Extensibility
{
    /// <summary>
    /// Used to decorate assemblies that provide ICustomSilverlightTypesProvider object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public class CustomSilverlightTypesProviderAttribute : Attribute
    {
        private Type _providerType;

        public CustomSilverlightTypesProviderAttribute(Type provider)
        {
            _providerType = provider;
        }

        public Type Provider
        {
            get
            {
                return _providerType;
            }
        }
    }

    internal static class CustomSilverlightTypesUtils
    {
        /// <summary>
        /// Returns an empty list when the assembly carries no such attribute; never returns null.
        /// </summary>
        internal static List<ICustomSilverlightTypesProvider> DetectCustomSilverlightTypesProvider(Assembly assem)
        {
            List<ICustomSilverlightTypesProvider> providerList = new List<ICustomSilverlightTypesProvider>();
            object[] silverlightCustomTypesAttributes =
                assem.GetCustomAttributes(typeof(CustomSilverlightTypesProviderAttribute), false);
            if (silverlightCustomTypesAttributes.Length > 0)
            {
                CustomSilverlightTypesProviderAttribute tmpCustomSilverlightTypesAttribute;
                Type tmpCustomSilverlightTypeProvider;
                ICustomSilverlightTypesProvider tmpCustomSilverlightTypeProviderInstance;
                foreach (object o in silverlightCustomTypesAttributes)
                {
                    tmpCustomSilverlightTypesAttribute = o as CustomSilverlightTypesProviderAttribute;
                    if (tmpCustomSilverlightTypesAttribute != null)
                    {
                        tmpCustomSilverlightTypeProvider = tmpCustomSilverlightTypesAttribute.Provider;
                        // CreateInstance needs a public parameterless constructor and throws
                        // otherwise; types that do not implement the interface are skipped
                        // silently.
                        tmpCustomSilverlightTypeProviderInstance =
                            System.Activator.CreateInstance(tmpCustomSilverlightTypeProvider) as ICustomSilverlightTypesProvider;
                        if (tmpCustomSilverlightTypeProviderInstance != null)
                        {
                            providerList.Add(tmpCustomSilverlightTypeProviderInstance);
                        }
                    }
                }
            }
            return providerList;
        }
    }
}
