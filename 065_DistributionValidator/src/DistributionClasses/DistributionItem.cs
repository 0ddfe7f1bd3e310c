namespace DistributionValidator.DistributionClasses
{
    #region Using Directives

    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// Represents distribution item class with 'Name' attribute.
    /// </summary>
    public class DistributionItem
    {
        #region Properties

        /// <summary>
        /// Gets or sets item name.
        /// To be used as serializable XML attribute.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets relative full file path.
        /// </summary>
        [XmlIgnore]
        public string RelativePath { get; set; }

        #endregion
    }
}
