namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// How a caption definition's settings are written into the caption: its numbering as the general formatting
    /// switch of the sequence field, its separator between the heading number and the caption number.
    /// </summary>
    internal static class CaptionFormattingExtensions
    {
        public static string ConvertNumberingFormatToGeneralSwitchArgument(this NumberingFormat numberingFormat)
        {
            switch (numberingFormat)
            {
                case NumberingFormat.AlphabeticUpper:
                    return "ALPHABETIC";
                case NumberingFormat.AlphabeticLower:
                    return "alphabetic";
                case NumberingFormat.RomanUpper:
                    return "ROMAN";
                case NumberingFormat.RomanLower:
                    return "roman";
                case NumberingFormat.Hex:
                    return "Hex";
                default:
                    return "Arabic";
            }
        }

        public static string ConvertSeparatorTypeToString(this CaptionSeparatorType separatorType)
        {
            return separatorType == CaptionSeparatorType.Colon ? ":" : ".";
        }
    }
}
