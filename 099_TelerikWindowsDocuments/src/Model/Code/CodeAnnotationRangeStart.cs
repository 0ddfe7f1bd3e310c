namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Marks the start of a code block (the table the code formatter makes): the language of the code and whether its
    /// lines are numbered and shaded alternately, so that the block can be formatted again and exported.
    /// </summary>
    public class CodeAnnotationRangeStart : AnnotationRangeStart
    {
        public CodeAnnotationRangeStart()
        {
        }

        public CodeAnnotationRangeStart(string language)
        {
            this.Language = language;
        }

        [XamlSerializable]
        public string Language { get; set; }

        [XamlSerializable]
        public bool IsLineNumberingEnabled { get; set; }

        [XamlSerializable]
        public bool IsAlternatingLinesEnabled { get; set; }

        public override bool SkipPositionBefore
        {
            get
            {
                return true;
            }
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new CodeAnnotationRangeStart();
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            CodeAnnotationRangeStart other = (CodeAnnotationRangeStart)fromElement;
            this.Language = other.Language;
            this.IsLineNumberingEnabled = other.IsLineNumberingEnabled;
            this.IsAlternatingLinesEnabled = other.IsAlternatingLinesEnabled;
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }

    /// <summary>
    /// Marks the end of a code block.
    /// </summary>
    public class CodeAnnotationRangeEnd : AnnotationRangeEnd
    {
        public override bool SkipPositionBefore
        {
            get
            {
                return true;
            }
        }

        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            return new CodeAnnotationRangeStart();
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new CodeAnnotationRangeEnd();
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }
}
