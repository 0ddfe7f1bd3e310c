using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Represents a class that keeps information about the fonts installed in the system.
    /// </summary>
    public static class FontManager
    {
        /// <summary>
        /// Represent a list of font families that does not support RTL.
        /// </summary>
        internal static readonly List<FontFamily> FONTS_NOT_SUPPORTING_RTL = new List<FontFamily>()
        {
            new FontFamily("Calibri"),
            new FontFamily("Lucida Sans Unicode"),
        };

        /// <summary>
        /// Represent the default <see cref="T:System.Windows.Media.FontFamily"/>.
        /// </summary>
        internal static readonly FontFamily DEFAULT_FONTFAMILY = new FontFamily("Arial");

        /// <summary>
        /// Cache of supported characters keyed by FontFamily.Source, filled lazily by
        /// GetSupportedCharacters under lockObject; a font's array is computed at most once.
        /// </summary>
        private static Dictionary<string, char[]> supportedFontCharacters;
        private static object lockObject = new object();

        /// <summary>
        /// Null until the first call to EnsureDefautFontsAreRegistered; every public member calls
        /// that method before touching this field.
        /// </summary>
        private static RegisteredFonts registeredFontFamilies;

        /// <summary>
        /// Returns a collection containing information about the registered fonts.
        /// </summary>
        /// <returns></returns>
        public static RegisteredFonts GetRegisteredFonts()
        {
            FontManager.EnsureDefautFontsAreRegistered();

            return FontManager.registeredFontFamilies;
        }

        /// <summary>
        /// Gets <see cref="Telerik.Windows.Documents.Layout.FontFamilyInfo"/> registered for <paramref name="fontFamily"/>.
        /// If <paramref name="fontFamily"/> is null or if no registered fonts found then null is returned.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        /// <returns></returns>
        public static FontFamilyInfo GetRegisteredFontFamilyInfo(FontFamily fontFamily)
        {
            if (fontFamily == null)
            {
                return null;
            }

            FontManager.EnsureDefautFontsAreRegistered();

            // The match on Source is case-insensitive, so "arial" finds a registered "Arial". Only
            // the first match is returned when duplicates were added.
            return FontManager.registeredFontFamilies.FirstOrDefault(fontFamilyInfo => fontFamilyInfo.Source.ToLowerInvariant() == fontFamily.Source.ToLowerInvariant());
        }

        /// <summary>
        /// Determines if there is registered <see cref="T:Telerik.Windows.Documents.Layout.FontFamilyInfo"/> for <paramref name="fontFamily"/>.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        /// <returns>True if found, false otherwise.</returns>
        public static bool HasRegisteredFontFamily(FontFamily fontFamily)
        {
            return FontManager.GetRegisteredFontFamilyInfo(fontFamily) != null;
        }

        /// <summary>
        /// Registers a font family.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        public static void RegisterFont(FontFamily fontFamily)
        {
            Guard.ThrowExceptionIfNull(fontFamily, "fontFamily");

            // The info is built with a null second argument, the same form the default system
            // fonts use.
            FontManager.RegisterFont(new FontFamilyInfo(fontFamily, null));
        }

        /// <summary>
        /// Registers a font.
        /// </summary>
        /// <param name="fontFamilyInfo">The font family info.</param>
        public static void RegisterFont(FontFamilyInfo fontFamilyInfo)
        {
            Guard.ThrowExceptionIfNull(fontFamilyInfo, "fontFamilyInfo");

            FontManager.EnsureDefautFontsAreRegistered();

            // No duplicate check is made, so registering the same family twice gives two entries
            // and two Add notifications.
            FontManager.registeredFontFamilies.Add(fontFamilyInfo);
        }

        /// <summary>
        /// Unregisters a font.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        /// <returns>True if removed, false otherwise.</returns>
        public static bool UnregisterFont(FontFamily fontFamily)
        {
            FontManager.EnsureDefautFontsAreRegistered();

            // Removal goes through RegisteredFonts.Remove, which uses List.IndexOf, so this new
            // instance is found only if FontFamilyInfo equality matches it to a stored one.
            return FontManager.UnregisterFont(new FontFamilyInfo(fontFamily, null));
        }

        /// <summary>
        /// Unregisters a font.
        /// </summary>
        /// <param name="fontFamilyInfo">The font family info.</param>
        /// <returns>True if removed, false otherwise.</returns>
        public static bool UnregisterFont(FontFamilyInfo fontFamilyInfo)
        {
            FontManager.EnsureDefautFontsAreRegistered();

            return FontManager.registeredFontFamilies.Remove(fontFamilyInfo);
        }

        /// <summary>
        /// Lazily builds the list from the GDI+ installed families, sorted by Source. No lock is
        /// taken, so two threads racing here can each build a list and one will be lost.
        /// </summary>
        private static void EnsureDefautFontsAreRegistered()
        {
            if (FontManager.registeredFontFamilies == null)
            {
                FontManager.registeredFontFamilies = new RegisteredFonts(System.Drawing.FontFamily.Families
                    .Select(f => new FontFamilyInfo(new FontFamily(f.Name), null))
                    .OrderBy(f => f.Source));
            }
        }

        /// <summary>
        /// Gets a list of unicode characters that, supported by the specified <paramref name="fontFamily"/>.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        public static ICollection<char> GetSupportedCharacters(FontFamily fontFamily)
        {
            // Double-checked lazy creation of the cache; the first caller also stores the result
            // for its own font and returns early.
            if (supportedFontCharacters == null)
            {
                lock (lockObject)
                {
                    if (supportedFontCharacters == null)
                    {
                        supportedFontCharacters = new Dictionary<string, char[]>();
                        return supportedFontCharacters[fontFamily.Source] = GetSupportedCharactersInternal(fontFamily);
                    }
                }
            }

            char[] supportedSymbol;
            // Reads and writes both happen under the lock, so Dictionary access is serialized and
            // a font is not computed twice.
            lock (lockObject)
            {
                if (!supportedFontCharacters.TryGetValue(fontFamily.Source, out supportedSymbol))
                {
                    return supportedFontCharacters[fontFamily.Source] = GetSupportedCharactersInternal(fontFamily);
                }
            }
            return supportedSymbol;
        }

        private static char[] GetSupportedCharactersInternal(FontFamily fontFamily)
        {
            // Only the first typeface of the family is examined, so characters present only in
            // bold or italic faces are not reported.
            Typeface typeface = fontFamily.GetTypefaces().FirstOrDefault();

            GlyphTypeface glyphTypeface;
            if (typeface == null || !typeface.TryGetGlyphTypeface(out glyphTypeface))
            {
                // When no glyph typeface can be obtained the empty array is cached like any other
                // result, and the font is not retried later.
                return new char[] { };
            }

            IDictionary<int, ushort> characterMap = glyphTypeface.CharacterToGlyphMap;
            // Keys above 0xFFFF are truncated by the char cast, so supplementary-plane code points
            // fold onto BMP values.
            return characterMap.Select(i => (char)i.Key).ToArray();
        }
    }
}
