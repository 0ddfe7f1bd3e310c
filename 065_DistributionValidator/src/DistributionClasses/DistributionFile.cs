namespace DistributionValidator.DistributionClasses
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Xml.Serialization;
    using System;

    #endregion

    /// <summary>
    /// Represents single file within a distribution directory.
    /// </summary>
    [DebuggerDisplay("FileName={Name}")]
    public class DistributionFile : DistributionItem
    {
        #region Constants

        /// <summary>
        /// Error string format that contains actual value.
        /// </summary>
        private const string ActualStringFormat = "Actual: <\"{0}\">";

        /// <summary>
        /// Error string format that contains expedcted and actual value.
        /// </summary>
        private const string ExpectedActualStringFormat = "Expected: <\"{0}\">, Actual: <\"{1}\">";

        /// <summary>
        /// Validation log string format.
        /// </summary>
        private const string ValidationLogStringFormat = "{0}: {1} = {2} -> {3}";

        /// <summary>
        /// Default value for "CheckLicense" XML attribute.
        /// </summary>
        private const bool DefaultCheckLicenseValue = false;

        /// <summary>
        /// Default value for "CheckCompany" XML attribute.
        /// </summary>
        private const bool DefaultCheckCompanyValue = true;

        /// <summary>
        /// Default value for "CheckCopyright" XML attribute.
        /// </summary>
        private const bool DefaultCheckCopyrightValue = true;

        /// <summary>
        /// Default value for "CheckNoXaml" XML attribute.
        /// </summary>
        private const bool DefaultNoXamlValue = false;

        /// <summary>
        /// Default value for "CheckVersion" XML attribute.
        /// </summary>
        private const bool DefaultCheckVersionValue = true;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets "Version" of current file.
        /// To be used as serializable XML attribute.
        /// </summary>
        [XmlAttribute("Version")]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets boolean value denoting whether license term in product description should be validated.
        /// Will be 'true' if product description contains 'Trial Version' phrase, case insensitive.
        /// Default is 'false' when product description does not contain 'Trial Version' phrase. 
        /// To be used as serializable XML attribute.
        /// </summary>
        [DefaultValue(DefaultCheckLicenseValue)]
        [XmlAttribute("CheckLicense")]
        public bool CheckLicense { get; set; }

        /// <summary>
        /// Gets or sets boolean value denoting whether company name property should be validated.
        /// Will be 'false' if company name property is empty.
        /// Default is 'true'.
        /// To be used as serializable XML attribute.
        /// </summary>
        [XmlAttribute("CheckCompany")]
        [DefaultValue(DefaultCheckCompanyValue)]
        public bool CheckCompany { get; set; }

        /// <summary>
        /// Gets or sets boolean value denoting whether copyrigh property should be validated.
        /// Will be 'false' if copyright property is empty.
        /// Default is 'true'.
        /// To be used as serializable XML attribute.
        /// </summary>
        [XmlAttribute("CheckCopyright")]
        [DefaultValue(DefaultCheckCopyrightValue)]
        public bool CheckCopyright { get; set; }

        /// <summary>
        /// Gets or sets boolean value denoting whether product description should contain "(No XAML)" string.
        /// Default is 'false' when product description does not contain '(No XAML)' phrase. 
        /// To be used as serializable XML attribute.
        /// </summary>
        [DefaultValue(DefaultNoXamlValue)]
        [XmlAttribute("CheckNoXaml")]
        public bool NoXaml { get; set; }

        /// <summary>
        /// Gets or sets boolean value denoting whether product "Version" attribute should be validated.
        /// Will be 'false' if product version is empty.
        /// Default is 'true'.
        /// To be used as serializable XML attribute.
        /// </summary>
        [DefaultValue(DefaultCheckVersionValue)]
        [XmlAttribute("CheckVersion")]
        public bool CheckVersion { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionFile"/> class.
        /// </summary>
        public DistributionFile()
        {
            // XmlSerializer uses this constructor; attributes left out of the XML keep these
            // defaults, which must equal the DefaultValue attributes.
            this.InitializeWithDefaultValues();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionFile"/> class.
        /// </summary>
        /// <param name="file">File to be validated and initialized.</param>
        public DistributionFile(string file)
        {
            this.InitializeDistributionFile(file);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether file is a binary file (ends with .dll or .exe).
        /// </summary>
        /// <returns>True if file is a binary file, otherwise false.</returns>
        public bool IsBinaryFile()
        {
            string extension = Path.GetExtension(this.Name);
            // The comparison ignores case, so "App.EXE" is treated as a binary as well.
            return string.Equals(extension, ".exe", StringComparison.OrdinalIgnoreCase) || string.Equals(extension, ".dll", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether copyright string contains expected value.
        /// </summary>
        /// <param name="expectedCopyrightString">Expected copyright string.</param>
        /// <param name="fileVersionInfo">Current (actual) file version info to compare to.</param>
        /// <param name="result">Error string resulting from comparison.</param>
        /// <returns>True if copyright string is valid, otherwise false.</returns>
        public bool IsValidCopyrightString(string expectedCopyrightString, FileVersionInfo fileVersionInfo, ref string result)
        {
            result = string.Empty;
            if (this.IsBinaryFile() && this.CheckCopyright)
            {
                string copyrightString = fileVersionInfo.LegalCopyright;
                result = string.Format(ExpectedActualStringFormat, expectedCopyrightString, copyrightString);
                Console.WriteLine(string.Format(ValidationLogStringFormat, fileVersionInfo.FileName, "IsValidCopyrightString", expectedCopyrightString == copyrightString, result));
                // Exact ordinal equality: a difference in year, spacing or case fails the check,
                // and a null LegalCopyright never equals a non-empty expected string.
                return expectedCopyrightString == copyrightString;
            }

            return true;
        }

        /// <summary>
        /// Determines whether company name contains expected value.
        /// </summary>
        /// <param name="expectedCompanyName">Expected company name.</param>
        /// <param name="fileVersionInfo">Current (actual) file version info to compare to.</param>
        /// <param name="result">Error string resulting from comparison.</param>
        /// <returns>True if company name is valid, otherwise false.</returns>
        public bool IsValidCompanyName(string expectedCompanyName, FileVersionInfo fileVersionInfo, ref string result)
        {
            result = string.Empty;
            if (this.IsBinaryFile() && this.CheckCompany)
            {
                string companyName = fileVersionInfo.CompanyName;
                result = string.Format(ExpectedActualStringFormat, expectedCompanyName, companyName);
                // Exact, case-sensitive equality with the expected company name.
                bool valid = expectedCompanyName == companyName;
                Console.WriteLine(string.Format(ValidationLogStringFormat, fileVersionInfo.FileName, "IsValidCompanyName", valid, result));
                return valid;
            }
            
            return true;
        }

        /// <summary>
        /// Determines wheter product description matches expected license string.
        /// </summary>
        /// <param name="fileVersionInfo">Current (actual) file version info to compare to.</param>
        /// <param name="isTrial">Flag that denotes product license term.</param>
        /// <param name="result">Error string resulting from comparison.</param>
        /// <returns>True if product description string is valid, otherwise false.</returns>
        public bool IsValidLicense(FileVersionInfo fileVersionInfo, bool isTrial, ref string result)
        {
            result = string.Empty;
            if (this.IsBinaryFile() && this.CheckLicense)
            {
                string description = fileVersionInfo.FileDescription;
                result = string.Format(ActualStringFormat, description);
                // FileDescription is not null-checked here; a flagged binary with no description
                // would throw on IndexOf.
                bool hasTrialVersion = description.IndexOf("Trial Version", StringComparison.OrdinalIgnoreCase) >= 0;
                // Valid when the trial flag and the presence of "Trial Version" agree: a trial run
                // needs the phrase, a full run needs it absent.
                bool valid = isTrial && hasTrialVersion || !isTrial && !hasTrialVersion;
                Console.WriteLine(string.Format(ValidationLogStringFormat, fileVersionInfo.FileName, "IsValidLicense", valid, result));
                return valid;
            }

            return true;
        }

        /// <summary>
        /// Validates product description of a .DLL/.EXE file re "(No XAML)".
        /// </summary>
        /// <param name="fileVersionInfo">Current (actual) file version info to compare to.</param>
        /// <param name="result">Error string resulting from comparison.</param>
        /// <returns>True if product description string is valid, otherwise false.</returns>
        public bool ValidateNoXaml(FileVersionInfo fileVersionInfo, ref string result)
        {
            result = string.Empty;
            if (this.IsBinaryFile() && this.NoXaml)
            {
                string description = fileVersionInfo.FileDescription;
                result = string.Format(ActualStringFormat, description);
                // Only presence is required; a file not flagged NoXaml is never checked for the
                // phrase being absent.
                bool hasNoXaml = description.IndexOf("(No XAML)", StringComparison.OrdinalIgnoreCase) >= 0;
                Console.WriteLine(string.Format(ValidationLogStringFormat, fileVersionInfo.FileName, "IsValidNoXaml", hasNoXaml, result));
                return hasNoXaml;
            }

            return true;
        }

        /// <summary>
        /// Validates product version of a .DLL/.EXE file re expcted product veersion.
        /// </summary>
        /// <param name="placeholders">Placeholders to be replaced in 'Version'.</param>
        /// <param name="fileVersionInfo">Current (actual) file version info to compare to.</param>
        /// <param name="result">Error string resulting from comparison.</param>
        /// <returns>True if product version string is valid, otherwise false.</returns>
        public bool ValidateVersion(IDictionary<string, string> placeholders, FileVersionInfo fileVersionInfo, ref string result)
        {
            result = string.Empty;
            if (this.IsBinaryFile() && this.CheckVersion)
            {
                if (!string.IsNullOrEmpty(this.Version))
                {
                    // Placeholders is not null-checked; validation with a flagged binary needs a
                    // dictionary, even an empty one.
                    foreach (KeyValuePair<string,string> placeholder in placeholders)
                    {
                        this.Version = this.Version.Replace(placeholder.Key, placeholder.Value);
                    }

                    // The substituted string must parse as a Version of two to four numeric parts,
                    // otherwise the constructor throws and validation stops.
                    var expectedVersion = new Version(this.Version);
                    // Built from the file version parts, not the product version; all four parts
                    // are always set, so an expected "5.1" (build and revision -1) never equals an
                    // actual 5.1.0.0.
                    var actualVersion = new Version(fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart, fileVersionInfo.FilePrivatePart);
                    result = string.Format(ExpectedActualStringFormat, expectedVersion, actualVersion);
                    var isValidVersion = expectedVersion == actualVersion;
                    Console.WriteLine(string.Format(ValidationLogStringFormat, fileVersionInfo.FileName, "IsValidVersion", isValidVersion, result));
                    return isValidVersion;
                }
                else
                {
                    // A binary with version checking on but no Version attribute always fails,
                    // since there is nothing to compare against.
                    result = string.Format("XML attribute Version is missing for binary file!");
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes object with default values.
        /// </summary>
        private void InitializeWithDefaultValues()
        {
            this.CheckLicense = DefaultCheckLicenseValue;
            this.CheckCompany = DefaultCheckCompanyValue;
            this.CheckCopyright = DefaultCheckCopyrightValue;
            this.NoXaml = DefaultNoXamlValue;
            this.CheckVersion = DefaultCheckVersionValue;
        }

        /// <summary>
        /// Initializes object with validation elements, such as copyright string, company name, etc.
        /// </summary>
        /// <param name="file">Actual file that contains data to be initialized with.</param>
        private void InitializeDistributionFile(string file)
        {
            this.Name = Helpers.GetLastStringFromPath(file);
            // Version info is read for every file, binary or not, so an unreadable path throws
            // here during recording.
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(file);

            // check only on specific file extensions
            if (this.IsBinaryFile())
            {
                // Each check is switched off when the scanned file has no value for it, so the
                // recorded XML never demands a value the file lacked.
                this.CheckCompany = !string.IsNullOrEmpty(fileVersionInfo.CompanyName);
                this.CheckCopyright = !string.IsNullOrEmpty(fileVersionInfo.LegalCopyright);
                this.CheckVersion = !string.IsNullOrEmpty(fileVersionInfo.FileVersion);
                string description = fileVersionInfo.FileDescription;
                // With an empty description, CheckLicense and NoXaml stay at their field defaults
                // of false.
                if (!string.IsNullOrEmpty(description))
                {
                    this.CheckLicense = description.IndexOf("Trial Version", StringComparison.OrdinalIgnoreCase) >= 0;
                    this.NoXaml = description.IndexOf("(No XAML)", StringComparison.OrdinalIgnoreCase) >= 0;
                }
            }
            else
            {
                // Non-binary files get the defaults so their XML attributes match DefaultValue and
                // are omitted on serialization.
                this.InitializeWithDefaultValues();
            }
        }
        #endregion
    }
}
