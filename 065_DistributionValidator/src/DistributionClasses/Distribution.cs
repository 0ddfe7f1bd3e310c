namespace DistributionValidator.DistributionClasses
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Serialization;
    using DistributionValidator.HelperClasses;

    #endregion

    /// <summary>
    /// Represents a distribution with some data regarding copyright, company name, license, etc.
    /// </summary>
    [XmlRoot("Distribution")]
    public class Distribution
    {
        #region Constants

        /// <summary>
        /// Used to format output in .XML file.
        /// </summary>
        private const char IndentChar = ' ';

        /// <summary>
        /// Used to format output in .XML file.
        /// </summary>
        private const int IndentSize = 4;

        /// <summary>
        /// Used to format output while pretty printing.
        /// </summary>
        private const char PrefixChar = ' ';

        /// <summary>
        /// Used to format output while pretty printing.
        /// </summary>
        private const char DirPrefixChar = '-';

        /// <summary>
        /// Used to format output while pretty printing.
        /// </summary>
        private const char FilePrefixChar = '+';

        /// <summary>
        /// Used to format output while pretty printing.
        /// </summary>
        private const int PrefixMultiplier = 2;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets string to be used as "Copyright" XML attribute.
        /// To be used as serializable XML attribute.
        /// </summary>
        [XmlAttribute("Copyright")]
        public string CopyrightString { get; set; }

        /// <summary>
        /// Gets or sets string to be used as "Company" XML attribute.
        /// To be used as serializable XML attribute.
        /// </summary>
        [XmlAttribute("Company")]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets root directory to be used as serializable XML element.
        /// To be used as serializable XML element.
        /// </summary>
        [XmlElement("RootDirectory")]
        public DistributionDirectory RootDirectory { get; set; }

        /// <summary>
        /// Gets or sets a flag denoting the distribution type (Is Trial or not).
        /// Has no effect on serialization. To be used while validating distribution.
        /// </summary>
        [XmlIgnore]
        public bool IsTrial { get; set; }

        /// <summary>
        /// Gets or sets placeholders to be replaced in 'Version'.
        /// </summary>
        [XmlIgnore]
        public IDictionary<string, string> Placeholders { get; set; }

        /// <summary>
        /// Gets validation results while validating distribution.
        /// Will be empty if there is no differene during validation.
        /// To be used as property to retreive validation results while validattion process.
        /// </summary>
        [XmlIgnore]
        public List<ErrorItem> ErrorItems
        {
            get
            {
                // Sorting happens on every read and reorders the stored list in place, so callers
                // always see diff type, then path, then error type order.
                this.errorItems.Sort();
                return this.errorItems;
            }
        }

        /// <summary>
        /// Stores validation results.
        /// </summary>
        private List<ErrorItem> errorItems = new List<ErrorItem>();
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Distribution"/> class.
        /// </summary>
        public Distribution()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Distribution"/> class.
        /// </summary>
        /// <param name="directory">Directory to be processed.</param>
        /// <param name="oneToOneMatch">Flag denoting whether there should be exact match between current distribution directory and distribution's one.</param>
        public Distribution(string directory, bool oneToOneMatch = true)
        {
            // Every recorded directory gets the given oneToOneMatch value.
            this.InitializeDistribution(directory, oneToOneMatch);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Serializes current Distribution instance into a .XML file on disk.
        /// </summary>
        /// <param name="path">Path to .XML file to be serialized.</param>
        /// <param name="omitNamespaces">Flag denoting wether classes namespace should be omitted during serialization.</param>
        public void Serialize(string path, bool omitNamespaces = true)
        {
            var ns = new XmlSerializerNamespaces();
            if (omitNamespaces)
            {
               // Mapping the empty prefix to the empty namespace stops the serializer writing the
               // xsi and xsd declarations on the root.
               ns.Add(string.Empty, string.Empty);
            }

            var xs = new XmlSerializer(typeof(Distribution));
            using (TextWriter writer = new StreamWriter(path))
            {
                var xmlSettings = new XmlWriterSettings() { Indent = true };
                xmlSettings.IndentChars = new string(IndentChar, IndentSize);
                using (var xw = XmlWriter.Create(writer, xmlSettings))
                {
                    xs.Serialize(xw, this, ns);
                }
            }
        }

        /// <summary>
        /// Deserializes a .XML file of disk containing data about distribution
        /// </summary>
        /// <param name="path">Path to .XML file to be deserialized.</param>
        /// <returns>Initialized Distribution class instance.</returns>
        public static Distribution Deserialize(string path)
        {
            var xs = new XmlSerializer(typeof(Distribution));
            // DTDs are ignored and no external resolver is used, so the description file cannot
            // pull in outside entities.
            var readerSettings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (TextReader reader = new StreamReader(path))
            using (var xr = XmlReader.Create(reader, readerSettings))
            {
                return (Distribution)xs.Deserialize(xr);
            }
        }

        /// <summary>
        /// Prints out current distribution directory's structure in ASCII.
        /// </summary>
        public void PrintPretty()
        {
            this.PrintPretty(null);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Produces a string that represents directory prefix while pretty printing.
        /// </summary>
        /// <param name="level">Prefix level.</param>
        /// <returns>Prefix string for current level.</returns>
        private static string GetDirectoryPrefixString(int level)
        {
            // Example: level 2 gives four spaces, then "- ".
            return string.Format("{0}{1}{2}", new string(PrefixChar, level * PrefixMultiplier), DirPrefixChar, PrefixChar);
        }

        /// <summary>
        /// Produces a string that represents file prefix while pretty printing.
        /// </summary>
        /// <param name="level">Prefix level.</param>
        /// <returns>Prefix string for current level.</returns>
        private static string GetFilePrefixString(int level)
        {
            // Files are indented one level deeper than their directory, so level 2 gives six
            // spaces, then "+ ".
            return string.Format("{0}{1}{2}", new string(PrefixChar, (level + 1) * PrefixMultiplier), FilePrefixChar, PrefixChar);
        }

        /// <summary>
        /// Recursively iterates through the distribution directory structure and prints out result on console.
        /// Directories are marked with DirPrefixChar = '-' and files are marked with FilePrefixChar = '+'.
        /// Indent is 2 spaces per level.
        /// </summary>
        /// <param name="distributionDirectory">Distribution directory to be iterated. Initialize as null for the very first process.</param>
        /// <param name="level">Current level the process is in.</param>
        private void PrintPretty(DistributionDirectory distributionDirectory = null, int level = 0)
        {
            if (distributionDirectory == null)
            {
                distributionDirectory = this.RootDirectory;
            }

            List<DistributionFile> files = distributionDirectory.Files;
            List<DistributionDirectory> directories = distributionDirectory.Directories;
            // Names already hold a single path segment, so this mostly trims trailing separators.
            string dirName = Helpers.GetLastStringFromPath(distributionDirectory.Name);
            Console.WriteLine("{0}{1}", GetDirectoryPrefixString(level), dirName);

            // Subdirectories print before the files of this directory, so a directory's files
            // appear after its whole subtree.
            foreach (DistributionDirectory distributionSubDirectory in directories)
            {
                this.PrintPretty(distributionSubDirectory, level + 1);
            }

            foreach (DistributionFile distributionFile in files)
            {
                Console.WriteLine("{0}{1}", GetFilePrefixString(level), Helpers.GetLastStringFromPath(distributionFile.Name));
            }
        }

        /// <summary>
        /// Initializes a list of distribution directories, based on a list of directory names.
        /// </summary>
        /// <param name="directories">A list of directory names (FullName not Name).</param>
        /// <param name="oneToOneMatch">Flag denoting whether there should be exact match between current distribution directory and distribution's one.</param>
        /// <returns>List of DistributionDirectory instances.</returns>
        private List<DistributionDirectory> InitializeDistributionDirectories(IEnumerable<string> directories, bool oneToOneMatch)
        {
            var result = new List<DistributionDirectory>();
            foreach (string directory in directories)
            {
                result.Add(new DistributionDirectory(directory, oneToOneMatch));
            }

            return result;
        }

        /// <summary>
        /// Initializes a list of distribution files, based on a list of file names.
        /// </summary>
        /// <param name="files">A list of file names (FullName not Name).</param>
        /// <returns>List of DistributionFile instances.</returns>
        private List<DistributionFile> InitializeDistributionFiles(IEnumerable<string> files)
        {
            var result = new List<DistributionFile>();
            foreach (string file in files)
            {
                result.Add(new DistributionFile(file));
            }

            return result;
        }

        /// <summary>
        /// Recursively iterates through all of the root directory contents and initializes all distribution directory structure with DistributionFile, DistributionDirectory instances.
        /// </summary>
        /// <param name="rootDirectory">Root directory to iterate through.</param>
        /// <param name="oneToOneMatch">Flag denoting whether there should be exact match between current distribution directory and distribution's one.</param>
        /// <param name="distributionDirectory">Current distribution directory. Initialize as null for the very first process.</param>
        private void InitializeDistribution(string rootDirectory, bool oneToOneMatch, DistributionDirectory distributionDirectory = null)
        {
            if (distributionDirectory == null)
            {
                this.RootDirectory = new DistributionDirectory(rootDirectory, oneToOneMatch);
                distributionDirectory = this.RootDirectory;
            }

            string[] files = Directory.GetFiles(rootDirectory);
            List<DistributionFile> distributionFiles = this.InitializeDistributionFiles(files);
            string[] directories = Directory.GetDirectories(rootDirectory);
            List<DistributionDirectory> distributionDirectories = this.InitializeDistributionDirectories(directories, oneToOneMatch);

            distributionDirectory.Files = distributionFiles;
            distributionDirectory.Directories = distributionDirectories;

            // GetDirectories order and the created list share indexes, so entry i of each refers
            // to the same directory.
            for (int i = 0; i < directories.Length; i++)
            {
                this.InitializeDistribution(directories[i], oneToOneMatch, distributionDirectories[i]);
            }
        }

        /// <summary>
        /// Public method to validate the distribution that is directed to it through a root directory.
        /// </summary>
        /// <param name="rootDirectory">Root directory with specified distribution structure to be validated.</param>
        public void ValidateDistribution(string rootDirectory)
        {
            this.ValidateDistribution(rootDirectory, null, null);
        }

        /// <summary>
        /// Recursively iterates through the directories of the distribution and validates them against the root directory.
        /// </summary>
        /// <param name="rootDirectory">Root directory with actual distribution to be validated.</param>
        /// <param name="distributionDirectory">Current distribution directory. Initialize as null for the very first process.</param>
        /// <param name="traversedDirs">List of directory names that have been traversed so far.</param>
        private void ValidateDistribution(string rootDirectory, DistributionDirectory distributionDirectory = null, List<string> traversedDirs = null)
        {
            if (distributionDirectory == null)
            {
                distributionDirectory = this.RootDirectory;
                // One shared list acts as the path stack for the whole walk; ValidateDirectories
                // pushes and pops around each recursive call.
                traversedDirs = new List<string>();
            }

            bool oneToOneMatch = distributionDirectory.OneToOneMatch;
            string[] files = Directory.GetFiles(rootDirectory);
            IEnumerable<string> fileNames = from f in files
                                            select Helpers.GetLastStringFromPath(f);

            this.ValidateFiles(fileNames, distributionDirectory, rootDirectory, traversedDirs, oneToOneMatch);
            string[] directories = Directory.GetDirectories(rootDirectory);
            IEnumerable<string> directoryNames = from d in directories
                                                 select Helpers.GetLastStringFromPath(d);
            IEnumerable<string> distributionDirectoryNames = from d in distributionDirectory.Directories
                                                             select d.Name;

            this.ValidateDirectories(directoryNames, distributionDirectoryNames, distributionDirectory, rootDirectory, traversedDirs, oneToOneMatch);
        }

        /// <summary>
        /// Iterates through files or directories it is directed to and determines what are added and removed files or directories.
        /// This method omits individual items content comparison, as it's goal is merely to add extra and missing items to the error list.
        /// </summary>
        /// <param name="items">Actual files or directories to be iterated through.</param>
        /// <param name="distributionItems">Files or directories of distribution to validate actual ones against.</param>
        /// <param name="traversedDirs">List of directory names that have been traversed so far.</param>
        /// <param name="oneToOneMatch">Flag determining if lists should have exactly matched items.</param>
        /// <param name="itemType">Specifies whether to validate files or directories.</param>
        private void ValidateItems(IEnumerable<string> items, IEnumerable<string> distributionItems, IEnumerable<string> traversedDirs, bool oneToOneMatch, ItemType itemType)
        {
            // Relative path of the current directory, empty at the root, so errors read like
            // "Sub\file.dll".
            string path = Helpers.CreateRelativePath(traversedDirs);
            // Extra actual items are reported only under one-to-one matching; missing items are
            // reported either way.
            if (oneToOneMatch)
            {
                var addedItems = new List<string>();
                foreach (string item in items)
                {
                    bool found = false;
                    foreach (string distributionItem in distributionItems)
                    {
                        // Each description name is a wildcard pattern matched case-insensitively,
                        // so "*.pdb" covers any number of actual files.
                        Wildcard wildcard = new Wildcard(distributionItem);
                        // Wildcard.ToString returns the converted regex, which is anchored, so
                        // patterns match whole names only.
                        if (Regex.IsMatch(item, wildcard.ToString(), RegexOptions.IgnoreCase))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        addedItems.Add(item);
                    }
                }

                foreach (string addedItem in addedItems)
                {
                    string relativePath = Path.Combine(path, addedItem);
                    this.errorItems.Add(new ErrorItem(relativePath, itemType, DiffType.Added, ErrorType.None, string.Empty));
                }
            }

            var removedItems = new List<string>();
            foreach (string distributionItem in distributionItems)
            {
                Wildcard wildcard = new Wildcard(distributionItem);
                bool found = false;
                foreach (string item in items)
                {
                    if (Regex.IsMatch(item, wildcard.ToString(), RegexOptions.IgnoreCase))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    removedItems.Add(distributionItem);
                }
            }

            foreach (string removedItem in removedItems)
            {
                string relativePath = Path.Combine(path, removedItem);
                this.errorItems.Add(new ErrorItem(relativePath, itemType, DiffType.Removed, ErrorType.None, string.Empty));
            }
        }

        /// <summary>
        /// Iterates through files it is directed to and adds added and removed files to error list.
        /// Performs a one-to-one validation against a distribution directory.
        /// </summary>
        /// <param name="fileNames">List of actual file names that are to be iterated thtough.</param>
        /// <param name="parentDistributionDirectory">Distribution directory whose files are to be validated.</param>
        /// <param name="rootDirectory">Root directory with specified actual distribution structure to be validated.</param>
        /// <param name="traversedDirectoryNames">List of directory names that have been traversed so far.</param>
        /// <param name="oneToOneMatch">Flag determining if lists should have exactly matched items.</param>
        private void ValidateFiles(IEnumerable<string> fileNames, DistributionDirectory parentDistributionDirectory, string rootDirectory, List<string> traversedDirectoryNames, bool oneToOneMatch)
        {
            // This is deferred over Files; renaming entries below changes what later enumerations
            // of these names return.
            IEnumerable<string> distributionFileNames = parentDistributionDirectory.GetFileNames();
            this.ValidateItems(fileNames, distributionFileNames, traversedDirectoryNames, oneToOneMatch, ItemType.File);

            var existingFiles = new List<string>();
            foreach (string distributionFileName in distributionFileNames)
            {
                Wildcard wildcard = new Wildcard(distributionFileName);
                DistributionFile correspondingDistributionFile;
                foreach (string fileName in fileNames)
                {
                    if (Regex.IsMatch(fileName, wildcard.ToString(), RegexOptions.IgnoreCase))
                    {
                        // Found by the pattern name, then renamed to the actual file name so the
                        // lookup below and the error paths use the real name. A wildcard entry is
                        // matched to only its first actual file.
                        correspondingDistributionFile = (from f in parentDistributionDirectory.Files
                                                        where f.Name == distributionFileName
                                                        select f).First();
                        // This changes the loaded description in memory, so the same instance
                        // should not be validated a second time.
                        correspondingDistributionFile.Name = fileName;
                        existingFiles.Add(fileName);
                        break;
                    }
                }
            }

            foreach (string existingFile in existingFiles)
            {
                DistributionFile correspondingDistributionFile = (from f in parentDistributionDirectory.Files
                                                                  where f.Name == existingFile
                                                                  select f).First();

                string filePath = Path.Combine(rootDirectory, existingFile);
                // result is reset by each check before use, so reuse across checks carries no
                // stale text.
                string result = string.Empty;
                string path = Helpers.CreateRelativePath(traversedDirectoryNames);
                string relativePath = Path.Combine(path, existingFile);
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(filePath);
                if (!string.IsNullOrEmpty(this.CopyrightString))
                {
                    bool isValidCopyrigthString = correspondingDistributionFile.IsValidCopyrightString(this.CopyrightString, fileVersionInfo, ref result);
                    if (!isValidCopyrigthString)
                    {
                        this.errorItems.Add(new ErrorItem(relativePath, ItemType.File, DiffType.None, ErrorType.CopyrightError, result));
                    }
                }

                if (!string.IsNullOrEmpty(this.CompanyName))
                {
                    bool isValidCompanyName = correspondingDistributionFile.IsValidCompanyName(this.CompanyName, fileVersionInfo, ref result);
                    if (!isValidCompanyName)
                    {
                        this.errorItems.Add(new ErrorItem(relativePath, ItemType.File, DiffType.None, ErrorType.CompanyNameError, result));
                    }
                }

                bool isValidLicense = correspondingDistributionFile.IsValidLicense(fileVersionInfo, this.IsTrial, ref result);
                if (!isValidLicense)
                {
                    this.errorItems.Add(new ErrorItem(relativePath, ItemType.File, DiffType.None, ErrorType.LicenseError, result));
                }

                bool isValidNoXaml = correspondingDistributionFile.ValidateNoXaml(fileVersionInfo, ref result);
                if (!isValidNoXaml)
                {
                    this.errorItems.Add(new ErrorItem(relativePath, ItemType.File, DiffType.None, ErrorType.NoXamlError, result));
                }

                bool isValidVersion = correspondingDistributionFile.ValidateVersion(this.Placeholders, fileVersionInfo, ref result);
                if (!isValidVersion)
                {
                    this.errorItems.Add(new ErrorItem(relativePath, ItemType.File, DiffType.None, ErrorType.VersionError, result));
                }
            }
        }

        /// <summary>
        /// Validates directories it is directed to and adds added and removed directories to error list.
        /// Performs a one-to-one validation against a distribution directory.
        /// Also performs a recursive call on distribution directories that exist in both the distribution directory, and the actual one.
        /// </summary>
        /// <param name="directoryNames">List of actual directory names that are to be iterated thtough.</param>
        /// <param name="distributionDirectoryNames">List of distribution directory names that are to be iterated thtough.</param>
        /// <param name="parentDistributionDirectory">Distribution directory whose files are to be validated.</param>
        /// <param name="rootDirectory">Root directory with specified actual distribution structure to be validated.</param>
        /// <param name="traversedDirectoryNames">List of directory names that have been traversed so far.</param>
        /// <param name="oneToOneMatch">Flag determining if lists should have exactly matched items.</param>
        private void ValidateDirectories(IEnumerable<string> directoryNames, IEnumerable<string> distributionDirectoryNames, DistributionDirectory parentDistributionDirectory, string rootDirectory, List<string> traversedDirectoryNames, bool oneToOneMatch)
        {
            this.ValidateItems(directoryNames, distributionDirectoryNames, traversedDirectoryNames, oneToOneMatch, ItemType.Directory);

            // Recursion uses the same case-insensitive wildcard matching used to report added and
            // removed directories; a wildcard entry is matched to only its first actual directory.
            DistributionDirectory correspondingDirectory;
            string correspondingFileSystemDirectory;
            foreach (string existingDirectory in distributionDirectoryNames.Distinct())
            {
                Wildcard wildcard = new Wildcard(existingDirectory);
                string actualDirectoryName = directoryNames.FirstOrDefault(d => Regex.IsMatch(d, wildcard.ToString(), RegexOptions.IgnoreCase));
                if (actualDirectoryName == null)
                {
                    continue;
                }

                correspondingDirectory = (from d in parentDistributionDirectory.Directories
                                          where d.Name == existingDirectory
                                          select d).First();
                // Built from the actual directory name matched above, so it exists on disk.
                correspondingFileSystemDirectory = Path.Combine(rootDirectory, actualDirectoryName);
                traversedDirectoryNames.Add(actualDirectoryName);
                this.ValidateDistribution(correspondingFileSystemDirectory, correspondingDirectory, traversedDirectoryNames);
                // Pops the name pushed above so sibling directories get the right relative path.
                traversedDirectoryNames.Remove(traversedDirectoryNames.Last());
            }
        }
        #endregion
    }
}
