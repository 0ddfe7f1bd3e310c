/*
 * Builds the built-in style definitions a document starts with: Normal, Normal Web, nine heading
 * levels, Caption, Hyperlink, footnote and endnote reference and text styles, and two table
 * styles. Each public static method takes a StyleType, gets a StyleDefinition, names it from
 * RadDocumentDefaultStyles constants or index lookups, fills in paragraph, span or table
 * properties, and returns it. Most methods construct the definition directly; the note methods get
 * theirs from CreateNoteStyle. The heading and note-text methods also build a companion character
 * style and tie it to the paragraph style through LinkStyles, returning only the paragraph style.
 * The methods share no state, so they can be called in any order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Model.Themes;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
    
namespace Telerik.Windows.Documents.Model.Styles
{
    internal static partial class BuiltInStylesGenerator
    {
        /// <summary>
        /// Returns the base style, marked as both default and built-in, under the Normal name. It
        /// sets no formatting of its own; most other paragraph styles here name it as their base
        /// and next style.
        /// </summary>
        public static StyleDefinition NormalStyle(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);
            style.Name = RadDocumentDefaultStyles.NormalStyleName;

            // IsDefault is true here and in TableNormalStyle only; every other style in this class
            // leaves it false or unset.
            style.IsDefault = true;
            style.IsCustom = false;

            return style;
        }

        /// <summary>
        /// Builds the Normal Web style. It names no base style and sets only the name, display
        /// name, flags and paragraph spacing.
        /// </summary>
        public static StyleDefinition NormalWebStyle(StyleType type)
        {
            StyleDefinition style = new StyleDefinition(type);

            style.Name = RadDocumentDefaultStyles.NormalWebStyleName;
            // Unlike Normal, this style has a separate display name, looked up from its own
            // constant.
            style.DisplayName = RadDocumentDefaultStyles.NormalWebStyleDisplayName;

            style.IsDefault = false;
            style.IsCustom = false;

            // Spacing before and after use the same 6.66 value, and each is paired with its
            // Automatic flag set to true; keep each value and its flag together when editing.
            style.ParagraphProperties.SpacingBefore = 6.66;
            style.ParagraphProperties.AutomaticSpacingBefore = true;
            style.ParagraphProperties.SpacingAfter = 6.66;
            style.ParagraphProperties.AutomaticSpacingAfter = true;

            return style;
        }

        /// <summary>
        /// Builds the level-1 heading paragraph style and its linked character style. Every heading
        /// method follows this shape: the paragraph style is named by index, based on Normal with
        /// Normal as the next style, given zero space after and an outline level equal to the
        /// index, and its font values are copied onto a character style before the two are linked.
        /// Only level 1 uses 32 for the space before; levels 2 to 9 use 13.333333015441895.
        /// </summary>
        public static StyleDefinition Heading1Style(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);

            // KeepLines is set on the paragraph style of every heading level, 1 through 9.
            paragraphStyle.ParagraphProperties.KeepLines = true;

            paragraphStyle.IsCustom = false;
            // Name and display name come from index-based lookups, so the index passed here must
            // match both the method and the OutlineLevel set below.
            paragraphStyle.Name = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(1);
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(1);
            // BasedOnName and NextStyleName both point at Normal, the same for every heading
            // level.
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            // SpacingAfter is 0 and SpacingBefore is 32 here; this is the largest space before of
            // any style built in this class.
            paragraphStyle.ParagraphProperties.SpacingAfter = 0;
            paragraphStyle.ParagraphProperties.SpacingBefore = 32;
            // The outline level equals the heading index; for example Heading3Style passes 3 to
            // the name lookups and sets OutlineLevel to 3.
            paragraphStyle.ParagraphProperties.OutlineLevel = 1;

            // The same size, weight and color are written three times: on
            // ParagraphSymbolProperties, on SpanProperties, and on the character style. They are
            // kept equal by hand, so changing one means changing all three.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontSize = 18.66666603088379;

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontWeight = FontWeights.Bold;
            // A fixed ARGB color and a theme color slot are both set. Levels 1 to 6 use the same
            // ARGB value with accent1; levels 7 to 9 use opaque black with text1.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            // The theme font family is set to major on the paragraph mark, the spans and the
            // character style of every heading level.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            paragraphStyle.SpanProperties.FontSize = 18.66666603088379;
            paragraphStyle.SpanProperties.FontWeight = FontWeights.Bold;
            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            // The companion character style always uses StyleType.Character, whatever type was
            // passed in for the paragraph style.
            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);

            characterStyle.IsCustom = false;
            // Every heading character style is built-in and has IsPrimary set to false. Its names
            // come from the character-style lookups for the same index.
            characterStyle.IsPrimary = false;
            characterStyle.Name = RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(1);
            characterStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(1);

            // Only span properties are set on the character style; it gets no paragraph
            // properties.
            characterStyle.SpanProperties.FontSize = 18.66666603088379;
            characterStyle.SpanProperties.FontWeight = FontWeights.Bold;
            characterStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            characterStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            characterStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;
                
            // The paragraph style is passed first and the character style second, the same order
            // in all nine heading methods.
            LinkStyles(paragraphStyle, characterStyle);

            // Only the paragraph style is returned; the character style is not returned on its
            // own.
            return paragraphStyle;
        }

        /// <summary>
        /// Level-2 heading: bold, accent1 color, font size 17.33333396911621, space before
        /// 13.333333015441895.
        /// </summary>
        public static StyleDefinition Heading2Style(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);

            paragraphStyle.ParagraphProperties.KeepLines = true;

            paragraphStyle.IsCustom = false;
            paragraphStyle.Name = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(2);
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(2);
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            paragraphStyle.ParagraphProperties.SpacingAfter = 0;
            // Levels 2 through 9 share this space-before value; only level 1 differs.
            paragraphStyle.ParagraphProperties.SpacingBefore = 13.333333015441895;
            paragraphStyle.ParagraphProperties.OutlineLevel = 2;

            // Level 2 is the second and last level with a larger font size; levels 3 to 7 set no
            // size, and levels 8 and 9 use a smaller one.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontSize = 17.33333396911621;


            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontWeight = FontWeights.Bold;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            // The spans get the same size, weight and color as the paragraph mark above.
            paragraphStyle.SpanProperties.FontSize = 17.33333396911621;
            paragraphStyle.SpanProperties.FontWeight = FontWeights.Bold;
            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);

            characterStyle.IsCustom = false;
            characterStyle.IsPrimary = false;
            characterStyle.Name = RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(2);
            characterStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(2);

            characterStyle.SpanProperties.FontSize = 17.33333396911621;
            characterStyle.SpanProperties.FontWeight = FontWeights.Bold;
            characterStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            characterStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            characterStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            // Links the level-2 paragraph and character styles in the same order as every other
            // heading.
            LinkStyles(paragraphStyle, characterStyle);

            return paragraphStyle;
        }

        /// <summary>
        /// Level-3 heading: bold with accent1 color, but no FontSize is set anywhere in it, unlike
        /// levels 1, 2, 8 and 9.
        /// </summary>
        public static StyleDefinition Heading3Style(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);

            paragraphStyle.ParagraphProperties.KeepLines = true;

            paragraphStyle.IsCustom = false;
            paragraphStyle.Name = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(3);
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(3);
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            paragraphStyle.ParagraphProperties.SpacingAfter = 0;
            paragraphStyle.ParagraphProperties.SpacingBefore = 13.333333015441895;
            paragraphStyle.ParagraphProperties.OutlineLevel = 3;

            // No size line comes before the weight, so the paragraph mark, the spans and the
            // character style all leave FontSize unset.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontWeight = FontWeights.Bold;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            paragraphStyle.SpanProperties.FontWeight = FontWeights.Bold;
            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);

            characterStyle.IsCustom = false;
            characterStyle.IsPrimary = false;
            characterStyle.Name = RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(3);
            characterStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(3);

            characterStyle.SpanProperties.FontWeight = FontWeights.Bold;
            characterStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            characterStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            characterStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            // Same linking step as the other heading levels.
            LinkStyles(paragraphStyle, characterStyle);

            return paragraphStyle;
        }

        /// <summary>
        /// Level-4 heading: the only level that sets both bold and italic. Otherwise it matches
        /// level 3, with no size and accent1 color.
        /// </summary>
        public static StyleDefinition Heading4Style(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);

            paragraphStyle.ParagraphProperties.KeepLines = true;

            paragraphStyle.IsCustom = false;
            paragraphStyle.Name = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(4);
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(4);
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            paragraphStyle.ParagraphProperties.SpacingAfter = 0;
            paragraphStyle.ParagraphProperties.SpacingBefore = 13.333333015441895;
            paragraphStyle.ParagraphProperties.OutlineLevel = 4;

            // Italic and bold go on the paragraph mark here, and are repeated on the spans and the
            // character style below.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontStyle = FontStyles.Italic;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontWeight = FontWeights.Bold;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            paragraphStyle.SpanProperties.FontStyle = FontStyles.Italic;
            paragraphStyle.SpanProperties.FontWeight = FontWeights.Bold;
            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);

            characterStyle.IsCustom = false;
            characterStyle.IsPrimary = false;
            characterStyle.Name = RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(4);
            characterStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(4);

            // The character style repeats the italic and bold setting so text formatted with it
            // matches the paragraph.
            characterStyle.SpanProperties.FontStyle = FontStyles.Italic;
            characterStyle.SpanProperties.FontWeight = FontWeights.Bold;
            characterStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            characterStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            characterStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            LinkStyles(paragraphStyle, characterStyle);

            return paragraphStyle;
        }

        /// <summary>
        /// Level-5 heading: sets neither weight, style nor size, only the accent1 color and the
        /// major theme font.
        /// </summary>
        public static StyleDefinition Heading5Style(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);

            paragraphStyle.ParagraphProperties.KeepLines = true;

            paragraphStyle.IsCustom = false;
            paragraphStyle.Name = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(5);
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(5);
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            paragraphStyle.ParagraphProperties.SpacingAfter = 0;
            paragraphStyle.ParagraphProperties.SpacingBefore = 13.333333015441895;
            paragraphStyle.ParagraphProperties.OutlineLevel = 5;

            // Color is the only font property besides the theme settings on this level.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);

            characterStyle.IsCustom = false;
            characterStyle.IsPrimary = false;
            characterStyle.Name = RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(5);
            characterStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(5);

            // The character style carries only the color and the theme settings as well.
            characterStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            characterStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            characterStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            LinkStyles(paragraphStyle, characterStyle);

            return paragraphStyle;
        }

        /// <summary>
        /// Level-6 heading: italic, not bold, still in accent1 color; the last level that uses the
        /// accent color.
        /// </summary>
        public static StyleDefinition Heading6Style(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);
            paragraphStyle.ParagraphProperties.KeepLines = true;

            paragraphStyle.IsCustom = false;
            paragraphStyle.Name = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(6);
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(6);
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            paragraphStyle.ParagraphProperties.SpacingAfter = 0;
            paragraphStyle.ParagraphProperties.SpacingBefore = 13.333333015441895;
            paragraphStyle.ParagraphProperties.OutlineLevel = 6;

            // Italic is set on the paragraph mark, the spans and the character style below.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontStyle = FontStyles.Italic;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ForeColor = Color.FromArgb(255, 79, 129,
                                                                                                    189);

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            paragraphStyle.SpanProperties.FontStyle = FontStyles.Italic;
            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            paragraphStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);

            characterStyle.IsCustom = false;
            characterStyle.IsPrimary = false;
            characterStyle.Name = RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(6);
            characterStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(6);

            characterStyle.SpanProperties.FontStyle = FontStyles.Italic;
            characterStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);

            characterStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            characterStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            LinkStyles(paragraphStyle, characterStyle);

            return paragraphStyle;
        }

        /// <summary>
        /// Level-7 heading: italic, not bold, with no size. It is the first level whose color is
        /// opaque black paired with the text1 theme color.
        /// </summary>
        public static StyleDefinition Heading7Style(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);

            paragraphStyle.ParagraphProperties.KeepLines = true;

            paragraphStyle.IsCustom = false;
            paragraphStyle.Name = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(7);
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(7);
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            paragraphStyle.ParagraphProperties.SpacingAfter = 0;
            paragraphStyle.ParagraphProperties.SpacingBefore = 13.333333015441895;
            paragraphStyle.ParagraphProperties.OutlineLevel = 7;

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontStyle = FontStyles.Italic;
            // From this level on the fixed color is opaque black (255, 0, 0, 0) and the theme
            // color is text1 instead of accent1.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ForeColor = Color.FromArgb(255, 0, 0, 0);

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeForeColor = ThemeColorsEnum.text1;

            paragraphStyle.SpanProperties.FontStyle = FontStyles.Italic;
            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 0, 0, 0);

            paragraphStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;

            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);

            characterStyle.IsCustom = false;
            characterStyle.IsPrimary = false;
            characterStyle.Name = RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(7);
            characterStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(7);

            characterStyle.SpanProperties.FontStyle = FontStyles.Italic;
            characterStyle.SpanProperties.ForeColor = Color.FromArgb(255, 0, 0, 0);

            characterStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            // The character style uses text1 too, matching the paragraph.
            characterStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;

            LinkStyles(paragraphStyle, characterStyle);

            return paragraphStyle;
        }


        /// <summary>
        /// Level-8 heading: black text1 color, not bold and not italic, with font size
        /// 13.333333015441895, the same value used for the space before.
        /// </summary>
        public static StyleDefinition Heading8Style(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);

            paragraphStyle.ParagraphProperties.KeepLines = true;

            paragraphStyle.IsCustom = false;
            paragraphStyle.Name = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(8);
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(8);
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            paragraphStyle.ParagraphProperties.SpacingAfter = 0;
            paragraphStyle.ParagraphProperties.SpacingBefore = 13.333333015441895;
            paragraphStyle.ParagraphProperties.OutlineLevel = 8;

            // Levels 8 and 9 are the only levels with this smaller size; levels 3 to 7 set none.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontSize = 13.333333015441895;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ForeColor = Color.FromArgb(255, 0, 0, 0);

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeForeColor = ThemeColorsEnum.text1;

            paragraphStyle.SpanProperties.FontSize = 13.333333015441895;
            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 0, 0, 0);

            paragraphStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;

            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);

            characterStyle.IsCustom = false;
            characterStyle.IsPrimary = false;
            characterStyle.Name = RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(8);
            characterStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(8);

            // The character style repeats the level-8 size and color.
            characterStyle.SpanProperties.FontSize = 13.333333015441895;
            characterStyle.SpanProperties.ForeColor = Color.FromArgb(255, 0, 0, 0);

            characterStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            characterStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;

            LinkStyles(paragraphStyle, characterStyle);

            return paragraphStyle;
        }

        /// <summary>
        /// Level-9 heading: same as level 8 but italic.
        /// </summary>
        public static StyleDefinition Heading9Style(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);

            paragraphStyle.ParagraphProperties.KeepLines = true;

            paragraphStyle.IsCustom = false;
            paragraphStyle.Name = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(9);
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingDisplayStyleNameByIndex(9);
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            paragraphStyle.ParagraphProperties.SpacingAfter = 0;
            paragraphStyle.ParagraphProperties.SpacingBefore = 13.333333015441895;
            paragraphStyle.ParagraphProperties.OutlineLevel = 9;

            // Size and italic are set together on the paragraph mark, the spans and the character
            // style.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontSize = 13.333333015441895;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontStyle = FontStyles.Italic;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ForeColor = Color.FromArgb(255, 0, 0, 0);

            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.ThemeForeColor = ThemeColorsEnum.text1;

            paragraphStyle.SpanProperties.FontSize = 13.333333015441895;
            paragraphStyle.SpanProperties.FontStyle = FontStyles.Italic;
            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 0, 0, 0);

            paragraphStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;

            StyleDefinition characterStyle = new StyleDefinition(StyleType.Character);

            characterStyle.IsCustom = false;
            characterStyle.IsPrimary = false;
            characterStyle.Name = RadDocumentDefaultStyles.GetHeadingCharStyleNameByIndex(9);
            characterStyle.DisplayName = RadDocumentDefaultStyles.GetHeadingCharDisplayStyleNameByIndex(9);

            characterStyle.SpanProperties.FontSize = 13.333333015441895;
            characterStyle.SpanProperties.FontStyle = FontStyles.Italic;
            characterStyle.SpanProperties.ForeColor = Color.FromArgb(255, 0, 0, 0);

            characterStyle.SpanProperties.ThemeFontFamily = ThemeFontsEnum.major;
            characterStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.text1;

            // Links the last heading pair in the same order as the other levels.
            LinkStyles(paragraphStyle, characterStyle);

            return paragraphStyle;
        }

        /// <summary>
        /// Builds the Caption paragraph style, based on Normal with Normal as the next style.
        /// Unlike the headings, it creates no companion character style and calls no LinkStyles.
        /// </summary>
        public static StyleDefinition CaptionStyle(StyleType type)
        {
            StyleDefinition paragraphStyle = new StyleDefinition(type);

            paragraphStyle.IsCustom = false;
            paragraphStyle.Name = RadDocumentDefaultStyles.CaptionStyleName;
            paragraphStyle.DisplayName = RadDocumentDefaultStyles.CaptionStyleDisplayName;
            paragraphStyle.BasedOnName = RadDocumentDefaultStyles.NormalStyleName;
            paragraphStyle.NextStyleName = RadDocumentDefaultStyles.NormalStyleName;

            // LineSpacing 1 with the Auto type; the footnote and endnote text styles set the same
            // pair through SetPropertyValue.
            paragraphStyle.ParagraphProperties.LineSpacing = 1d;
            paragraphStyle.ParagraphProperties.LineSpacingType = LineSpacingType.Auto;

            // Font size 12 is set on both the paragraph mark and the spans.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontSize = 12d;

            paragraphStyle.SpanProperties.FontSize = 12d;

            // Bold and the accent color with accent1 go on the spans only; the paragraph mark gets
            // size and font family but no weight or color.
            paragraphStyle.SpanProperties.FontWeight = FontWeights.Bold;
            paragraphStyle.SpanProperties.ForeColor = Color.FromArgb(255, 79, 129, 189);
            paragraphStyle.SpanProperties.ThemeForeColor = ThemeColorsEnum.accent1;

            // The font family is a fixed Calibri FontFamily on both the paragraph mark and the
            // spans, and no theme font is set, unlike the headings, which use the major theme
            // font.
            paragraphStyle.ParagraphProperties.ParagraphSymbolProperties.FontFamily = new FontFamily("Calibri");
            paragraphStyle.SpanProperties.FontFamily = new FontFamily("Calibri");

            return paragraphStyle;
        }

        /// <summary>
        /// Builds the Hyperlink character style: blue text with a blue single-line underline.
        /// Properties are written through SetPropertyValue with Span dependency properties rather
        /// than through SpanProperties.
        /// </summary>
        public static StyleDefinition HyperlinkStyle(StyleType type)
        {
            StyleDefinition characterStyle = new StyleDefinition(type);

            characterStyle.IsCustom = false;
            characterStyle.Name = RadDocumentDefaultStyles.HyperlinkStyleName;
            // Name and display name are both set from HyperlinkStyleName, so the displayed name is
            // the same as the internal one.
            characterStyle.DisplayName = RadDocumentDefaultStyles.HyperlinkStyleName;

            // Text color and underline color are both Colors.Blue; the underline itself comes from
            // the decoration value set next.
            characterStyle.SetPropertyValue(Span.ForeColorProperty, Colors.Blue);
            characterStyle.SetPropertyValue(Span.UnderlineColorProperty, Colors.Blue);
            characterStyle.SetPropertyValue(Span.UnderlineDecorationProperty, UnderlineTypes.Line);

            return characterStyle;
        }

        /// <summary>
        /// Builds the footnote reference character style from CreateNoteStyle with its name and
        /// display name. The only property it adds is superscript baseline alignment.
        /// </summary>
        public static StyleDefinition FootnoteReferenceStyle(StyleType type)
        {
            StyleDefinition characterStyle = CreateNoteStyle(RadDocumentDefaultStyles.FootnoteReferenceStyleName,
                RadDocumentDefaultStyles.FootnoteReferenceStyleDisplayName, type);

            // Superscript is the only difference from what CreateNoteStyle returns;
            // EndnoteReferenceStyle does the same with its own names.
            characterStyle.SetPropertyValue(Span.BaselineAlignmentProperty, BaselineAlignment.Superscript);

            return characterStyle;
        }

        /// <summary>
        /// Builds the footnote text paragraph style and a companion character style, both from
        /// CreateNoteStyle, and returns only the paragraph style.
        /// </summary>
        public static StyleDefinition FootnoteTextStyle(StyleType type)
        {
            StyleDefinition paragraphStyle = CreateNoteStyle(RadDocumentDefaultStyles.FootnoteTextStyleName,
                RadDocumentDefaultStyles.FootnoteTextStyleDisplayName, type);

            // Line spacing is set as Auto with value 1, and space after as 0, through Paragraph
            // dependency properties.
            paragraphStyle.SetPropertyValue(Paragraph.LineSpacingTypeProperty, LineSpacingType.Auto);
            paragraphStyle.SetPropertyValue(Paragraph.LineSpacingProperty, 1);
            paragraphStyle.SetPropertyValue(Paragraph.SpacingAfterProperty, 0);
            // The font size is set as Unit.PointToDip(10) rather than as a raw value, and the
            // character style below gets the same size.
            paragraphStyle.SetPropertyValue(Span.FontSizeProperty, Unit.PointToDip(10));

            // The companion character style always uses StyleType.Character and the footnote text
            // character-style names.
            StyleDefinition characterStyle = CreateNoteStyle(RadDocumentDefaultStyles.FootnoteTextCharStyleName,
                RadDocumentDefaultStyles.FootnoteTextCharStyleDisplayName, StyleType.Character);
            characterStyle.SetPropertyValue(Span.FontSizeProperty, Unit.PointToDip(10));

            // Here the character style is passed first and the paragraph style second, the reverse
            // of the order used by the heading methods.
            LinkStyles(characterStyle, paragraphStyle);

            return paragraphStyle;
        }

        /// <summary>
        /// Endnote reference character style: CreateNoteStyle with the endnote reference names,
        /// then superscript, the same as the footnote reference.
        /// </summary>
        public static StyleDefinition EndnoteReferenceStyle(StyleType type)
        {
            StyleDefinition characterStyle = CreateNoteStyle(RadDocumentDefaultStyles.EndnoteReferenceStyleName,
                RadDocumentDefaultStyles.EndnoteReferenceStyleDisplayName, type);

            characterStyle.SetPropertyValue(Span.BaselineAlignmentProperty, BaselineAlignment.Superscript);

            return characterStyle;
        }

        /// <summary>
        /// Endnote text style: the same steps and values as FootnoteTextStyle, using the endnote
        /// text and endnote text character names.
        /// </summary>
        public static StyleDefinition EndnoteTextStyle(StyleType type)
        {
            StyleDefinition paragraphStyle = CreateNoteStyle(RadDocumentDefaultStyles.EndnoteTextStyleName,
                RadDocumentDefaultStyles.EndnoteTextStyleDisplayName, type);

            paragraphStyle.SetPropertyValue(Paragraph.LineSpacingTypeProperty, LineSpacingType.Auto);
            paragraphStyle.SetPropertyValue(Paragraph.LineSpacingProperty, 1);
            paragraphStyle.SetPropertyValue(Paragraph.SpacingAfterProperty, 0);
            // Same 10-point size through Unit.PointToDip as the footnote text, repeated on the
            // character style below.
            paragraphStyle.SetPropertyValue(Span.FontSizeProperty, Unit.PointToDip(10));

            StyleDefinition characterStyle = CreateNoteStyle(RadDocumentDefaultStyles.EndnoteTextCharStyleName,
                RadDocumentDefaultStyles.EndnoteTextCharStyleDisplayName, StyleType.Character);
            characterStyle.SetPropertyValue(Span.FontSizeProperty, Unit.PointToDip(10));

            // Uses the same character-first argument order as FootnoteTextStyle.
            LinkStyles(characterStyle, paragraphStyle);

            return paragraphStyle;
        }

        /// <summary>
        /// Builds the default table style, marked default and built-in, with cell padding from
        /// DocumentDefaultSettings. TableGridStyle names it as its base.
        /// </summary>
        public static StyleDefinition TableNormalStyle(StyleType type)
        {
            // TableProperties = { ... } is a nested object initializer: it sets CellPadding on the
            // TableProperties object the new definition already has, rather than assigning a new
            // one.
            var style = new StyleDefinition(type)
            {
                Name = RadDocumentDefaultStyles.DefaultNormalTableStyleName,
                DisplayName = RadDocumentDefaultStyles.DefaultNormalTableStyleDisplayName,
                IsDefault = true,
                IsCustom = false,
                TableProperties =
                {
                    CellPadding = DocumentDefaultSettings.NORMAL_CELL_PADDING,
                },
            };

            return style;
        }

        /// <summary>
        /// Builds the Table Grid style, based on the default table style. It sets zero paragraph
        /// spacing after, line spacing 1, and borders built from one Border of width 1, Single
        /// style and black.
        /// </summary>
        public static StyleDefinition TableGridStyle(StyleType type)
        {
            // The style is created with StyleType.Table. ParagraphProperties and TableProperties
            // are filled through nested initializers, so the existing property objects are
            // modified rather than replaced.
            var style = new StyleDefinition(StyleType.Table)
            {
                Name = RadDocumentDefaultStyles.DefaultTableGridStyleName,
                DisplayName = RadDocumentDefaultStyles.DefaultTableGridStyleDisplayName,
                BasedOnName = RadDocumentDefaultStyles.DefaultNormalTableStyleName,

                ParagraphProperties =
                {
                    SpacingAfter = 0,
                    LineSpacing = 1,
                },

                IsCustom = false,
                TableProperties =
                {
                    Borders = new TableBorders(new Border(1, BorderStyle.Single, Colors.Black)),
				}
			};
            // IsDefault is never set in this method, so only TableNormalStyle is the default table
            // style.
            return style;
        }
    }
}
