namespace ArtOfTest.Common.Design.CodeGeneration
{
    /// <summary>
    /// A class that stores temporary non-bound property names and values
    /// </summary>
    public class NonBound
    {
        /// <summary>
        /// Keeps a property's plain value together with its name and type, so it can be handled
        /// next to data-bound properties.
        /// </summary>
        public NonBound(object propertyValue, string name, System.Type propertyType)
        {
            PropertyValue = propertyValue;
            Name = name;
            Type = propertyType;
        }

        /// <summary>
        /// Gets or sets the Property Value
        /// </summary>
        public object PropertyValue { get; set; }

        /// <summary>
        /// Gets or sets the Property Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the property type
        /// </summary>
        public System.Type Type { get; set; }
    }
}
