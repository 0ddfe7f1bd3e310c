namespace Telerik.Windows.Documents.Model.Code
{
    /// <summary>
    /// How code is laid out as a code block: its language, and whether its lines are numbered and shaded alternately.
    /// </summary>
    public class CodeFormattingSettings
    {
        public CodeFormattingSettings(string language)
            : this(language, false, false)
        {
        }

        public CodeFormattingSettings(string language, bool isLineNumberingEnabled, bool isAlternatingLinesEnabled)
        {
            this.Language = language;
            this.IsLineNumberingEnabled = isLineNumberingEnabled;
            this.IsAlternatingLinesEnabled = isAlternatingLinesEnabled;
        }

        public string Language { get; private set; }

        public bool IsLineNumberingEnabled { get; private set; }

        public bool IsAlternatingLinesEnabled { get; private set; }
    }
}
