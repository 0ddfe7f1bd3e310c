/*
 * Rewrites XAML text through a fixed chain of regex passes controlled by platform flags and theme
 * settings. It fills theme placeholders, keeps or removes conditional blocks, inlines text
 * resources from XML files, inlines included files, and merges only the keyed resources still
 * needed from other files. It then either strips style-manager markup or adds version details to
 * assembly mappings. Included and merged files go through child preprocessors that copy this
 * instance's flags, with ResolveFileInclude supplying their text and PathResolver mapping their
 * paths. Problems are logged to the build engine instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Build.Framework;

namespace Telerik.BuildTasks
{
    /// <summary>
    /// A XAML preprocessor.
    /// </summary>
    /// 
    /// <remarks>
    /// The preprocessor replaces special placeholders:
    /// <list type="number">
    /// <item>
    /// <term>&lt;?ThemeType?&gt;</term>
    /// <description>Replaced with the currently set value for the ThemeType property.</description>
    /// </item>
    /// <item>
    /// <term>&lt;?ThemeName?&gt;</term>
    /// <description>Replaced with the theme name infereed from the ThemeType property.</description>
    /// </item>
    /// <item>
    /// <term>&lt;?WPF BEGIN?&gt;...&lt;?WPF END?&gt;</term>
    /// <description>Placed around chunks of XAML which are to be deleted if the WPF property is not true.</description>
    /// </item>
    /// <item>
    /// <term>&lt;?SILVERLIGHT BEGIN?&gt;...&lt;?SILVERLIGHT END?&gt;</term>
    /// <description>Placed around chunk of XAML which are to be deleted if the Silverlight property is not true.</description>
    /// </item>
    /// </list>
    /// </remarks>
    public class XamlPreprocessor
    {
        static readonly Regex ThemeTypeReplacer = new Regex(@"<\s*\?ThemeType\s*\?>",
            RegexOptions.Compiled);
        /// <summary>
        /// Takes the word after the first colon and before "Theme"; for example
        /// "telerik:Office_BlackTheme" yields "Office_Black", because \w backtracks to leave
        /// "Theme" for the literal.
        /// </summary>
        static readonly Regex ThemeNameResolver = new Regex(@"[^:]+:(?<themeName>\w+)Theme\s*",
            RegexOptions.Compiled);
        static readonly Regex ThemeNameReplacer = new Regex(@"<\s*\?ThemeName\s*\?>",
            RegexOptions.Compiled);
        /// <summary>
        /// Matches a prefixed opening tag whose local name ends in "Theme" followed by a
        /// non-alphanumeric character; for example "&lt;telerik:Office_BlackTheme " captures
        /// "Office_Black".
        /// </summary>
        static readonly Regex externalThemeNameReplacer = new Regex(@"<[a-zA-Z]+:(?<themeName>[a-zA-Z]+(_?)[a-zA-Z0-9]+)Theme(?=[^a-zA-Z0-9])",
            RegexOptions.Compiled);

        /// <summary>
        /// Each conditional pattern uses a lazy body, so a BEGIN pairs with the nearest matching
        /// END, and a nested block of the same kind would close at the inner END.
        /// </summary>
        static readonly Regex wpfConditionalReplacer = new Regex(
            @"<\s*\?WPF BEGIN\s*\?>(?<content>(.|\n)*?)<\s*\?WPF END\s*\?>",
            RegexOptions.Multiline | RegexOptions.Compiled);
        static readonly Regex sl5WpfConditionalReplacer = new Regex(
            @"<\s*\?SL5WPF BEGIN\s*\?>(?<content>(.|\n)*?)<\s*\?SL5WPF END\s*\?>",
            RegexOptions.Multiline | RegexOptions.Compiled);
        static readonly Regex sl4ConditionalReplacer = new Regex(
            @"<\s*\?SL4 BEGIN\s*\?>(?<content>(.|\n)*?)<\s*\?SL4 END\s*\?>",
            RegexOptions.Multiline | RegexOptions.Compiled);
        static readonly Regex slWpf4ConditionalReplacer = new Regex(
            @"<\s*\?SLWPF4 BEGIN\s*\?>(?<content>(.|\n)*?)<\s*\?SLWPF4 END\s*\?>",
            RegexOptions.Multiline | RegexOptions.Compiled);
        static readonly Regex wpf35ConditionalReplacer = new Regex(
            @"<\s*\?WPF35 BEGIN\s*\?>(?<content>(.|\n)*?)<\s*\?WPF35 END\s*\?>",
            RegexOptions.Multiline | RegexOptions.Compiled);

        /// Supports the <see cref="Process"/> routine for &lt;include&gt; tags.
        public static readonly Regex textResourcesReplacer = new Regex(
            @"<\s*\?include\s+((((?<alias>\w+)=)?""(?<file>[^""]+)"")|(?<alias>\w+))\s+(?<resource>\w+)?\s*\?>",
            RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

        static readonly Regex silverlightConditionalReplacer = new Regex(
            @"<\s*\?SILVERLIGHT BEGIN\s*\?>(?<content>(.|\n)*?)<\s*\?SILVERLIGHT END\s*\?>",
              RegexOptions.Multiline | RegexOptions.Compiled);

        static readonly Regex wpfExternalConditionalReplacer = new Regex(
            @"<\s*\?WPFEXTERNAL BEGIN\s*\?>(?<content>(.|\n)*?)<\s*\?WPFEXTERNAL END\s*\?>",
              RegexOptions.Multiline | RegexOptions.Compiled);

        static readonly Regex wpfInternalConditionalReplacer = new Regex(
            @"<\s*\?WPFINTERNAL BEGIN\s*\?>(?<content>(.|\n)*?)<\s*\?WPFINTERNAL END\s*\?>",
              RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// The parenthesis follows "include" directly; the path is any text without ')'.
        /// </summary>
        static readonly Regex includeFilesReplacer = new Regex(
            @"<\s*\?include\((?<content>[^)]+?)\)\s*\?>",
              RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// The merge path may not contain a comma.
        /// </summary>
        static readonly Regex mergeFilesReplacer = new Regex(
            @"<\s*\?merge\s*\((?<common>[^,]+?)\)\s*\?>",
              RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// Singleline lets '.' cross lines. Only the text between the BODY markers is kept, and
        /// text without the markers passes through unchanged.
        /// </summary>
        static readonly Regex fileBodyReplacer = new Regex(
            @"^.*?<\s*\?BODY BEGIN\s*\?>(?<content>.*?)<\s*\?BODY END\s*\?>.*$",
              RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Captures a key only when everything after its first character up to '}' is word
        /// characters.
        /// </summary>
        static readonly Regex staticResourceFinder = new Regex(
            @"\{StaticResource\s*(?<key>[^\}]\w*)\}",
              RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// Splits an xmlns clr-namespace mapping into the text up to "assembly=", the assembly
        /// name, and the closing quote. The greedy parts keep it within one line.
        /// </summary>
        static readonly Regex namespaceMappingFinder = new Regex(
                @"(?<mappingStart>xmlns:.*=""clr-namespace:Telerik.*;assembly=)(?<namespaceName>.*)(?<mappingEnd>"")",
              RegexOptions.Multiline | RegexOptions.Compiled);

        //Matches XAML resource described by a single XAML element (with x:Key attribute)
        static readonly Regex resourceFinder = new Regex(@"<(?<tag>[\w:]+)[^>]+?x:Key=""(?<key>[^""]+)""[^(>|(/>))]*?>.*?</\k<tag>>|<(?<tag>[\w:]+)[^>]+?x:Key=""(?<key>\S*)""[^>]*?/>",
              RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Directory that text-resource file paths are joined to; a child receives its parent's
        /// baseDir here.
        /// </summary>
        private string parentDir;
        /// <summary>
        /// Directory of the file being processed, or the current directory when there is none.
        /// PathResolver uses it, and children receive it as parentDir.
        /// </summary>
        private string baseDir;

        /// <summary>
        /// Used only as the file location in logged errors.
        /// </summary>
        private string fileName;

        private string stripStyleManagerAssemblyName;
        private string stripStyleManagerNamespaceUri;

        private IBuildEngine engine;

        public XamlPreprocessor(string parentDir, string filePath,
            string stripStyleManagerAssemblyName,
            string stripStyleManagerNamespaceUri,
            IBuildEngine engine)
        {
            this.IsExternalTheme = false;

            this.parentDir = parentDir;
            this.fileName = filePath;

            this.stripStyleManagerAssemblyName = stripStyleManagerAssemblyName;
            this.stripStyleManagerNamespaceUri = stripStyleManagerNamespaceUri;

            this.engine = engine;

            if (!string.IsNullOrEmpty(filePath))
            {
                this.baseDir = Path.GetDirectoryName(filePath);
            }
            else
            {
                this.baseDir = Directory.GetCurrentDirectory();
            }

            // The default resolver joins relative paths to baseDir and leaves rooted paths
            // unchanged; callers may replace it.
            this.PathResolver =
                (relativePath) =>
                {
                    var resolved = relativePath;

                    if (!Path.IsPathRooted(relativePath) && !string.IsNullOrEmpty(this.baseDir))
                    {
                        resolved = Path.Combine(this.baseDir, relativePath);
                    }

                    return resolved;
                };
        }

        /// <summary>
        /// With an empty parentDir, text-resource paths stay as written and later resolve against
        /// the current directory.
        /// </summary>
        public XamlPreprocessor(IBuildEngine engine)
            : this(string.Empty, string.Empty, string.Empty, string.Empty, engine)
        {
        }

        private string assemblyVersion;
        public string AssemblyVersion
        {
            get { return this.assemblyVersion; }
            set { this.assemblyVersion = value; }
        }

        private bool generateVersionSpecificTheme;
        public bool GenerateVersionSpecificTheme
        {
            get { return this.generateVersionSpecificTheme; }
            set { this.generateVersionSpecificTheme = value; }
        }

        private bool generateImplicitStyles;
        public bool GenerateImplicitStyles
        {
            get { return this.generateImplicitStyles; }
            set { this.generateImplicitStyles = value; }
        }

        private bool reportMissingKeyErrors;
        public bool ReportMissingKeyErrors
        {
            get { return this.reportMissingKeyErrors; }
            set { this.reportMissingKeyErrors = value; }
        }

        /// <summary>
        /// The order matters: conditionals run before includes and merges, so tags inside removed
        /// blocks never fire. Merging runs last so that needed keys are counted after everything
        /// else is inlined. With no ThemeType, both placeholders receive fixed defaults.
        /// </summary>
        public string Process(string input)
        {
            string current = input;
            current = ThemeTypeReplacer.Replace(current, this.ThemeType ?? @"telerik:Office_BlackTheme");
            current = ThemeNameReplacer.Replace(current, this.ThemeName ?? @"Office_Black");
            current = ReplaceWPFConditionals(current);
            current = ReplaceSLWPF4SpecificConditionals(current);
            current = ReplaceWPF35SpecificConditionals(current);
            current = ReplaceSilverlightConditionals(current);
            current = ReplaceSl5WPFConditionals(current);
            current = ReplaceSl4Conditionals(current);
            current = ReplaceWPFExternalConditionals(current);
            current = ReplaceWPFInternalConditionals(current);
            current = IncludeTextResources(current);
            current = IncludeFiles(current);
            current = MergeFiles(current);

            // Implicit-style stripping takes precedence. Version rewriting needs WPF and
            // GenerateVersionSpecificTheme, and the external tag rewrite also needs
            // IsExternalTheme.
            if (this.GenerateImplicitStyles)
            {
                current = StripStyleManager(current);
            }
            else
            {
                if (this.WPF && this.GenerateVersionSpecificTheme)
                {
                    current = VersionSpecificAssemblyName(current);

                    if (this.IsExternalTheme)
                    {
                        current = ExternalThemeNameReplacer(current);
                    }
                }
            }

            return current;
        }

        private string IncludeTextResources(string input)
        {
            // One loader per call, so alias bindings and loaded files are shared by all
            // text-resource tags in this input but not with other calls or children.
            TextResourceFileLoader loader = new TextResourceFileLoader();
            return textResourcesReplacer.Replace(input,
                                                 (match) => this.IncludeResources(match, loader));
        }

        private string IncludeFiles(string input)
        {
            return includeFilesReplacer.Replace(input, this.IncludeFile);
        }

        private string MergeFiles(string input)
        {
            // Collects keys that are referenced but not defined here. Each merge tag becomes the
            // definitions of those keys found in its file, and every key found is dropped from the
            // list. For example, with A still needed, the first merge file supplies A and a second
            // merge adds nothing. Keys left over are logged when ReportMissingKeyErrors is set.
            if (mergeFilesReplacer.IsMatch(input))
            {
                //find all used keys
                List<string> usedKeys = FindUsedResourceKeys(input);

                MatchEvaluator mergeEvaluator = (match) => MergeFiles(match, usedKeys);

                string merged = mergeFilesReplacer.Replace(input, mergeEvaluator);

                if (this.ReportMissingKeyErrors)
                {
                    //these keys were not preprocessed - theme is missing
                    foreach (string key in usedKeys)
                    {
                        IBuildEngineExtensions.LogError(this.engine, "error", this.fileName, 0, 0, "Missing resource with key = " + key);
                    }
                }

                return merged;
            }
            else
                return input;
        }

        /// <summary>
        /// Returns keys in order of first reference without duplicates, skipping any key that a
        /// keyed element in the same input defines.
        /// </summary>
        private static List<string> FindUsedResourceKeys(string input)
        {
            List<string> keys = new List<string>();
            MatchCollection staticResourceMatches = staticResourceFinder.Matches(input);

            //we need this to avoid false positive matches
            IEnumerable<Match> resourceMatches = resourceFinder.Matches(input).OfType<Match>();

            foreach (Match match in staticResourceMatches)
            {
                //this acts as a closure
                string staticResourceKey = match.Groups["key"].Value;

                //try find a match with the same key amongst the resource tags
                bool isNonTerminating = resourceMatches.Any(m => m.Groups["key"].Value == staticResourceKey);

                if (!keys.Contains(staticResourceKey) && !isNonTerminating)
                {
                    keys.Add(staticResourceKey);
                }
            }

            return keys;
        }

        /// <summary>
        /// The merged file is fully processed by a child before only the needed resources are
        /// extracted; usedKeys is narrowed in place along the way.
        /// </summary>
        private string MergeFiles(Match match, List<string> usedKeys)
        {
            string filePath = match.Groups["common"].Value;

            if (this.ResolveFileInclude != null)
            {
                var childProcessor = CreateChildProcessor(this.PathResolver(filePath));
                string childContents = this.GetFileContents(this.PathResolver(filePath));

                string processedContents = childProcessor.Process(childContents);

                return GetUsedResources(processedContents, usedKeys);
            }
            else
            {
                // With no ResolveFileInclude, the tag becomes empty text and an error is logged.
                IBuildEngineExtensions.LogError(this.engine, "error", this.fileName, 0, 0, "Unresolved file merge for: " + filePath);
                return "";
            }
        }

        private string IncludeResources(Match match, TextResourceFileLoader resources)
        {
            // A missing file group becomes null, so the loader falls back to an alias-only or
            // key-only lookup.
            string file = string.IsNullOrEmpty(match.Groups["file"].Value) ? null : Path.Combine(parentDir, match.Groups["file"].Value);

            return resources.GetResource(match.Groups["alias"].Value, file, match.Groups["resource"].Value);
        }

        /// <summary>
        /// The child processor is given the resolved path as its own file, so includes nested in
        /// the child resolve against the child's directory. Its text is cut to the BODY section
        /// before processing.
        /// </summary>
        private string IncludeFile(Match match)
        {
            string childFilePath = match.Groups["content"].Value;

            if (this.ResolveFileInclude != null)
            {
                var resolvedPath = this.PathResolver(childFilePath);
               
                XamlPreprocessor childProcessor = CreateChildProcessor(resolvedPath);
                string childContents = this.GetFileContents(resolvedPath);

                return childProcessor.Process(childContents);
            }
            else
            {
                IBuildEngineExtensions.LogError(this.engine, "error", this.fileName, 0, 0, "Unresolved file include for: " + childFilePath);
                return "";
            }
        }

        /// <summary>
        /// Appends, one per line, the first keyed resource in the processed text matching each
        /// needed key. It then refills usedKeys with only the keys not found, which later merge
        /// tags and error reporting depend on.
        /// </summary>
        private string GetUsedResources(string processedResources, List<string> usedKeys)
        {
            List<string> keysNotUsed = new List<string>();
            StringBuilder mergedResources = new StringBuilder();
            IEnumerable<Match> matches = resourceFinder.Matches(processedResources).OfType<Match>();

            foreach (string key in usedKeys)
            {
                Match match = matches.FirstOrDefault(m => m.Groups["key"].Value == key);

                if (match != null)
                {
                    mergedResources.AppendLine(match.Value);
                }
                else
                {
                    keysNotUsed.Add(key);
                }
            }

            usedKeys.Clear();

            foreach (string key in keysNotUsed)
            {
                usedKeys.Add(key);
            }

            return mergedResources.ToString();
        }

        private static bool CheckIfResourceIsInFile(string processedSource, string key)
        {
            Regex keyChecker = new Regex(@"\s+x:Key=[""']" + key + @"[""']");
            return keyChecker.IsMatch(processedSource);
        }

        private string GetFileContents(string filePath)
        {
            string content = this.ResolveFileInclude(filePath);

            // Leaves text without BODY markers whole.
            return fileBodyReplacer.Replace(content, (m) => m.Groups["content"].Value);
        }

        private XamlPreprocessor CreateChildProcessor(string filePath)
        {
            // GenerateImplicitStyles, GenerateVersionSpecificTheme and PathResolver are not
            // copied. Children therefore skip the final steps, which the parent applies to the
            // combined output, and they use the default resolver based on their own directory.
            return new XamlPreprocessor(this.baseDir,
                                        filePath,
                                        this.stripStyleManagerAssemblyName,
                                        this.stripStyleManagerNamespaceUri,
                                        this.engine)
            {
                WPF = this.WPF,
                WPF35 = this.WPF35,
                SL5WPF = this.SL5WPF,
                SL4 = this.SL4,
                Silverlight = this.Silverlight,
                ThemeType = this.ThemeType,
                AssemblyVersion = this.AssemblyVersion,
                IsExternalTheme = this.IsExternalTheme,
                ResolveFileInclude = this.ResolveFileInclude,
                ReportMissingKeyErrors = this.reportMissingKeyErrors
            };
        }

        private string ReplaceSilverlightConditionals(string input)
        {
            // Each conditional pass either keeps a block's content without its markers or removes
            // the whole block.
            if (this.Silverlight)
            {
                return silverlightConditionalReplacer.Replace(input, "${content}");
            }
            else
            {
                return silverlightConditionalReplacer.Replace(input, "");
            }
        }

        private string ReplaceWPFExternalConditionals(string input)
        {
            // External blocks need both IsExternalTheme and WPF.
            if (this.IsExternalTheme && this.WPF)
            {
                return wpfExternalConditionalReplacer.Replace(input, "${content}");
            }
            else
            {
                return wpfExternalConditionalReplacer.Replace(input, "");
            }
        }

        private string ReplaceWPFInternalConditionals(string input)
        {
            // Internal blocks need WPF without an external theme.
            if (!this.IsExternalTheme && this.WPF)
            {
                return wpfInternalConditionalReplacer.Replace(input, "${content}");
            }
            else
            {
                return wpfInternalConditionalReplacer.Replace(input, "");
            }
        }

        private string ReplaceSLWPF4SpecificConditionals(string input)
        {
            // Kept exactly when WPF35 is false, the opposite of the WPF35 blocks.
            if (!this.WPF35)
            {
                return slWpf4ConditionalReplacer.Replace(input, "${content}");
            }
            else
            {
                return slWpf4ConditionalReplacer.Replace(input, "");
            }
        }

        private string ReplaceWPF35SpecificConditionals(string input)
        {
            if (this.WPF35)
            {
                return wpf35ConditionalReplacer.Replace(input, "${content}");
            }
            else
            {
                return wpf35ConditionalReplacer.Replace(input, "");
            }
        }

        private string ReplaceWPFConditionals(string input)
        {
            if (this.WPF)
            {
                return wpfConditionalReplacer.Replace(input, "${content}");
            }
            else
            {
                return wpfConditionalReplacer.Replace(input, "");
            }
        }

        private string ReplaceSl5WPFConditionals(string input)
        {

            if (this.SL5WPF)
            {
                return sl5WpfConditionalReplacer.Replace(input, "${content}");
            }
            else
            {
                return sl5WpfConditionalReplacer.Replace(input, "");
            }
        }

        private string ReplaceSl4Conditionals(string input)
        {

            if (this.SL4)
            {
                return sl4ConditionalReplacer.Replace(input, "${content}");
            }
            else
            {
                return sl4ConditionalReplacer.Replace(input, "");
            }
        }

        private string StripStyleManager(string input)
        {
            // Prefix for attributes that declare namespaces, so "external" below targets the
            // xmlns:external declaration.
            XNamespace xmlns = "http://www.w3.org/2000/xmlns/";
            XNamespace presentationNs = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            XNamespace xNs = "http://schemas.microsoft.com/winfx/2006/xaml";
            XNamespace styleManagerNs = this.stripStyleManagerNamespaceUri;
            XNamespace styleManagerNsFallback = "clr-namespace:Telerik.Windows.Controls;assembly=" + this.stripStyleManagerAssemblyName;
            XNamespace styleManagerNsFallback2 = "clr-namespace:Telerik.Windows.Controls";

            // The text must be well-formed XML by this point, or parsing throws.
            XDocument xamlDoc = XDocument.Parse(input);

            // Elements returns only a root ResourceDictionary, so each removal below works beneath
            // that root.
            IEnumerable<XElement> resourceDictionaries = xamlDoc.Elements(presentationNs + "ResourceDictionary");

            resourceDictionaries.Attributes(xmlns + "external").Remove();

            IEnumerable<XElement> elements = resourceDictionaries.Descendants();

            // Remove StyleManager.Theme attributes in the configured namespace
            elements.Attributes(styleManagerNs + "StyleManager.Theme").Remove();

            // Remove StyleManager.Theme attributes in the assembly-qualified clr-namespace
            elements.Attributes(styleManagerNsFallback + "StyleManager.Theme").Remove();

            // Remove StyleManager.Theme attributes in the plain clr-namespace
            elements.Attributes(styleManagerNsFallback2 + "StyleManager.Theme").Remove();

            // Remove style with x:key="theme"
            resourceDictionaries.Elements().Where(element => element.Attributes(xNs + "Key").Any(key => key.Value.Equals("theme", StringComparison.InvariantCultureIgnoreCase))).Remove();

            //Remove "Generic.xaml" style asignment
            resourceDictionaries.Elements(presentationNs + "Style").Where(element => element.Attributes(xNs + "Key").Any(key => key.Value.Contains("ThemeResourceKey"))).Remove();

            // Serializing with XDocument.ToString drops any XML declaration.
            return xamlDoc.ToString();
        }

        private string VersionSpecificAssemblyName(string input)
        {
            // Appends Version, Culture and a fixed PublicKeyToken to the assembly name of each
            // matching mapping; a null AssemblyVersion adds an empty version.
            return namespaceMappingFinder.Replace(input,
                (m) => m.Groups["mappingStart"].Value +
                        m.Groups["namespaceName"].Value +
                        ",Version=" + this.AssemblyVersion +
                        ",Culture=neutral,PublicKeyToken=5803cfa389c90ce7" +
                        m.Groups["mappingEnd"].Value);
        }

        private string ExternalThemeNameReplacer(string current)
        {
            // For example "<telerik:Office_BlackTheme" becomes
            // "<external:Office_BlackThemeExternal". Closing tags begin with "</", so the pattern
            // does not touch them.
            return externalThemeNameReplacer.Replace(current,
                        (m) => "<external:" + m.Groups["themeName"].Value + "ThemeExternal");
        }

        private bool wpf;
        public bool WPF
        {
            get { return this.wpf; }
            set { this.wpf = value; }
        }

        private bool wpf35;
        public bool WPF35
        {
            get { return this.wpf35; }
            set { this.wpf35 = value; }
        }

        private bool silverlight;
        public bool Silverlight
        {
            get { return this.silverlight; }
            set { this.silverlight = value; }
        }

        private bool sl5wpf;
        public bool SL5WPF
        {
            get { return this.sl5wpf; }
            set { this.sl5wpf = value; }
        }

        private bool sl4;
        public bool SL4
        {
            get { return this.sl4; }
            set { this.sl4 = value; }
        }

        private bool isExternalTheme;
        public bool IsExternalTheme
        {
            get { return this.isExternalTheme; }
            set { this.isExternalTheme = value; }
        }

        private string themeType;
        public string ThemeType
        {
            get { return this.themeType; }
            set { this.themeType = value; }
        }

        public string ThemeName
        {
            get
            {
                if (this.ThemeType == null)
                    return null;

                // Returns an empty string when ThemeType does not fit the pattern, because a
                // failed match's groups are empty.
                return ThemeNameResolver.Match(this.ThemeType).Groups["themeName"].Value;
            }
        }

        private Func<string, string> resolveFileInclude;
        /// <summary>
        /// Given a resolved path, returns that file's text. Include and merge tags need it set
        /// before Process.
        /// </summary>
        public Func<string, string> ResolveFileInclude
        {
            get { return this.resolveFileInclude; }
            set { this.resolveFileInclude = value; }
        }

        private Func<string, string> pathResolver;
        public Func<string, string> PathResolver
        {
            get { return this.pathResolver; }
            set { this.pathResolver = value; }
        }
    }
}
