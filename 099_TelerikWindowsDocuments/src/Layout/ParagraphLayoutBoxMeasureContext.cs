namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Mutable cursor state used while measuring a paragraph's lines. Snapshots of this state let
    /// measuring roll back to a saved point when a no-line-break-before or no-line-break-after
    /// character rule forbids a break.
    /// </summary>
    internal class ParagraphLayoutBoxMeasureContext
    {
        // Stores calculated x value
        public float currentX;

        /// <summary>
        /// Snapshot taken at the last point where a no-line-break-after group could start.
        /// Restoring it rewinds measuring to that point.
        /// </summary>
        private ParagraphLayoutBoxMeasureContext previousStateForNoLineBreaksAfterRule;
        private ParagraphLayoutBoxMeasureContext previousStateForNoLineBreaksBeforeRule;

        /// <summary>
        /// These saved fields are set only on snapshots made by SaveState, never on the live
        /// context.
        /// </summary>
        private float savedParagraphCurrentY;
        private int savedParagraphLineCount;
        private ParagraphLineInfo savedParagraphLineInfo;
        private ParagraphLineSegmentInfo savedParagraphLineSegmentInfo;
        
        /// <summary>
        /// Gets the associated paragraph box.
        /// </summary>
        public ParagraphLayoutBox AssociatedParagraphBox { get; private set; }
        
        /// <summary>
        /// Gets or sets the trailing no line break after character group start.
        /// </summary>
        public InlineLayoutBox TrailingNoLineBreakAfterCharacterGroupStart { get; set; }
        
        /// <summary>
        /// Gets or sets the last possible line break before group start.
        /// </summary>
        public InlineLayoutBox LastPossibleLineBreakBeforeGroupStart { get; set; }

        /// <summary>
        /// Gets or sets the current inline box.
        /// </summary>
        public InlineLayoutBox CurrentInlineBox { get; set; }

        /// <summary>
        /// Gets or sets the current line start box.
        /// </summary>
        public InlineLayoutBox CurrentLineStartBox { get; set; }

        /// <summary>
        /// Gets or sets the current line end box.
        /// </summary>
        public InlineLayoutBox CurrentLineEndBox { get; set; }

        /// <summary>
        /// Gets or sets paragraph line info.
        /// </summary>
        public ParagraphLineInfo ParagraphLineInfo { get; set; }

        /// <summary>
        /// Gets or sets paragraph line segment info.
        /// </summary>
        public ParagraphLineSegmentInfo ParagraphLineSegmentInfo { get; set; }

        /// <summary>
        /// Gets or sets if the measure is correct.
        /// </summary>
        public bool CorrectFlow { get; set; }

        /// <summary>
        /// Gets or sets the inline box index in line.
        /// </summary>
        public int InlineBoxIndexInLine { get; set; }

        /// <summary>
        /// Gets or sets the inline box index in segment.
        /// </summary>
        public int InlineBoxIndexInSegment { get; set; }

        /// <summary>
        /// Gets or sets if previous is single symbol span.
        /// </summary>
        public bool PreviousIsSingleSymbolSpan { get; set; }

        /// <summary>
        /// Gets or sets the formatting symbols before.
        /// </summary>
        public int FormattingSymbolsBefore { get; set; }

        /// <summary>
        /// Gets or sets chars with no width not added.
        /// </summary>
        public int CharsWithNoWidthNotAdded { get; set; }

        /// <summary>
        /// Gets or sets if previous is line break.
        /// </summary>
        public bool PreviousIsLineBreak { get; set; }

        /// <summary>
        /// Gets or sets if previous is page break.
        /// </summary>
        public bool PreviousIsPageBreak { get; set; }

        /// <summary>
        /// Gets or sets if previous is column break.
        /// </summary>
        public bool PreviousIsColumnBreak { get; set; }

        /// <summary>
        /// Gets or sets if previous is first enter after page break.
        /// </summary>
        public bool PreviousIsFirstEnterAfterPageBreak { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has start of line segment flag.
        /// </summary>
        public bool ShouldBeMarkedAsStartOfLineSegment { get; set; }

        /// <summary>
        /// Gets if the line contains non-splittable only.
        /// </summary>
        public bool LineContainsNonSplittableOnly { get; set; }

        /// <summary>
        /// Gets to set the start space chars offset.
        /// </summary>
        public float StartSpaceCharsOffset { get; set; }

        /// <summary>
        /// Gets to set the line available width.
        /// </summary>
        public float LineAvailableWidth { get; set; }


        /// <summary>
        /// Gets to set the index of the current child of the paragraph.
        /// </summary>
        public int ChildIndex { get; set; }

        /// <summary>
        /// Gets or sets if the group ends with no line break after char.
        /// </summary>
        public bool GroupEndsWithNoLineBreakAfterChar { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParagraphLayoutBoxMeasureContext" /> class.
        /// </summary>
        /// <param name="plb">The paragraph layout box.</param>
        public ParagraphLayoutBoxMeasureContext(ParagraphLayoutBox plb)
        {
            this.AssociatedParagraphBox = plb;
            this.CorrectFlow = true;
        }
        
        /// <summary>
        /// Resets line segment variables.
        /// </summary>
        public void ResetLineSegmentVariables()
        {
            this.FormattingSymbolsBefore = 0;
            this.CharsWithNoWidthNotAdded = 0;
            this.InlineBoxIndexInSegment = 0;
            this.PreviousIsSingleSymbolSpan = false;
        }

        /// <summary>
        /// Saves the state for no line breaks after rule.
        /// </summary>
        public void SaveStateForNoLineBreaksAfterRule()
        {
            this.previousStateForNoLineBreaksAfterRule = this.SaveState();
        }

        /// <summary>
        /// Saves the state for no line breaks before rule.
        /// </summary>
        public void SaveStateForNoLineBreaksBeforeRule()
        {
            this.previousStateForNoLineBreaksBeforeRule = this.SaveState();
        }

        /// <summary>
        /// Reuses the after-rule snapshot as the before-rule restore point, without copying it, so
        /// both fields then refer to one object.
        /// </summary>
        public void SaveStateForNoLineBreaksBeforeRuleFromStateForNoLineBreaksAfterRule()
        {
            this.previousStateForNoLineBreaksBeforeRule = this.previousStateForNoLineBreaksAfterRule;
        }

        /// <summary>
        /// Restores the previous state for no line breaks after rule.
        /// </summary>
        public void RestorePreviousStateForNoLineBreaksAfterRule()
        {
            // Throws if no after-rule snapshot has been saved yet, because RestoreState reads the
            // argument's fields.
            this.RestoreState(this.previousStateForNoLineBreaksAfterRule);
        }

        /// <summary>
        /// Restores the previous state for no line breaks before rule.
        /// </summary>
        public void RestorePreviousStateForNoLineBreaksBeforeRule()
        {
            this.RestoreState(this.previousStateForNoLineBreaksBeforeRule);
        }

        /// <summary>
        /// Saves the last possible line break from the previous state no line breaks after character group
        /// </summary>
        public void SaveLastPossibleLineBreakFromPreviousStateForNoLineBreaksAfterRule()
        {
            // Requires SaveStateForNoLineBreaksAfterRule to have run before this call; otherwise
            // the field is null and reading it throws.
            this.LastPossibleLineBreakBeforeGroupStart = this.previousStateForNoLineBreaksAfterRule.CurrentInlineBox;
        }

        /// <summary>
        /// CopyPropertiesFrom copies only references to the line and segment info, so separate
        /// copies are made here. Without them, later measuring would change the snapshot as well.
        /// </summary>
        private ParagraphLayoutBoxMeasureContext SaveState()
        {
            ParagraphLayoutBoxMeasureContext context = new ParagraphLayoutBoxMeasureContext(this.AssociatedParagraphBox);
            context.CopyPropertiesFrom(this);

            // save AssociatedParagraphBox properties
            context.savedParagraphCurrentY = this.AssociatedParagraphBox.CurrentY;
            // CurrentY and LineCount belong to the paragraph box, not to this context, so they are
            // captured here explicitly.
            context.savedParagraphLineCount = this.AssociatedParagraphBox.LineCount;

            // save ParagraphLineInfo properties
            context.savedParagraphLineInfo = new ParagraphLineInfo(this.ParagraphLineInfo);

            // save ParagraphLineSegmentInfo properties
            context.savedParagraphLineSegmentInfo = new ParagraphLineSegmentInfo(this.ParagraphLineSegmentInfo);

            return context;
        }

        /// <summary>
        /// The paragraph box fields are restored first. CopyPropertiesFrom then points
        /// ParagraphLineInfo back at the object the live context held when the snapshot was taken.
        /// Copying the saved values into that object rewinds it in place, so other holders of the
        /// reference see the rollback.
        /// </summary>
        private void RestoreState(ParagraphLayoutBoxMeasureContext stateToRestore)
        {
            // restore AssociatedParagraphBox properties
            this.AssociatedParagraphBox.CurrentY = stateToRestore.savedParagraphCurrentY;
            this.AssociatedParagraphBox.LineCount = stateToRestore.savedParagraphLineCount;

            this.CopyPropertiesFrom(stateToRestore);

            // restore ParagraphLineInfo properties
            this.ParagraphLineInfo.CopyPropertiesFrom(stateToRestore.savedParagraphLineInfo);

            // restore ParagraphLineSegmentInfo properties
            this.ParagraphLineSegmentInfo.CopyPropertiesFrom(stateToRestore.savedParagraphLineSegmentInfo);
        }

        /// <summary>
        /// Shallow copy that includes both snapshot references. A snapshot therefore carries the
        /// snapshots that existed when it was taken, and restoring it also restores those.
        /// </summary>
        private void CopyPropertiesFrom(ParagraphLayoutBoxMeasureContext context)
        {
            this.currentX = context.currentX;

            this.TrailingNoLineBreakAfterCharacterGroupStart = context.TrailingNoLineBreakAfterCharacterGroupStart;
            this.LastPossibleLineBreakBeforeGroupStart = context.LastPossibleLineBreakBeforeGroupStart;

            this.CurrentInlineBox = context.CurrentInlineBox;
            this.CurrentLineStartBox = context.CurrentLineStartBox;
            this.CurrentLineEndBox = context.CurrentLineEndBox;

            this.ParagraphLineInfo = context.ParagraphLineInfo;
            this.ParagraphLineSegmentInfo = context.ParagraphLineSegmentInfo;

            this.CorrectFlow = context.CorrectFlow;
            this.InlineBoxIndexInLine = context.InlineBoxIndexInLine;
            this.InlineBoxIndexInSegment = context.InlineBoxIndexInSegment;

            this.PreviousIsSingleSymbolSpan = context.PreviousIsSingleSymbolSpan;
            this.FormattingSymbolsBefore = context.FormattingSymbolsBefore;
            this.CharsWithNoWidthNotAdded = context.CharsWithNoWidthNotAdded;

            this.PreviousIsLineBreak = context.PreviousIsLineBreak;
            this.PreviousIsPageBreak = context.PreviousIsPageBreak;
            this.PreviousIsColumnBreak = context.PreviousIsColumnBreak;
            this.PreviousIsFirstEnterAfterPageBreak = context.PreviousIsFirstEnterAfterPageBreak;

            this.ShouldBeMarkedAsStartOfLineSegment = context.ShouldBeMarkedAsStartOfLineSegment;
            this.LineContainsNonSplittableOnly = context.LineContainsNonSplittableOnly;
            this.StartSpaceCharsOffset = context.StartSpaceCharsOffset;
            this.LineAvailableWidth = context.LineAvailableWidth;
            this.ChildIndex = context.ChildIndex;
            this.GroupEndsWithNoLineBreakAfterChar = context.GroupEndsWithNoLineBreakAfterChar;

            this.previousStateForNoLineBreaksAfterRule = context.previousStateForNoLineBreaksAfterRule;
            this.previousStateForNoLineBreaksBeforeRule = context.previousStateForNoLineBreaksBeforeRule;
        }
    }
}
