using System;

namespace ArtOfTest.Common.Extensibility
{
    /// <summary>
    /// This attribute is used to supply a Silverlight plugin assembly a custom
    /// provider that can provide information about the Types available at runtime
    /// - for instance, dynamically generated Types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public class CustomSilverlightTypesProviderAttribute : Attribute
    {
        /// <summary>
        /// Set only in the constructor, so Provider always returns the type given when the
        /// attribute was applied.
        /// </summary>
        private Type _providerType;
        /// <summary>
        /// Initializes a new instance of this attribute.
        /// The specified Type must implement the ISilverlightTypesProvider interface.
        /// </summary>
        /// <param name="provider">Custom provider.</param>
        public CustomSilverlightTypesProviderAttribute(Type provider)
        {
            // The type is kept exactly as passed, with no check here that it implements
            // ISilverlightTypesProvider, so a null argument is stored too.
            _providerType = provider;
        }

        /// <summary>
        /// Gets the Type of the custom provider.
        /// </summary>
        public Type Provider
        {
            get { return _providerType; }
        }
    }
}
