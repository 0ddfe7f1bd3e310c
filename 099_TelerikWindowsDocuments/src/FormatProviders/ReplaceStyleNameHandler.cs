/*
 * Turns an incoming style name into a name and display name on a StyleDefinition. It uses a lazily
 * built, case-insensitive table from the document's built-in style display names to their internal
 * names. When the name matches a built-in entry, both canonical strings are copied. Otherwise the
 * input becomes the display name, and its space-free form becomes the name. The table is static,
 * so it is built once per application domain and shared by all callers.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    internal static class ReplaceStyleNameHandler
    {
        /// <summary>
        /// Stays null until the first lookup goes through the StyleDisplayNameToStyleName property.
        /// </summary>
        private static Dictionary<string, RadDocumentDefaultStyleInfo> styleDisplayNameToStyleName;

        private static Dictionary<string, RadDocumentDefaultStyleInfo> StyleDisplayNameToStyleName
        {
            get
            {
                if (ReplaceStyleNameHandler.styleDisplayNameToStyleName == null)
                {
                    ReplaceStyleNameHandler.InitializeStyleDisplayNameToStyleNameDictionary();
                }

                return ReplaceStyleNameHandler.styleDisplayNameToStyleName;
            }
        }

        /// <summary>
        /// The context's StyleDefinition must be non-null, because it is written in both branches.
        /// A null InputStyleName makes the dictionary lookup throw ArgumentNullException.
        /// </summary>
        public static void Replace(ReplaceStyleNameContext context)
        {
            RadDocumentDefaultStyleInfo styleNames;

            // Matching ignores case. An input differing from a built-in display name only in
            // letter case still matches, and the stored canonical spelling is written back rather
            // than the input's.
            if (ReplaceStyleNameHandler.TryGetStyleNamesByStyleName(context.InputStyleName, out styleNames))
            {
                context.StyleDefinition.Name = styleNames.Name;
                context.StyleDefinition.DisplayName = styleNames.DisplayName;
            }
            else
            {
                // Only space characters are removed. For example, "My Custom Style" gives the name
                // "MyCustomStyle" and keeps "My Custom Style" as its display name, while tabs and
                // other whitespace stay in the name.
                context.StyleDefinition.Name = context.InputStyleName.Replace(" ", string.Empty);
                context.StyleDefinition.DisplayName = context.InputStyleName;
            }
        }

        /// <summary>
        /// The key is treated as a display name, which is why Replace passes the raw input straight
        /// in.
        /// </summary>
        private static bool TryGetStyleNamesByStyleName(string displayName, out RadDocumentDefaultStyleInfo defaultStyleInfo)
        {
            return ReplaceStyleNameHandler.StyleDisplayNameToStyleName.TryGetValue(displayName, out defaultStyleInfo);
        }

        private static void InitializeStyleDisplayNameToStyleNameDictionary()
        {
            // The field is assigned before the entries are added. The table holds 14 fixed entries
            // plus 27 from the heading loop, 41 in all.
            ReplaceStyleNameHandler.styleDisplayNameToStyleName = new Dictionary<string, RadDocumentDefaultStyleInfo>(StringComparer.OrdinalIgnoreCase);

            Add(RadDocumentDefaultStyles.DefaultNormalTableStyleDisplayName, RadDocumentDefaultStyles.DefaultNormalTableStyleName);
            Add(RadDocumentDefaultStyles.DefaultTableGridStyleDisplayName, RadDocumentDefaultStyles.DefaultTableGridStyleName);
            Add(RadDocumentDefaultStyles.NormalStyleDisplayName, RadDocumentDefaultStyles.NormalStyleName);
            Add(RadDocumentDefaultStyles.NormalWebStyleDisplayName, RadDocumentDefaultStyles.NormalWebStyleName);
            Add(RadDocumentDefaultStyles.HyperlinkStyleDisplayName, RadDocumentDefaultStyles.HyperlinkStyleName);
            Add(RadDocumentDefaultStyles.CaptionStyleDisplayName, RadDocumentDefaultStyles.CaptionStyleName);
            Add(RadDocumentDefaultStyles.TofDisplayStyleName, RadDocumentDefaultStyles.TofStyleName);

            Add(RadDocumentDefaultStyles.FootnoteReferenceStyleDisplayName, RadDocumentDefaultStyles.FootnoteReferenceStyleName);
            Add(RadDocumentDefaultStyles.FootnoteTextStyleDisplayName, RadDocumentDefaultStyles.FootnoteTextStyleName);
            Add(RadDocumentDefaultStyles.FootnoteTextCharStyleDisplayName, RadDocumentDefaultStyles.FootnoteTextCharStyleName);

            Add(RadDocumentDefaultStyles.EndnoteReferenceStyleDisplayName, RadDocumentDefaultStyles.EndnoteReferenceStyleName);
            Add(RadDocumentDefaultStyles.EndnoteTextStyleDisplayName, RadDocumentDefaultStyles.EndnoteTextStyleName);
            Add(RadDocumentDefaultStyles.EndnoteTextCharStyleDisplayName, RadDocumentDefaultStyles.EndnoteTextCharStyleName);

            Add(RadDocumentDefaultStyles.CodeBlockLineStyleDisplayName, RadDocumentDefaultStyles.CodeBlockLineStyleName);

            // Levels 1 to 9 inclusive each add three entries: heading, heading character, and
            // table-of-contents style.
            for (int depthLevel = 1; depthLevel <= 9; depthLevel++)
            {
                Add(RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(depthLevel), RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(depthLevel));
                Add(RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(depthLevel), RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(depthLevel));
                Add(RadDocumentDefaultStyles.GetTocDisplayStyleNameByIndex(depthLevel), RadDocumentDefaultStyles.GetTocStyleNameByIndex(depthLevel));
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when a display name repeats, with case ignored.
        /// Each built-in display name must therefore be distinct from the others.
        /// </summary>
        private static void Add(string displayName, string name)
        {
            ReplaceStyleNameHandler.styleDisplayNameToStyleName.Add(displayName, new RadDocumentDefaultStyleInfo(name, displayName));
        }

        /// <summary>
        /// An immutable pair of a style's internal name and its display name, stored as each table
        /// value.
        /// </summary>
        private class RadDocumentDefaultStyleInfo
        {
            private readonly string name;
            private readonly string displayName;

            public RadDocumentDefaultStyleInfo(string name, string displayName)
            {
                this.name = name;
                this.displayName = displayName;
            }

            public string Name
            {
                get
                {
                    return this.name;
                }
            }

            public string DisplayName
            {
                get
                {
                    return this.displayName;
                }
            }
        }
    }
}
