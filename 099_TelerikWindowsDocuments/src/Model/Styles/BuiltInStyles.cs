/*
 * Keeps a registry of built-in document styles keyed by style name. For each name it holds a Lazy
 * that builds the style's metadata on first demand: style type, table style group, primary flag,
 * UI priority and generator method. The static constructor fills the registry once, first the
 * small set of default style names and then every entry, through a tree of private methods that
 * each insert one family of names. Public queries test membership, or walk the registry into a
 * fresh linked list of StyleDefinition objects from each metadata's GetStyle, filtered by primary
 * flag or style type. Internal helpers fetch one entry, test the default set, and compare a style
 * with its built-in counterpart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Represents the built-in styles as defined in the OpenXml format.
    /// </summary>
    public static partial class BuiltInStyles
    {
        /// <summary>
        /// Maps each built-in style name to a Lazy that builds its metadata the first time Value is
        /// read. Keys use the default string comparer, so lookups are ordinal and case-sensitive,
        /// and two names that differ only in letter case are separate keys. Every registration
        /// below goes through Add, so a name registered twice would throw while the static
        /// constructor is still running.
        /// </summary>
        private static readonly Dictionary<string, Lazy<BuiltInStyleMetaData>> styleGenerationFunctions;
        /// <summary>
        /// Names treated as default styles. It is filled separately from the registry, holds only
        /// the two names added in InitializeDefaultStyles, and within this file is read only by
        /// IsDefaultStyle.
        /// </summary>
        private static readonly HashSet<string> namesOfDefaultStyles;

        /// <summary>
        /// Runs once, before the first use of any static member of the class. If any step throws,
        /// for example an Add with a name that is already registered, the type fails to initialize
        /// and every later access to the class throws as well.
        /// </summary>
        static BuiltInStyles()
        {
            // Both collections must exist before the Initialize methods run, because those methods
            // call Add on them directly. Reversing the order would throw a NullReferenceException
            // inside the static constructor.
            styleGenerationFunctions = new Dictionary<string, Lazy<BuiltInStyleMetaData>>();
            namesOfDefaultStyles = new HashSet<string>();
            // The default-name set and the registry are filled independently. Neither Initialize
            // method reads the other collection, so these two calls could swap places without
            // changing the result.
            InitializeDefaultStyles();
            // After this call the registry holds every built-in entry. Nothing in this file adds
            // to or removes from it afterwards, so every later call only reads it.
            InitializeCreationOfStyles();
        }

        /// <summary>
        /// Determines whether the style name represents a built-in style.
        /// </summary>
        /// <param name="styleName">Name of the style.</param>
        public static bool IsBuiltInStyle(string styleName)
        {
            // Only checks that the name is a key and does not touch the Lazy, so no metadata is
            // built. A null name makes ContainsKey throw ArgumentNullException rather than return
            // false, and the match is case-sensitive.
            return styleGenerationFunctions.ContainsKey(styleName);
        }

        /// <summary>
        /// Gets all primary styles.
        /// </summary>
        public static IEnumerable<StyleDefinition> GetAllPrimaryStyles()
        {
            // A new list is built on each call, so callers get a snapshot they can keep or change
            // without affecting the registry. When nothing matches, the result is an empty list,
            // never null.
            LinkedList<StyleDefinition> styles = new LinkedList<StyleDefinition>();
            // Walks the registry in the dictionary's enumeration order. Dictionary does not
            // promise that this is the registration order, so callers should not rely on the
            // sequence of the returned styles.
            foreach (KeyValuePair<string, Lazy<BuiltInStyleMetaData>> styleGenerationFunction in styleGenerationFunctions)
            {
                // Reading Value forces the Lazy to build the metadata for every entry, including
                // entries that are not primary and end up skipped. After the first full walk all
                // metadata objects are cached, and later calls reuse them.
                BuiltInStyleMetaData metaData = styleGenerationFunction.Value.Value;
                // Among the entries registered in this file, IsPrimary is true only for Normal,
                // the nine headings, Caption and Hyperlink, so twelve styles pass here. Every
                // table, table of contents, note, code block, Normal Web and Tof entry is skipped.
                if (metaData.IsPrimary)
                {
                    // GetStyle is asked for a StyleDefinition only for entries that passed the
                    // filter. Skipped entries have their metadata built, but no style is requested
                    // for them.
                    styles.AddLast(metaData.GetStyle());
                }
            }
            // Returned as IEnumerable, but the list is already fully built, so enumerating it more
            // than once does not repeat the walk or the GetStyle calls.
            return styles;
        }

        /// <summary>
        /// Gets all styles.
        /// </summary>
        /// <param name="type">The type.</param>
        public static IEnumerable<StyleDefinition> GetAllStyles( StyleType type )
        {
            // Follows the same steps as GetAllPrimaryStyles, but the filter compares the
            // metadata's StyleType with the requested type instead of reading the primary flag.
            LinkedList<StyleDefinition> styles = new LinkedList<StyleDefinition>();
            // Every entry's metadata is forced, even when only a few match, because the style type
            // lives inside the lazily built metadata and not in the key.
            foreach( KeyValuePair<string, Lazy<BuiltInStyleMetaData>> styleGenerationFunction in styleGenerationFunctions )
            {
                BuiltInStyleMetaData metaData = styleGenerationFunction.Value.Value;
                // Exact equality on StyleType. Asking for StyleType.Table returns every table
                // family plus the code block entry, whose type is Table although it sets no table
                // style group. Asking for StyleType.Character returns Hyperlink and the footnote
                // and endnote reference styles.
                if( metaData.StyleType == type )
                {
                    // Matches are appended in the order the dictionary enumerates them, so the
                    // result keeps that order.
                    styles.AddLast( metaData.GetStyle() );
                }
            }
            // An empty list comes back when no registered entry has the requested type, for
            // example a StyleType value that no registration below uses.
            return styles;
        }

        /// <summary>
        /// Gets all styles.
        /// </summary>
        public static IEnumerable<StyleDefinition> GetAllStyles()
        {
            // Unfiltered variant that gives one StyleDefinition per registry entry, so the result
            // grows with every family added in InitializeCreationOfStyles.
            LinkedList<StyleDefinition> styles = new LinkedList<StyleDefinition>();
            foreach( KeyValuePair<string, Lazy<BuiltInStyleMetaData>> styleGenerationFunction in styleGenerationFunctions )
            {
                // Forcing Value here builds the metadata for every entry in one pass, so the first
                // call pays for creating all metadata objects at once.
                BuiltInStyleMetaData metaData = styleGenerationFunction.Value.Value;
                // GetStyle is called for every entry, which makes this the most expensive of the
                // three walks. Each accent family alone adds seven calls.
                styles.AddLast( metaData.GetStyle() );
            }
            // The list holds exactly one element per key, since dictionary keys are unique and no
            // entry is skipped.
            return styles;
        }

        /// <summary>
        /// Returns the cached metadata for one name, building it only on the first request for that
        /// name. Other entries stay unbuilt.
        /// </summary>
        internal static BuiltInStyleMetaData GetStyleMetaData( string styleName )
        {
            // The indexer throws KeyNotFoundException for a name that is not registered and
            // ArgumentNullException for null. When a name may come from a loaded document, callers
            // need to check it with IsBuiltInStyle first.
            return styleGenerationFunctions[ styleName ].Value;
        }

        /// <summary>
        /// Tells whether a style that carries a built-in name has properties that differ from the
        /// built-in definition of that name. The style argument must be non-null, and its Name must
        /// be registered.
        /// </summary>
        internal static bool IsModifiedBuiltInStyle(StyleDefinition style)
        {
            // Rejects names outside the registry, with a message naming the style, before any
            // comparison. This also keeps GetStyle below from being asked for a name the registry
            // has no entry for. A null style fails earlier, when Name is read.
            Guard.ThrowExceptionIfFalse(IsBuiltInStyle(style.Name), style.Name + " is not a built in style.");

            // The built-in definition for the same name is fetched to serve as the reference side
            // of the comparison.
            StyleDefinition builtInStyle = GetStyle(style.Name);
            // GetDifference receives the built-in style first and the given style second, and
            // yields one StylePropertyChangeEventArgs for each difference it reports between them.
            IEnumerable<StylePropertyChangeEventArgs> difference = 
                StyleDefinition.GetDifference(builtInStyle, style);

            // Any stops at the first item, so the differences need not be enumerated to the end.
            // For example, a Heading 1 style whose only change is one property yields one item, so
            // Any is true and the style counts as modified. A style equal to the built-in one
            // yields nothing, and the result is false.
            if (difference.Any())
            {
                return true;
            }

            // No difference was reported, so the style matches the built-in definition for its
            // name.
            return false;
        }

        /// <summary>
        /// Tests only the default-name set and does not consult the registry, so answering never
        /// builds or reads any metadata.
        /// </summary>
        internal static bool IsDefaultStyle(string styleName)
        {
            // HashSet.Contains returns false for null instead of throwing, unlike the dictionary
            // lookups above. It compares names with the default case-sensitive string comparer.
            return namesOfDefaultStyles.Contains(styleName);
        }

        /// <summary>
        /// Fills the default set with exactly two names: the Normal paragraph style and the default
        /// table-normal style.
        /// </summary>
        private static void InitializeDefaultStyles()
        {
            // The Normal style name is in both collections: it is a default style here and a
            // primary paragraph entry in the registry.
            namesOfDefaultStyles.Add(RadDocumentDefaultStyles.NormalStyleName);
            // The default table-normal name is also registered by AddTableNormalTableStyle, as a
            // plain table entry that is not primary, so it is both default and built-in.
            namesOfDefaultStyles.Add(RadDocumentDefaultStyles.DefaultNormalTableStyleName);
        }

        /// <summary>
        /// Registers every built-in entry. The paragraph entries Normal and Normal Web come first,
        /// then headings, table families, table of contents levels, footnote and endnote styles and
        /// code block styles, and last Caption, Hyperlink and Tof. Each entry stores a factory
        /// lambda, so no metadata exists until its Value is first read.
        /// </summary>
        private static void InitializeCreationOfStyles()
        {
            // The lambda runs at most once per entry, because a Lazy created with only a factory
            // caches its value and by default lets concurrent first reads share one instance.
            // CreateStyleMethod receives the generator as a delegate, so the generator itself does
            // not run when the metadata object is built.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.NormalStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 0,
                    CreateStyleMethod = BuiltInStylesGenerator.NormalStyle
                }));

            // Normal Web is a paragraph style like Normal, but it is not primary and its UI
            // priority is 99 instead of 0.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.NormalWebStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 99,
                    CreateStyleMethod = BuiltInStylesGenerator.NormalWebStyle
                }));

            // Each helper from here on only adds entries. Their relative order changes the
            // dictionary's internal insertion order but no lookup result, as long as no two of
            // them register the same name, which would make Add throw.
            InitializeHeadingStyles();
            // Adds all table styles. Apart from the code block entry, these are the only entries
            // that set TableStyleGroup.
            InitializeTableStyles();
            // Nine table of contents levels, all paragraph entries that are not primary.
            InitializeTocStyles();
            // Adds two character entries for note references and two paragraph entries for note
            // text.
            InitializeFootNotesAndEndNotes();
            // Adds three code block entries: one table style and two paragraph styles for lines.
            InitializeCodeBlockStyles();

            // Caption is the only primary entry registered after the families, with UI priority
            // 35.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.CaptionStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 35,
                    CreateStyleMethod = BuiltInStylesGenerator.CaptionStyle
                }));

            // Hyperlink is the only primary entry of character type. The footnote and endnote
            // references are character styles too, but they are not primary.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.HyperlinkStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Character,
                    IsPrimary = true,
                    UIPriority = 99,
                    CreateStyleMethod = BuiltInStylesGenerator.HyperlinkStyle
                }));

            // Tof is the last registration: a paragraph style that is not primary, with priority
            // 99, the same value used by Normal Web, Hyperlink and the four note styles.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.TofStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 99,
                    CreateStyleMethod = BuiltInStylesGenerator.TofStyle
                }));
        }

        /// <summary>
        /// Table entries are registered group by group: the table-normal entry first, then the
        /// Office 2010 families, the Grid families, the List families, and finally the remaining
        /// plain styles.
        /// </summary>
        private static void InitializeTableStyles()
        {
            // A single entry. It belongs to the PlainTable group together with the plain styles
            // added last, even though it is registered first.
            AddTableNormalTableStyle();
            // Fourteen families of seven entries each, all in the BuiltInOffice2010 group, with
            // priorities from 60 to 73.
            AddOffice2010BuiltinStyles();
            // Seven Grid families, each a base style plus accents 1 to 6, in the GridTable group
            // with priorities 46 to 52.
            AddGridTableStyles();
            // Seven List families with the same structure in the ListTable group, reusing the
            // priorities 46 to 52 of the Grid families.
            AddListTableStyles();
            // Seven plain entries in the PlainTable group, with priorities 59 and 40 to 45.
            AddPlainTableStyles();
        }

        /// <summary>
        /// Calls the seven List helpers in increasing family number, so the registered priorities
        /// rise with them, from 46 for List Table 1 Light to 52 for List Table 7 Colorful.
        /// </summary>
        private static void AddListTableStyles()
        {
            // Family 1 registers at priority 46, the lowest of the List families.
            AddListTable1LightTableStyles();
            AddListTable2TableStyles();
            AddListTable3TableStyles();
            AddListTable4TableStyles();
            // Family 5 is the Dark variant and registers at priority 50.
            AddListTable5DarkTableStyles();
            AddListTable6ColorfulTableStyles();
            // Family 7 is the last List family and registers at priority 52.
            AddListTable7ColorfulTableStyles();
        }

        /// <summary>
        /// Mirrors AddListTableStyles for the Grid families, with the same numbering and the same
        /// priorities 46 to 52. Every entry is tagged GridTable, so a Grid entry and the List entry
        /// with the same number differ only in group, name and generator.
        /// </summary>
        private static void AddGridTableStyles()
        {
            // Grid family 1, priority 46.
            AddGridTable1LightTableStyles();
            AddGridTable2TableStyles();
            AddGridTable3TableStyles();
            AddGridTable4TableStyles();
            AddGridTable5DarkTableStyles();
            AddGridTable6ColorfulTableStyles();
            // Grid family 7, priority 52, the highest Grid priority.
            AddGridTable7ColorfulTableStyles();
        }

        /// <summary>
        /// The call order here does not follow the priorities. Light Shading (60) and Light List
        /// (61) come first, then Colorful Grid (73), Colorful List (72), Colorful Shading (71) and
        /// Dark List (70), and only then Light Grid (62) and the Medium families (63 to 69). Code
        /// that needs these styles ordered must sort on UIPriority and not rely on insertion order.
        /// </summary>
        private static void AddOffice2010BuiltinStyles()
        {
            AddLightShadingTableStyles();
            AddLightListTableStyles();
            // The helper name is spelled AddColorulGridTableStyles, and it registers the Colorful
            // Grid family with priority 73.
            AddColorulGridTableStyles();
            AddColorfulListTableStyles();
            AddColorfulShadingTableStyles();
            AddDarkListTableStyles();
            AddLightGridTableStyles();
            // The three Medium Grid families take priorities 67, 68 and 69 in number order.
            AddMediumGrid1TableStyles();
            AddMediumGrid2TableStyles();
            AddMediumGrid3TableStyles();
            // The two Medium List families take priorities 65 and 66.
            AddMediumList1TableStyles();
            AddMediumList2TableStyles();
            // The two Medium Shading families take priorities 63 and 64, below the Medium List
            // families.
            AddMediumShading1TableStyles();
            AddMediumShading2TableStyles();
        }

        /// <summary>
        /// Registers the default table-normal entry, whose name is also one of the two default
        /// style names.
        /// </summary>
        private static void AddTableNormalTableStyle()
        {
            // A Table entry in the PlainTable group, not primary, with priority 59, built by
            // TableNormalStyle. The table grid entry in AddPlainTableStyles uses the same priority
            // 59.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.DefaultNormalTableStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.PlainTable,
                    IsPrimary = false,
                    UIPriority = 59,
                    CreateStyleMethod = BuiltInStylesGenerator.TableNormalStyle
                }));
        }

        /// <summary>
        /// Adds the plain table entries in the PlainTable group: table grid at 59, table grid light
        /// at 40, and Plain Table 1 to 5 at 41 to 45, one priority step per number.
        /// </summary>
        private static void AddPlainTableStyles()
        {
            // Table grid shares the PlainTable group and priority 59 with the table-normal entry;
            // only the name and generator differ.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.DefaultTableGridStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.PlainTable,
                    IsPrimary = false,
                    UIPriority = 59,
                    CreateStyleMethod = BuiltInStylesGenerator.TableGridStyle
                }));

            // The light grid variant has priority 40, the lowest value of any table entry in this
            // file.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.TableGridLightStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.PlainTable,
                    IsPrimary = false,
                    UIPriority = 40,
                    CreateStyleMethod = BuiltInStylesGenerator.TableGridLightStyle
                }));

            // Plain Table N gets priority 40 + N, here 41 for N = 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.PlainTable1StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.PlainTable,
                    IsPrimary = false,
                    UIPriority = 41,
                    CreateStyleMethod = BuiltInStylesGenerator.PlainTable1Style
                }));

            // Priority 42 = 40 + 2, following the same rule as Plain Table 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.PlainTable2StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.PlainTable,
                    IsPrimary = false,
                    UIPriority = 42,
                    CreateStyleMethod = BuiltInStylesGenerator.PlainTable2Style
                }));

            // Priority 43 = 40 + 3.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.PlainTable3StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.PlainTable,
                    IsPrimary = false,
                    UIPriority = 43,
                    CreateStyleMethod = BuiltInStylesGenerator.PlainTable3Style
                }));

            // Priority 44 = 40 + 4.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.PlainTable4StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.PlainTable,
                    IsPrimary = false,
                    UIPriority = 44,
                    CreateStyleMethod = BuiltInStylesGenerator.PlainTable4Style
                }));

            // Priority 45 = 40 + 5, the last plain table entry and the highest plain priority
            // except the 59 of table grid.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.PlainTable5StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.PlainTable,
                    IsPrimary = false,
                    UIPriority = 45,
                    CreateStyleMethod = BuiltInStylesGenerator.PlainTable5Style
                }));
        }

        /// <summary>
        /// Registers List Table 7 Colorful: one base entry plus six accent entries, all of Table
        /// type in the ListTable group, not primary, with priority 52. The accent names come from
        /// an index-based getter called with 1 through 6, and each index is paired with the
        /// generator of the same number.
        /// </summary>
        private static void AddListTable7ColorfulTableStyles()
        {
            // The base entry takes its name from a fixed property rather than the index getter,
            // and its generator carries no accent number.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ListTable7ColorfulStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable7ColorfulStyle
                }));

            // Index 1 is paired with ListTable7ColorfulAccent1Style. Each entry keeps this pairing
            // by hand, and nothing here checks that the getter index and the generator number
            // agree.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable7ColorfulAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable7ColorfulAccent2Style
                }));

            // The accent entries differ only in the getter index and the generator; group, type,
            // primary flag and priority are identical across all seven entries.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable7ColorfulAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable7ColorfulAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable7ColorfulAccent5Style
                }));

            // Index 6 is the last accent, so this family registers no names for other indexes.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable7ColorfulAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable7ColorfulAccent6Style
                }));
        }

        /// <summary>
        /// Registers List Table 6 Colorful with the same seven-entry shape as List Table 7, one
        /// priority lower at 51.
        /// </summary>
        private static void AddListTable6ColorfulTableStyles()
        {
            // Base List Table 6 Colorful entry, with its name from a fixed property.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ListTable6ColorfulStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable6ColorfulStyle
                }));

            // First accent of the family: getter index 1 with the ListTable6ColorfulAccent1Style
            // generator.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable6ColorfulAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable6ColorfulAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable6ColorfulAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable6ColorfulAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable6ColorfulAccent5Style
                }));

            // Sixth and last accent, index 6, built by ListTable6ColorfulAccent6Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable6ColorfulAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable6ColorfulAccent6Style
                }));
        }

        /// <summary>
        /// Registers List Table 5 Dark: seven ListTable entries at priority 50, the middle value of
        /// the 46 to 52 range.
        /// </summary>
        private static void AddListTable5DarkTableStyles()
        {
            // The base entry is built by ListTable5DarkStyle and named by a fixed property; its
            // initializer sets the same fields in the same order as the accent entries.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ListTable5DarkStyleName, new Lazy<BuiltInStyleMetaData>(() =>
               new BuiltInStyleMetaData()
               {
                   StyleType = StyleType.Table,
                   TableStyleGroup = TableStyleGroups.ListTable,
                   IsPrimary = false,
                   UIPriority = 50,
                   CreateStyleMethod = BuiltInStylesGenerator.ListTable5DarkStyle
               }));

            // Accent 1 is looked up under the name the getter returns for index 1 and shares
            // priority 50 with the base.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable5DarkAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable5DarkAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable5DarkAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable5DarkAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable5DarkAccent5Style
                }));

            // Accent 6 closes the family, which makes seven ListTable entries at priority 50.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable5DarkAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable5DarkAccent6Style
                }));
        }

        /// <summary>
        /// Registers List Table 4: base plus accents 1 to 6 in the ListTable group at priority 49.
        /// </summary>
        private static void AddListTable4TableStyles()
        {
            // Base List Table 4 entry, built by ListTable4Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ListTable4StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable4Style
                }));

            // Accent 1 of List Table 4, named via GetListTable4AccentStyleNameByIndex(1).
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable4Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable4Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable4Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable4Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable4Accent5Style
                }));

            // Accent 6 of List Table 4, built by ListTable4Accent6Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable4AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable4Accent6Style
                }));
        }

        /// <summary>
        /// Registers List Table 3: seven ListTable entries at priority 48.
        /// </summary>
        private static void AddListTable3TableStyles()
        {
            // Base List Table 3 entry. Its name is a fixed property, unlike the six accents that
            // follow.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ListTable3StyleName, new Lazy<BuiltInStyleMetaData>(() =>
              new BuiltInStyleMetaData()
              {
                  StyleType = StyleType.Table,
                  TableStyleGroup = TableStyleGroups.ListTable,
                  IsPrimary = false,
                  UIPriority = 48,
                  CreateStyleMethod = BuiltInStylesGenerator.ListTable3Style
              }));

            // Accent 1 of List Table 3, paired with ListTable3Accent1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable3Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable3Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable3Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable3Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable3Accent5Style
                }));

            // Accent 6 of List Table 3, the last entry of this family.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable3AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable3Accent6Style
                }));
        }

        /// <summary>
        /// Registers List Table 2: seven ListTable entries at priority 47.
        /// </summary>
        private static void AddListTable2TableStyles()
        {
            // Base List Table 2 entry, built by ListTable2Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ListTable2StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable2Style
                }));

            // Accent 1 of List Table 2, index 1 for both the name getter and the generator number.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable2Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable2Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable2Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable2Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable2Accent5Style
                }));

            // Accent 6 of List Table 2.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable2AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable2Accent6Style
                }));
        }

        /// <summary>
        /// Registers List Table 1 Light: seven ListTable entries at priority 46, the lowest of the
        /// List families.
        /// </summary>
        private static void AddListTable1LightTableStyles()
        {
            // Base List Table 1 Light entry, built by ListTable1LightStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ListTable1LightStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable1LightStyle
                }));

            // Accent 1 of List Table 1 Light. Like every accent in this file, its metadata is not
            // built until Value is first read.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable1LightAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable1LightAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable1LightAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable1LightAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable1LightAccent5Style
                }));

            // Accent 6 of List Table 1 Light, the last List entry registered.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetListTable1LightAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.ListTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.ListTable1LightAccent6Style
                }));
        }

        /// <summary>
        /// Registers Grid Table 7 Colorful: a base entry plus accents 1 to 6, all of Table type in
        /// the GridTable group, not primary, with priority 52, the same priority as List Table 7
        /// Colorful.
        /// </summary>
        private static void AddGridTable7ColorfulTableStyles()
        {
            // The base entry uses a fixed name property and the GridTable7ColorfulStyle generator.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GridTable7ColorfulStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable7ColorfulStyle
                }));

            // Accent 1 of Grid Table 7 Colorful, named by the index getter with 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable7ColorfulAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable7ColorfulAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable7ColorfulAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable7ColorfulAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable7ColorfulAccent5Style
                }));

            // Accent 6 of Grid Table 7 Colorful, the last entry of this family.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable7ColorfulAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 52,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable7ColorfulAccent6Style
                }));
        }

        /// <summary>
        /// Registers Grid Table 6 Colorful: seven GridTable entries at priority 51.
        /// </summary>
        private static void AddGridTable6ColorfulTableStyles()
        {
            // Base Grid Table 6 Colorful entry, built by GridTable6ColorfulStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GridTable6ColorfulStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable6ColorfulStyle
                }));

            // Accent 1 of Grid Table 6 Colorful, paired with GridTable6ColorfulAccent1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable6ColorfulAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable6ColorfulAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable6ColorfulAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable6ColorfulAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable6ColorfulAccent5Style
                }));

            // Accent 6 of Grid Table 6 Colorful.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable6ColorfulAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 51,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable6ColorfulAccent6Style
                }));
        }

        /// <summary>
        /// Registers Grid Table 5 Dark: seven GridTable entries at priority 50.
        /// </summary>
        private static void AddGridTable5DarkTableStyles()
        {
            // Base Grid Table 5 Dark entry, named by a fixed property.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GridTable5DarkStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable5DarkStyle
                }));

            // Accent 1 of Grid Table 5 Dark, built by GridTable5DarkAccent1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable5DarkAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable5DarkAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable5DarkAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable5DarkAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable5DarkAccent5Style
                }));

            // Accent 6 of Grid Table 5 Dark.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable5DarkAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 50,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable5DarkAccent6Style
                }));
        }

        /// <summary>
        /// Registers Grid Table 4: seven GridTable entries at priority 49.
        /// </summary>
        private static void AddGridTable4TableStyles()
        {
            // Base Grid Table 4 entry, built by GridTable4Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GridTable4StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable4Style
                }));

            // Accent 1 of Grid Table 4, named via GetGridTable4AccentStyleNameByIndex(1).
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable4Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable4Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable4Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable4Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable4Accent5Style
                }));

            // Accent 6 of Grid Table 4.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable4AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 49,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable4Accent6Style
                }));
        }

        /// <summary>
        /// Registers Grid Table 3: seven GridTable entries at priority 48.
        /// </summary>
        private static void AddGridTable3TableStyles()
        {
            // Base Grid Table 3 entry, built by GridTable3Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GridTable3StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable3Style
                }));

            // Accent 1 of Grid Table 3, index 1 for both name and generator.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable3Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable3Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable3Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable3Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable3Accent5Style
                }));

            // Accent 6 of Grid Table 3.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable3AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 48,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable3Accent6Style
                }));
        }

        /// <summary>
        /// Registers Grid Table 2: seven GridTable entries at priority 47.
        /// </summary>
        private static void AddGridTable2TableStyles()
        {
            // Base Grid Table 2 entry, built by GridTable2Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GridTable2StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable2Style
                }));

            // Accent 1 of Grid Table 2, paired with GridTable2Accent1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable2Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable2Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable2Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable2Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable2Accent5Style
                }));

            // Accent 6 of Grid Table 2.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable2AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 47,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable2Accent6Style
                }));
        }

        /// <summary>
        /// Registers Grid Table 1 Light: seven GridTable entries at priority 46, the lowest of the
        /// Grid families.
        /// </summary>
        private static void AddGridTable1LightTableStyles()
        {
            // Base Grid Table 1 Light entry, built by GridTable1LightStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GridTable1LightStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable1LightStyle
                }));

            // Accent 1 of Grid Table 1 Light, named by the index getter with 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable1LightAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable1LightAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable1LightAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable1LightAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable1LightAccent5Style
                }));

            // Accent 6 of Grid Table 1 Light, the last Grid entry registered.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetGridTable1LightAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.GridTable,
                    IsPrimary = false,
                    UIPriority = 46,
                    CreateStyleMethod = BuiltInStylesGenerator.GridTable1LightAccent6Style
                }));
        }

        /// <summary>
        /// Registers Medium Shading 2: a base entry plus accents 1 to 6, all of Table type in the
        /// BuiltInOffice2010 group, not primary, with priority 64.
        /// </summary>
        private static void AddMediumShading2TableStyles()
        {
            // The base entry uses a fixed name property and the MediumShading2Style generator.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.MediumShading2StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 64,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading2Style
                }));

            // Accent 1 of Medium Shading 2, paired with MediumShading2Accent1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 64,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading2Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 64,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading2Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 64,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading2Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 64,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading2Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 64,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading2Accent5Style
                }));

            // Accent 6 of Medium Shading 2, the last entry added by AddOffice2010BuiltinStyles.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading2AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 64,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading2Accent6Style
                }));
        }

        /// <summary>
        /// Registers Medium Shading 1: seven BuiltInOffice2010 entries at priority 63, one below
        /// Medium Shading 2.
        /// </summary>
        private static void AddMediumShading1TableStyles()
        {
            // Base Medium Shading 1 entry, built by MediumShading1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.MediumShading1StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 63,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading1Style
                }));

            // Accent 1 of Medium Shading 1, named by the index getter with 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 63,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading1Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 63,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading1Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 63,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading1Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 63,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading1Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 63,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading1Accent5Style
                }));

            // Accent 6 of Medium Shading 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumShading1AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 63,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumShading1Accent6Style
                }));
        }

        /// <summary>
        /// Registers Medium List 2: seven BuiltInOffice2010 entries at priority 66.
        /// </summary>
        private static void AddMediumList2TableStyles()
        {
            // Base Medium List 2 entry, built by MediumList2Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.MediumList2StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 66,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList2Style
                }));

            // Accent 1 of Medium List 2, paired with MediumList2Accent1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 66,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList2Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 66,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList2Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 66,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList2Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 66,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList2Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 66,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList2Accent5Style
                }));

            // Accent 6 of Medium List 2.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList2AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 66,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList2Accent6Style
                }));
        }

        /// <summary>
        /// Registers Medium List 1: seven BuiltInOffice2010 entries at priority 65.
        /// </summary>
        private static void AddMediumList1TableStyles()
        {
            // Base Medium List 1 entry, built by MediumList1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.MediumList1StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 65,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList1Style
                }));

            // Accent 1 of Medium List 1, index 1 for both name and generator.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 65,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList1Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 65,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList1Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 65,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList1Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 65,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList1Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 65,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList1Accent5Style
                }));

            // Accent 6 of Medium List 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumList1AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 65,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumList1Accent6Style
                }));
        }

        /// <summary>
        /// Registers Medium Grid 3: seven BuiltInOffice2010 entries at priority 69, the highest of
        /// the Medium families.
        /// </summary>
        private static void AddMediumGrid3TableStyles()
        {
            // Base Medium Grid 3 entry, built by MediumGrid3Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.MediumGrid3StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 69,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid3Style
                }));

            // Accent 1 of Medium Grid 3, named by the index getter with 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 69,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid3Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 69,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid3Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 69,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid3Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 69,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid3Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 69,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid3Accent5Style
                }));

            // Accent 6 of Medium Grid 3.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid3AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 69,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid3Accent6Style
                }));
        }

        /// <summary>
        /// Registers Medium Grid 2: seven BuiltInOffice2010 entries at priority 68.
        /// </summary>
        private static void AddMediumGrid2TableStyles()
        {
            // Base Medium Grid 2 entry, built by MediumGrid2Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.MediumGrid2StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 68,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid2Style
                }));

            // Accent 1 of Medium Grid 2, paired with MediumGrid2Accent1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 68,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid2Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 68,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid2Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 68,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid2Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 68,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid2Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 68,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid2Accent5Style
                }));

            // Accent 6 of Medium Grid 2.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid2AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 68,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid2Accent6Style
                }));
        }

        /// <summary>
        /// Registers Medium Grid 1: seven BuiltInOffice2010 entries at priority 67, the lowest of
        /// the three Medium Grid families.
        /// </summary>
        private static void AddMediumGrid1TableStyles()
        {
            // Base Medium Grid 1 entry, built by MediumGrid1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.MediumGrid1StyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 67,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid1Style
                }));

            // Accent 1 of Medium Grid 1, index 1 for both name and generator.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 67,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid1Accent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 67,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid1Accent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 67,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid1Accent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 67,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid1Accent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 67,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid1Accent5Style
                }));

            // Accent 6 of Medium Grid 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetMediumGrid1AccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 67,
                    CreateStyleMethod = BuiltInStylesGenerator.MediumGrid1Accent6Style
                }));
        }

        /// <summary>
        /// Registers Light Grid: seven BuiltInOffice2010 entries at priority 62. It is called
        /// seventh in AddOffice2010BuiltinStyles, although its priority ranks third in that group.
        /// </summary>
        private static void AddLightGridTableStyles()
        {
            // Base Light Grid entry, built by LightGridStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.LightGridStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 62,
                    CreateStyleMethod = BuiltInStylesGenerator.LightGridStyle
                }));

            // Accent 1 of Light Grid, named by the index getter with 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 62,
                    CreateStyleMethod = BuiltInStylesGenerator.LightGridAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 62,
                    CreateStyleMethod = BuiltInStylesGenerator.LightGridAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 62,
                    CreateStyleMethod = BuiltInStylesGenerator.LightGridAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 62,
                    CreateStyleMethod = BuiltInStylesGenerator.LightGridAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 62,
                    CreateStyleMethod = BuiltInStylesGenerator.LightGridAccent5Style
                }));

            // Accent 6 of Light Grid.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightGridAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 62,
                    CreateStyleMethod = BuiltInStylesGenerator.LightGridAccent6Style
                }));
        }

        /// <summary>
        /// Registers Dark List: seven BuiltInOffice2010 entries at priority 70.
        /// </summary>
        private static void AddDarkListTableStyles()
        {
            // Base Dark List entry, built by DarkListStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.DarkListStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 70,
                    CreateStyleMethod = BuiltInStylesGenerator.DarkListStyle
                }));

            // Accent 1 of Dark List, paired with DarkListAccent1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 70,
                    CreateStyleMethod = BuiltInStylesGenerator.DarkListAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 70,
                    CreateStyleMethod = BuiltInStylesGenerator.DarkListAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 70,
                    CreateStyleMethod = BuiltInStylesGenerator.DarkListAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 70,
                    CreateStyleMethod = BuiltInStylesGenerator.DarkListAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 70,
                    CreateStyleMethod = BuiltInStylesGenerator.DarkListAccent5Style
                }));

            // Accent 6 of Dark List.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetDarkListAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 70,
                    CreateStyleMethod = BuiltInStylesGenerator.DarkListAccent6Style
                }));
        }

        /// <summary>
        /// Registers Colorful Shading: seven BuiltInOffice2010 entries at priority 71.
        /// </summary>
        private static void AddColorfulShadingTableStyles()
        {
            // Base Colorful Shading entry, built by ColorfulShadingStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ColorfulShadingStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 71,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulShadingStyle
                }));

            // Accent 1 of Colorful Shading, index 1 for both name and generator.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 71,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulShadingAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 71,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulShadingAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 71,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulShadingAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 71,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulShadingAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 71,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulShadingAccent5Style
                }));

            // Accent 6 of Colorful Shading.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulShadingAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 71,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulShadingAccent6Style
                }));
        }

        /// <summary>
        /// Registers Colorful List: seven BuiltInOffice2010 entries at priority 72.
        /// </summary>
        private static void AddColorfulListTableStyles()
        {
            // Base Colorful List entry, built by ColorfulListStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ColorfulListStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 72,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulListStyle
                }));

            // Accent 1 of Colorful List, named by the index getter with 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 72,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulListAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 72,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulListAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 72,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulListAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 72,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulListAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 72,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulListAccent5Style
                }));

            // Accent 6 of Colorful List.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulListAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 72,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulListAccent6Style
                }));
        }

        /// <summary>
        /// Registers Colorful Grid: seven BuiltInOffice2010 entries at priority 73, the highest
        /// table priority in this file.
        /// </summary>
        private static void AddColorulGridTableStyles()
        {
            // Base Colorful Grid entry, built by ColorfulGridStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.ColorfulGridStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 73,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulGridStyle
                }));

            // Accent 1 of Colorful Grid, paired with ColorfulGridAccent1Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 73,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulGridAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 73,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulGridAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 73,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulGridAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 73,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulGridAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 73,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulGridAccent5Style
                }));

            // Accent 6 of Colorful Grid.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetColorfulGridAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 73,
                    CreateStyleMethod = BuiltInStylesGenerator.ColorfulGridAccent6Style
                }));
        }

        /// <summary>
        /// Registers Light List: seven BuiltInOffice2010 entries at priority 61.
        /// </summary>
        private static void AddLightListTableStyles()
        {
            // Base Light List entry, built by LightListStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.LightListStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 61,
                    CreateStyleMethod = BuiltInStylesGenerator.LightListStyle
                }));

            // Accent 1 of Light List, index 1 for both name and generator.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 61,
                    CreateStyleMethod = BuiltInStylesGenerator.LightListAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 61,
                    CreateStyleMethod = BuiltInStylesGenerator.LightListAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 61,
                    CreateStyleMethod = BuiltInStylesGenerator.LightListAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 61,
                    CreateStyleMethod = BuiltInStylesGenerator.LightListAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 61,
                    CreateStyleMethod = BuiltInStylesGenerator.LightListAccent5Style
                }));

            // Accent 6 of Light List.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightListAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 61,
                    CreateStyleMethod = BuiltInStylesGenerator.LightListAccent6Style
                }));
        }

        /// <summary>
        /// Registers Light Shading: seven BuiltInOffice2010 entries at priority 60, the lowest in
        /// the group. It is the first family called by AddOffice2010BuiltinStyles.
        /// </summary>
        private static void AddLightShadingTableStyles()
        {
            // Base Light Shading entry, built by LightShadingStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.LightShadingStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 60,
                    CreateStyleMethod = BuiltInStylesGenerator.LightShadingStyle
                }));

            // Accent 1 of Light Shading, named by the index getter with 1.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 60,
                    CreateStyleMethod = BuiltInStylesGenerator.LightShadingAccent1Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 60,
                    CreateStyleMethod = BuiltInStylesGenerator.LightShadingAccent2Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 60,
                    CreateStyleMethod = BuiltInStylesGenerator.LightShadingAccent3Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 60,
                    CreateStyleMethod = BuiltInStylesGenerator.LightShadingAccent4Style
                }));

            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 60,
                    CreateStyleMethod = BuiltInStylesGenerator.LightShadingAccent5Style
                }));

            // Accent 6 of Light Shading.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetLightShadingAccentStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    TableStyleGroup = TableStyleGroups.BuiltInOffice2010,
                    IsPrimary = false,
                    UIPriority = 60,
                    CreateStyleMethod = BuiltInStylesGenerator.LightShadingAccent6Style
                }));
        }

        /// <summary>
        /// Registers nine heading levels as paragraph entries. All are primary and share priority
        /// 9, and the names come from GetHeadingStyleNameByIndex with 1 through 9. These nine are
        /// most of the twelve entries that GetAllPrimaryStyles returns.
        /// </summary>
        private static void InitializeHeadingStyles()
        {
            // Level 1 is paired with Heading1Style. Like the table accents, each level's index and
            // generator number are matched by hand.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 9,
                    CreateStyleMethod = BuiltInStylesGenerator.Heading1Style
                }));

            // Level 2, built by Heading2Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 9,
                    CreateStyleMethod = BuiltInStylesGenerator.Heading2Style
                }));

            // Level 3, built by Heading3Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 9,
                    CreateStyleMethod = BuiltInStylesGenerator.Heading3Style
                }));

            // Level 4, built by Heading4Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 9,
                    CreateStyleMethod = BuiltInStylesGenerator.Heading4Style
                }));

            // Level 5, built by Heading5Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 9,
                    CreateStyleMethod = BuiltInStylesGenerator.Heading5Style
                }));

            // Level 6, built by Heading6Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 9,
                    CreateStyleMethod = BuiltInStylesGenerator.Heading6Style
                }));

            // Level 7, built by Heading7Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(7), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 9,
                    CreateStyleMethod = BuiltInStylesGenerator.Heading7Style
                }));

            // Level 8, built by Heading8Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(8), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 9,
                    CreateStyleMethod = BuiltInStylesGenerator.Heading8Style
                }));

            // Level 9 is the last heading level; this method registers no heading names for other
            // indexes.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(9), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = true,
                    UIPriority = 9,
                    CreateStyleMethod = BuiltInStylesGenerator.Heading9Style
                }));
        }

        /// <summary>
        /// Registers nine table of contents levels as paragraph entries that are not primary, all
        /// with priority 39. The names come from GetTocStyleNameByIndex with 1 through 9, and each
        /// is paired with the GetTocNStyle generator of the same number.
        /// </summary>
        private static void InitializeTocStyles()
        {
            // Level 1 is paired with GetToc1Style. These entries are skipped by
            // GetAllPrimaryStyles but returned for StyleType.Paragraph.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetTocStyleNameByIndex(1), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 39,
                    CreateStyleMethod = BuiltInStylesGenerator.GetToc1Style
                }));

            // Level 2, built by GetToc2Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetTocStyleNameByIndex(2), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 39,
                    CreateStyleMethod = BuiltInStylesGenerator.GetToc2Style
                }));

            // Level 3, built by GetToc3Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetTocStyleNameByIndex(3), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 39,
                    CreateStyleMethod = BuiltInStylesGenerator.GetToc3Style
                }));

            // Level 4, built by GetToc4Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetTocStyleNameByIndex(4), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 39,
                    CreateStyleMethod = BuiltInStylesGenerator.GetToc4Style
                }));

            // Level 5, built by GetToc5Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetTocStyleNameByIndex(5), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 39,
                    CreateStyleMethod = BuiltInStylesGenerator.GetToc5Style
                }));

            // Level 6, built by GetToc6Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetTocStyleNameByIndex(6), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 39,
                    CreateStyleMethod = BuiltInStylesGenerator.GetToc6Style
                }));

            // Level 7, built by GetToc7Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetTocStyleNameByIndex(7), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 39,
                    CreateStyleMethod = BuiltInStylesGenerator.GetToc7Style
                }));

            // Level 8, built by GetToc8Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetTocStyleNameByIndex(8), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 39,
                    CreateStyleMethod = BuiltInStylesGenerator.GetToc8Style
                }));

            // Level 9, the last table of contents level, built by GetToc9Style.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.GetTocStyleNameByIndex(9), new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 39,
                    CreateStyleMethod = BuiltInStylesGenerator.GetToc9Style
                }));
        }

        /// <summary>
        /// Registers four note styles, all not primary and all with priority 99: a character entry
        /// and a paragraph entry for footnotes, then the same pair for endnotes.
        /// </summary>
        private static void InitializeFootNotesAndEndNotes()
        {
            // The footnote reference is a character entry, so GetAllStyles(StyleType.Character)
            // returns it alongside Hyperlink.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.FootnoteReferenceStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Character,
                    IsPrimary = false,
                    UIPriority = 99,
                    CreateStyleMethod = BuiltInStylesGenerator.FootnoteReferenceStyle
                }));

            // Footnote text is a paragraph entry, built by FootnoteTextStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.FootnoteTextStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 99,
                    CreateStyleMethod = BuiltInStylesGenerator.FootnoteTextStyle
                }));

            // The endnote reference is the second character entry of this method, built by
            // EndnoteReferenceStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.EndnoteReferenceStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Character,
                    IsPrimary = false,
                    UIPriority = 99,
                    CreateStyleMethod = BuiltInStylesGenerator.EndnoteReferenceStyle
                }));

            // Endnote text is a paragraph entry, built by EndnoteTextStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.EndnoteTextStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 99,
                    CreateStyleMethod = BuiltInStylesGenerator.EndnoteTextStyle
                }));
        }

        /// <summary>
        /// Registers three code block entries, all not primary and all with priority 120, the
        /// highest value in the file.
        /// </summary>
        private static void InitializeCodeBlockStyles()
        {
            // The code block style is of Table type but sets no TableStyleGroup, so its metadata
            // keeps whatever default value that property has, unlike every table family entry
            // above.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.CodeBlockStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Table,
                    IsPrimary = false,
                    UIPriority = 120,
                    CreateStyleMethod = BuiltInStylesGenerator.CodeBlockStyle
                }));

            // The code block line style is a paragraph entry, built by CodeBlockLineStyle.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.CodeBlockLineStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 120,
                    CreateStyleMethod = BuiltInStylesGenerator.CodeBlockLineStyle
                }));

            // The alternate line style is the last registration made by InitializeCodeBlockStyles,
            // also a paragraph entry with priority 120.
            styleGenerationFunctions.Add(RadDocumentDefaultStyles.CodeBlockLineAltStyleName, new Lazy<BuiltInStyleMetaData>(() =>
                new BuiltInStyleMetaData()
                {
                    StyleType = StyleType.Paragraph,
                    IsPrimary = false,
                    UIPriority = 120,
                    CreateStyleMethod = BuiltInStylesGenerator.CodeBlockLineAltStyle
                }));
        }
    }
}
