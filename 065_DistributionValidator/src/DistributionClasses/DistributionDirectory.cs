namespace DistributionValidator.DistributionClasses
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Linq;

    #endregion

    /// <summary>
    /// Represents a single directory within a distribution.
    /// </summary>
    [DebuggerDisplay("DirectoryName={Name}")]
    public class DistributionDirectory : DistributionItem
    {
        #region Constants

        /// <summary>
        /// Default value for "OneToOneMatch" XML attribute.
        /// </summary>
        private const bool OneToOneMatchDefaultValue = true;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a boolean value denoting whether current directory should have exactly the same files and directories as the distribution one.
        /// Default is 'true'.
        /// To be used as serializable XML attribute.
        /// </summary>
        [XmlAttribute("OneToOneMatch")]
        [DefaultValue(OneToOneMatchDefaultValue)]
        public bool OneToOneMatch { get; set; }

        /// <summary>
        /// Gets or sets sub-directories of current directory.
        /// To be used as serializable XML element.
        /// </summary>
        [XmlElement("Directory")]
        public List<DistributionDirectory> Directories { get; set; }

        /// <summary>
        /// Gets or sets files contained in current directory.
        /// To be used as serializable XML element.
        /// </summary>
        [XmlElement("File")]
        public List<DistributionFile> Files { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an empty instance of the <see cref="DistributionDirectory"/> class.
        /// </summary>
        public DistributionDirectory()
        {
            // XmlSerializer uses this constructor, so a missing OneToOneMatch attribute reads back
            // as true, matching DefaultValue.
            this.OneToOneMatch = OneToOneMatchDefaultValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionDirectory"/> class.
        /// </summary>
        /// <param name="directory">Directory to be validated and initialized.</param>
        /// <param name="oneToOneMatch">Flag denoting whether there should be exact match between current distribution directory and distribution's one.</param>
        public DistributionDirectory(string directory, bool oneToOneMatch = true)
        {
            this.InitializeDistributionDirectory(directory, oneToOneMatch);
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Gets file names of 'Files' property.
        /// </summary>
        /// <returns>An IEnumerable containing file names of 'Files' property.</returns>
        public IEnumerable<string> GetFileNames()
        {
            // Files is not null-checked; a deserialized directory with no File elements may leave
            // it null and make this throw.
            return from f in this.Files 
                   select f.Name;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Initializes distribution directory with some values that cannot be initialized during serialization.
        /// </summary>
        /// <param name="directory">Directory to be initialized into a DistributionDirectory instance.</param>
        /// <param name="oneToOneMatch">Flag denoting whether there should be exact match between current distribution directory and distribution's one.</param>
        private void InitializeDistributionDirectory(string directory, bool oneToOneMatch)
        {
            this.Name = Helpers.GetLastStringFromPath(directory);
            // Only the name and match flag are set; Files and Directories are filled in later by
            // the caller.
            this.OneToOneMatch = oneToOneMatch;
        }

        #endregion
    }
}
