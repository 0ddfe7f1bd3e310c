/*
 * Models a table-of-contents field: its switches are read from and written back to field code, it
 * gathers the paragraphs that become entries, and it renders the stored entries as the field
 * result. CopyPropertiesFromCodeExpression reads each switch into a flag and, where the switch
 * takes one, an argument; BuildCodeOverride writes them back, so the two methods must list the
 * same switches. GetAllParagraphEntries scans the evaluation document for headings, outline
 * levels, TC fields and sequence fields according to those flags and returns them in document
 * order. Callers turn each paragraph into an entry info through AddTableOfContentsEntryInfo, and
 * GetResultFragment lays out those infos. The entry list and tab leader are carried across
 * CopyPropertiesFrom and SaveState/RestoreState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a TOC field, that can be inserted in the document. Refer to
    /// http://officeopenxml.com/WPtableOfContents.php for further information.
    /// </summary>
    public class TableOfContentsField : CodeBasedField
    {
        /// <summary>
        /// Represents the FieldType string.
        /// </summary>
        public static readonly string FieldType = "TOC";

        /// <summary>
        /// Represents the error string for missing value.
        /// </summary>
        public static readonly string ErrorString = "No table of contents entries found.";

        /// <summary>
        /// Represents the error string for invalid field argument.
        /// </summary>
        public static readonly string InvalidHeadingLevelRangeErrorString = "Error! Not a valid heading level range.";

        /// <summary>
        /// The default prefix for ToC bookmarks.
        /// </summary>
        internal static readonly string TocPrefix = BookmarkRangeStart.HiddenPrefix + "Toc";

        /// <summary>
        /// Switch tokens of the TOC field code. Each constant is used both to test for presence
        /// with ContainsSwitch and to read the argument with GetSwitchArgument, so a switch that
        /// takes an argument is parsed and rebuilt through the same token.
        /// </summary>
        private const string HyperlinkEntriesSwitch = @"\h";
        private const string IncludeTCEntriesSwitch = @"\f";
        private const string UseOutlineLevelsInRangeSwitch = @"\o";
        private const string UseTCLevelsInRangeSwitch = @"\l";
        private const string UseParagraphsOutlineLevelsSwitch = @"\u";
        private const string IncludeCaptionsSwitch = @"\c";
        private const string DontShowPageNumbersSwitch = @"\n";
        private const string AlignPageNumbersSwitch = @"\p";

        /// <summary>
        /// The default alignment string
        /// </summary>
        public static readonly string DefaultAlignmentString = "\t";
        
        /// <summary>
        /// Keys under which SaveState stores the entry list and the tab leader in the shared state
        /// dictionary; RestoreState looks up the same keys, so renaming one side alone would
        /// silently drop that value on restore.
        /// </summary>
        private static readonly string EntryInfosKey = "EntryInfos";
        private static readonly string TabStopLeaderKey = "TabStopLeader";

        #region Fields Definition

        /// <summary>
        /// Represents the <see cref="FieldPropertyDefinition"/> identifying the <see cref="TableOfContentsField.TCEntry"/> property.
        /// </summary>
        public static readonly FieldPropertyDefinition TCEntryProperty =
            new FieldPropertyDefinition("TCEntry");

        /// <summary>
        /// Represents the <see cref="FieldPropertyDefinition"/> identifying the <see cref="TableOfContentsField.OutlineLevelsInRange"/> property.
        /// </summary>
        public static readonly FieldPropertyDefinition OutlineLevelsInRangeProperty =
            new FieldPropertyDefinition("OutlineLevelsInRange");

        /// <summary>
        /// Represents the <see cref="FieldPropertyDefinition"/> identifying the <see cref="TableOfContentsField.TCLevelsInRange"/> property.
        /// </summary>
        public static readonly FieldPropertyDefinition TCLevelsInRangeProperty =
            new FieldPropertyDefinition("TCLevelsInRange");

        /// <summary>
        /// Represents the <see cref="FieldPropertyDefinition"/> identifying the <see cref="TableOfContentsField.CaptionName"/> property.
        /// </summary>
        public static readonly FieldPropertyDefinition CaptionNameProperty =
            new FieldPropertyDefinition("CaptionName");

        /// <summary>
        /// Represents the field property identifying the AlignmentString property.
        /// </summary>
        public static readonly FieldPropertyDefinition AlignmentStringProperty =
            new FieldPropertyDefinition("CaptionName");

        #endregion

        #region Properties

        /// <summary>
        /// Gets the possible error that has occurred during the parsing code
        /// </summary>
        internal string Error { get; private set; }

        /// <summary>
        /// Gets the full name of the field type.
        /// </summary>
        public override string FieldTypeName
        {
            get
            {
                return FieldType;
            }
        }

        /// <summary>
        /// Each boolean records whether a switch is present, and the paired FieldProperty holds
        /// that switch's argument. Keeping them apart allows a switch to be present with no
        /// argument: the flag is true, the argument is empty, and BuildCodeOverride then emits the
        /// bare switch.
        /// </summary>
        private bool hyperlinkEntries;
        private bool includeTCEntries;
        private readonly FieldProperty tcEntry;
        private bool useOutlineLevels;
        private readonly FieldProperty outlineLevels;
        private bool useTCLevels;
        private readonly FieldProperty tcLevels;
        private bool useParagraphsOutlineLevels;
        private bool includeCaptions;
        private readonly FieldProperty captionName;
        private bool dontShowPageNumbers;
        private bool alignPageNumbers;
        private readonly FieldProperty alignmentString;
        /// <summary>
        /// Maps a paragraph that contains a matching TC field to that field's entry text. It is
        /// filled while GetAllParagraphEntries scans TC fields and is keyed by paragraph, so a
        /// later matching TC field in the same paragraph overwrites the earlier text. This class
        /// only adds or overwrites entries here.
        /// </summary>
        internal Dictionary<Paragraph, string> paragraphToTc;

        /// <summary>
        /// Leader drawn before the right-aligned tab stop of each entry. It is not part of the
        /// field code, so it reaches copies only through CopyPropertiesFrom and
        /// SaveState/RestoreState; the constructor sets it to Dot.
        /// </summary>
        private TabStopLeader tabStopLeader;

        /// <summary>
        /// Gets or sets the tab stop leader.
        /// </summary>
        internal TabStopLeader TabStopLeader
        {
            get
            {
                return this.tabStopLeader;
            }
            set
            {
                // Unlike the switch properties, this setter does not call InvalidateCode, because
                // the leader has no switch in the field code and changing it does not alter the
                // code text.
                if (this.tabStopLeader != value)
                {
                    this.tabStopLeader = value;
                }
            }
        }

        /// <summary>
        /// "\h" or not.
        /// </summary>
        [XamlSerializable]
        public bool HyperlinkEntries
        {
            get
            {
                return this.hyperlinkEntries;
            }
            set
            {
                // The switch setters call InvalidateCode only when the value really changes, so
                // assigning the current value again does not force the field code to be rebuilt.
                if (this.hyperlinkEntries != value)
                {
                    this.hyperlinkEntries = value;
                    this.InvalidateCode();
                }
            }
        }

        /// <summary>
        /// "\f" or not.
        /// </summary>
        [XamlSerializable]
        public bool IncludeTCEntries
        {
            get
            {
                return this.includeTCEntries;
            }
            set
            {
                if (this.includeTCEntries != value)
                {
                    this.includeTCEntries = value;
                    this.InvalidateCode();
                }
            }
        }

        /// <summary>
        /// <see cref="FieldArgument"/> argument to "\f"
        /// </summary>
        [XamlSerializable]
        public string TCEntry
        {
            get
            {
                return this.tcEntry.GetValue();
            }
            set
            {
                // The equality shortcut applies only when the property holds plain text. When it
                // holds a nested field, the assignment always goes through, replacing the nested
                // field even if its current value equals the new string.
                if (!this.tcEntry.IsNestedField && this.tcEntry.GetValue() == value)
                {
                    return;
                }

                this.tcEntry.SetValue(value);
                this.InvalidateCode();
            }
        }

        /// <summary>
        /// "\o" or not.
        /// </summary>
        [XamlSerializable]
        public bool UseOutlineLevelsInRange
        {
            get
            {
                return this.useOutlineLevels;
            }
            set
            {
                if (this.useOutlineLevels != value)
                {
                    this.useOutlineLevels = value;
                    this.InvalidateCode();
                }
            }
        }

        /// <summary>
        /// <see cref="FieldArgument"/> argument to "\o"
        /// </summary>
        [XamlSerializable]
        public string OutlineLevelsInRange
        {
            get
            {
                return this.outlineLevels.GetValue();
            }
            set
            {
                if (!this.outlineLevels.IsNestedField && this.outlineLevels.GetValue() == value)
                {
                    return;
                }

                this.outlineLevels.SetValue(value);
                this.InvalidateCode();
            }
        }

        /// <summary>
        /// "\l" or not.
        /// </summary>
        [XamlSerializable]
        public bool UseTCLevelsInRange
        {
            get
            {
                return this.useTCLevels;
            }
            set
            {
                if (this.useTCLevels != value)
                {
                    this.useTCLevels = value;
                    this.InvalidateCode();
                }
            }
        }

        /// <summary>
        /// <see cref="FieldArgument"/> argument to "\l"
        /// </summary>
        [XamlSerializable]
        public string TCLevelsInRange
        {
            get
            {
                return this.tcLevels.GetValue();
            }
            set
            {
                if (!this.tcLevels.IsNestedField && this.tcLevels.GetValue() == value)
                {
                    return;
                }

                this.tcLevels.SetValue(value);
                this.InvalidateCode();
            }
        }

        /// <summary>
        /// "\u" or not.
        /// </summary>
        [XamlSerializable]
        public bool UseParagraphsOutlineLevels
        {
            get
            {
                return this.useParagraphsOutlineLevels;
            }
            set
            {
                if (this.useParagraphsOutlineLevels != value)
                {
                    this.useParagraphsOutlineLevels = value;
                    this.InvalidateCode();
                }
            }
        }

        /// <summary>
        /// "\c" or not.
        /// </summary>
        [XamlSerializable]
        public bool IncludeCaptions
        {
            get
            {
                return this.includeCaptions;
            }
            set
            {
                if (this.includeCaptions != value)
                {
                    this.includeCaptions = value;
                    this.InvalidateCode();
                }
            }
        }

        /// <summary>
        /// <see cref="FieldArgument"/> argument to "\c"
        /// </summary>
        [XamlSerializable]
        public string CaptionName
        {
            get
            {
                return this.captionName.GetValue();
            }
            set
            {
                if (!this.captionName.IsNestedField && this.captionName.GetValue() == value)
                {
                    return;
                }

                this.captionName.SetValue(value);
                this.InvalidateCode();
            }
        }

        /// <summary>
        /// "\n" or not.
        /// </summary>
        [XamlSerializable]
        public bool DontShowPageNumbers
        {
            get
            {
                return this.dontShowPageNumbers;
            }
            set
            {
                if (this.dontShowPageNumbers != value)
                {
                    this.dontShowPageNumbers = value;
                    this.InvalidateCode();
                }
            }
        }

        /// <summary>
        /// "\p" or not.
        /// </summary>
        [XamlSerializable]
        public bool AlignPageNumbers
        {
            get
            {
                return this.alignPageNumbers;
            }
            set
            {
                if (this.alignPageNumbers != value)
                {
                    this.alignPageNumbers = value;
                    this.InvalidateCode();
                }
            }
        }

        /// <summary>
        /// <see cref="FieldArgument"/> argument to "\p"
        /// </summary>
        [XamlSerializable]
        public string AlignmentString
        {
            get
            {
                return this.alignmentString.GetValue();
            }
            set
            {
                if (!this.alignmentString.IsNestedField && this.alignmentString.GetValue() == value)
                {
                    return;
                }

                this.alignmentString.SetValue(value);
                this.InvalidateCode();
            }
        }

        #endregion

        #region Constructors and Initializers

        /// <summary>
        /// Creates new instance of the TOC Field.
        /// </summary>
        public TableOfContentsField()
        {
            // The FieldProperty wrappers must exist before any setter, CopyPropertiesFrom or code
            // parsing runs, since all of them dereference these fields. entryInfos is also created
            // here although it is declared further down.
            this.tcEntry = new FieldProperty(this, TCEntryProperty);
            this.outlineLevels = new FieldProperty(this, OutlineLevelsInRangeProperty);
            this.tcLevels = new FieldProperty(this, TCLevelsInRangeProperty);
            this.captionName = new FieldProperty(this, CaptionNameProperty);
            this.alignmentString = new FieldProperty(this, AlignmentStringProperty);
            // Default leader is Dot; a restored state or a copy from another field can replace it
            // later.
            this.TabStopLeader = TabStopLeader.Dot;
            this.paragraphToTc = new Dictionary<Paragraph, string>();
            this.entryInfos = new List<TableOfContentsEntryInfo>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the properties from code.
        /// </summary>
        /// <param name="fieldCodeExpression">The field code expression.</param>
        protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
        {
            // Flags are set through the public setters, which may call InvalidateCode, while
            // arguments go straight to SetValue on the FieldProperty. Each argument is read with
            // the same token as its flag, so for example \o "1-3" yields UseOutlineLevelsInRange
            // true and OutlineLevelsInRange "1-3".
            this.HyperlinkEntries = fieldCodeExpression.ContainsSwitch(TableOfContentsField.HyperlinkEntriesSwitch);

            this.IncludeTCEntries = fieldCodeExpression.ContainsSwitch(TableOfContentsField.IncludeTCEntriesSwitch);
            this.tcEntry.SetValue(fieldCodeExpression.GetSwitchArgument(TableOfContentsField.IncludeTCEntriesSwitch));

            this.UseOutlineLevelsInRange = fieldCodeExpression.ContainsSwitch(TableOfContentsField.UseOutlineLevelsInRangeSwitch);
            this.outlineLevels.SetValue(fieldCodeExpression.GetSwitchArgument(TableOfContentsField.UseOutlineLevelsInRangeSwitch));

            this.UseTCLevelsInRange = fieldCodeExpression.ContainsSwitch(TableOfContentsField.UseTCLevelsInRangeSwitch);
            this.tcLevels.SetValue(fieldCodeExpression.GetSwitchArgument(TableOfContentsField.UseTCLevelsInRangeSwitch));

            this.UseParagraphsOutlineLevels = fieldCodeExpression.ContainsSwitch(TableOfContentsField.UseParagraphsOutlineLevelsSwitch);

            this.IncludeCaptions = fieldCodeExpression.ContainsSwitch(TableOfContentsField.IncludeCaptionsSwitch);
            this.captionName.SetValue(fieldCodeExpression.GetSwitchArgument(TableOfContentsField.IncludeCaptionsSwitch));

            this.DontShowPageNumbers = fieldCodeExpression.ContainsSwitch(TableOfContentsField.DontShowPageNumbersSwitch);

            this.AlignPageNumbers = fieldCodeExpression.ContainsSwitch(TableOfContentsField.AlignPageNumbersSwitch);
            this.alignmentString.SetValue(fieldCodeExpression.GetSwitchArgument(TableOfContentsField.AlignPageNumbersSwitch));
        }

        /// <summary>
        /// Virtual method to be overriden in derived classes which contribute to the building of the code.
        /// </summary>
        protected override void BuildCodeOverride()
        {
            if (this.HyperlinkEntries)
            {
                this.CodeBuilder.AddSwitch(TableOfContentsField.HyperlinkEntriesSwitch);
            }

            if (this.IncludeTCEntries)
            {
                if (!string.IsNullOrEmpty(this.TCEntry))
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.IncludeTCEntriesSwitch, this.tcEntry);
                }
                else
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.IncludeTCEntriesSwitch);
                }
            }

            if (this.UseOutlineLevelsInRange)
            {
                if (!string.IsNullOrEmpty(this.OutlineLevelsInRange))
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.UseOutlineLevelsInRangeSwitch, this.outlineLevels);
                }
                else
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.UseOutlineLevelsInRangeSwitch);
                }
            }

            if (this.UseTCLevelsInRange)
            {
                if (!string.IsNullOrEmpty(this.TCLevelsInRange))
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.UseTCLevelsInRangeSwitch, this.tcLevels);
                }
                else
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.UseTCLevelsInRangeSwitch);
                }
            }

            if (this.UseParagraphsOutlineLevels)
            {
                this.CodeBuilder.AddSwitch(TableOfContentsField.UseParagraphsOutlineLevelsSwitch);
            }

            if (this.IncludeCaptions)
            {
                if (!string.IsNullOrEmpty(this.CaptionName))
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.IncludeCaptionsSwitch, this.captionName);
                }
                else
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.IncludeCaptionsSwitch);
                }
            }

            if (this.DontShowPageNumbers)
            {
                this.CodeBuilder.AddSwitch(TableOfContentsField.DontShowPageNumbersSwitch);
            }

            if (this.AlignPageNumbers)
            {
                if (!string.IsNullOrEmpty(this.AlignmentString))
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.AlignPageNumbersSwitch, this.alignmentString);
                }
                else
                {
                    this.CodeBuilder.AddSwitch(TableOfContentsField.AlignPageNumbersSwitch);
                }
            }
        }

        /// <summary>
        /// Copies the field properties from the specified field.
        /// </summary>
        /// <param name="fromField">The field to copy the properties from.</param>
        /// <exception cref="ArgumentNullException">When <paramref name="fromField"/> is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown when <paramref name="fromField"/> is not of the type of the current field.</exception>
        public override void CopyPropertiesFrom(Field fromField)
        {
            // The base call runs first and does the checks on fromField described above, so the
            // cast that follows only runs for a TableOfContentsField. Flags are copied through the
            // setters, and arguments through FieldProperty.CopyPropertiesFrom instead of the
            // string setters.
            base.CopyPropertiesFrom(fromField);

            TableOfContentsField fromTOCField = (TableOfContentsField)fromField;

            this.HyperlinkEntries = fromTOCField.HyperlinkEntries;
            this.IncludeTCEntries = fromTOCField.IncludeTCEntries;
            this.tcEntry.CopyPropertiesFrom(fromTOCField.tcEntry);
            this.UseOutlineLevelsInRange = fromTOCField.UseOutlineLevelsInRange;
            this.outlineLevels.CopyPropertiesFrom(fromTOCField.outlineLevels);
            this.UseTCLevelsInRange = fromTOCField.UseTCLevelsInRange;
            this.tcLevels.CopyPropertiesFrom(fromTOCField.tcLevels);
            this.UseParagraphsOutlineLevels = fromTOCField.UseParagraphsOutlineLevels;
            this.IncludeCaptions = fromTOCField.IncludeCaptions;
            this.captionName.CopyPropertiesFrom(fromTOCField.captionName);
            this.DontShowPageNumbers = fromTOCField.DontShowPageNumbers;
            this.AlignPageNumbers = fromTOCField.AlignPageNumbers;
            this.alignmentString.CopyPropertiesFrom(fromTOCField.alignmentString);

            this.TabStopLeader = fromTOCField.TabStopLeader;

            // The entry list is replaced rather than merged, so this field afterwards lists
            // exactly the source's entries in the source's order.
            this.entryInfos.Clear();
            this.entryInfos.AddRange(fromTOCField.entryInfos);
        }

        /// <summary>
        /// Creates a new instance of the field.
        /// </summary>
        /// <returns>Returns a new instance of the field</returns>
        public override Field CreateInstance()
        {
            return new TableOfContentsField();
        }

        /// <summary>
        /// Gets the result <see cref="DocumentFragment"/> of the annotation.
        /// </summary>
        /// <returns>Returns the result <see cref="DocumentFragment"/> of the annotation</returns>
        protected override DocumentFragment GetResultFragment()
        {
            // The result is chosen in order: a stored Error text first, then ErrorString when no
            // entries exist, otherwise the built list of entries. Error is set by
            // GetAllParagraphEntries when the range argument of \o or \l cannot be parsed.
            RadDocument resultFragmentDocument = new RadDocument();

            if (!string.IsNullOrEmpty(this.Error))
            {
                return this.CreateFragmentFromText(this.Error);
            }

            if (this.entryInfos.Count == 0)
            {
                return this.CreateFragmentFromText(TableOfContentsField.ErrorString);
            }

            // The caret position of the host document decides whether a line break is inserted
            // first, so the entries start in their own paragraph when the field is placed
            // mid-paragraph.
            if (!TableOfContentsField.IsAtParagraphStart(this.Document.CaretPosition))
            {
                resultFragmentDocument.InsertPublicSubstitute(Environment.NewLine, new StyleDefinition());
            }

            // CreateEntry ends each entry with a line break, which after the last entry would
            // leave an empty paragraph; the counter detects the last entry so that break is
            // deleted. With three entries the delete runs once, when count is 3.
            int count = 1;
            foreach (TableOfContentsEntryInfo entryInfo in this.entryInfos)
            {
                this.CreateEntry(entryInfo, resultFragmentDocument);

                if (count == this.entryInfos.Count)
                {
                    // We need to remove the empty line at the end.
                    resultFragmentDocument.DeletePublicSubstitute(true);
                }

                count++;
            }

            DocumentFragment fragment = new DocumentFragment(resultFragmentDocument);

            return fragment;
        }

        /// <summary>
        /// Empties the list that GetResultFragment renders, so entries can be gathered again from
        /// scratch.
        /// </summary>
        internal void ClearEntryInfos()
        {
            this.entryInfos.Clear();
        }

        /// <summary>
        /// When entry is empty, the entry text is taken from the document content inside the named
        /// bookmark, copied with revisions removed; otherwise the given text is used, as for a TC
        /// field's entry text. The bookmark is looked up in this.Document and must exist there for
        /// the selection to work. The style name comes from GetTocStyleNameEntry, and the tab stop
        /// position is stored unchanged for CreateEntry.
        /// </summary>
        internal void AddTableOfContentsEntryInfo(string bookmarkName, string entry, Paragraph originalDocumentParagraph, double tabStopPosition)
        {
            TableOfContentsEntryInfo tableOfContentsEntryInfo = new TableOfContentsEntryInfo() { BookmarkName = bookmarkName };

            if (string.IsNullOrEmpty(entry))
            {
                BookmarkRangeStart bookmark = this.Document.GetBookmarkByName(bookmarkName);
                Telerik.Windows.Documents.Selection.DocumentSelection selection = new Telerik.Windows.Documents.Selection.DocumentSelection(this.Document);
                selection.SelectAnnotationRange(bookmark);
                DocumentFragment selectedfragment = selection.CopySelectedDocumentElements(true);

                selectedfragment = selectedfragment.CreateFragmentWithoutRevisions();

                tableOfContentsEntryInfo.Text = selectedfragment.GetText();
            }
            else
            {
                tableOfContentsEntryInfo.Text = entry;
            }

            tableOfContentsEntryInfo.StyleName = TableOfContentsField.GetTocStyleNameEntry(this.IncludeCaptions, originalDocumentParagraph, entry);
            tableOfContentsEntryInfo.TabStopPosition = tabStopPosition;
            this.AddTableOfContentsEntryInfo(tableOfContentsEntryInfo);
        }

        internal void AddTableOfContentsEntryInfo(TableOfContentsEntryInfo info)
        {
            this.entryInfos.Add(info);
        }

        /// <summary>
        /// Returns an array copy, so callers that enumerate it are not affected by later Add or
        /// Clear calls on the internal list.
        /// </summary>
        internal IEnumerable<TableOfContentsEntryInfo> GetEntryInfos()
        {
            return this.entryInfos.ToArray();
        }

        private readonly List<TableOfContentsEntryInfo> entryInfos;

        /// <summary>
        /// Builds one entry in resultDocument: the text span, then an optional alignment character
        /// and page reference, all inserted at the result document's caret and finished by a line
        /// break. The caret paragraph is styled and given a right tab stop before the content is
        /// inserted, so each call relies on the previous call having moved the caret into a fresh
        /// paragraph.
        /// </summary>
        private void CreateEntry(TableOfContentsEntryInfo tableOfContentsEntryInfo, RadDocument resultDocument)
        {
            DocumentFragment entryFragment = new DocumentFragment();

            // Step 1: Add the text
            entryFragment.Add(new Span(tableOfContentsEntryInfo.Text));

            // Step 2: Add tabs
            resultDocument.MeasureAndArrangeInDefaultSize();

            // MeasureAndArrangeInDefaultSize runs first so the caret has a layout box; the
            // paragraph it finds is the one the entry is inserted into, so the style and tab stop
            // set here apply to that entry.
            Paragraph paragraph = resultDocument.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;
            paragraph.StyleName = tableOfContentsEntryInfo.StyleName;

            // The right tab stop sits at TabStopPosition, so the tab inserted before the page
            // number pushes the number to that position, with the leader filling the gap.
            paragraph.TabStops.Add(new TabStop(TabStopType.Right, tableOfContentsEntryInfo.TabStopPosition, this.TabStopLeader));

            // Step 3: Add page number
            if (!this.DontShowPageNumbers)
            {
                // Only the first character of AlignmentString is used. For example "..." gives
                // ".", while no \p or an empty argument gives a tab, which jumps to the right tab
                // stop set above.
                string alignmentString = TableOfContentsField.DefaultAlignmentString;
                if (this.AlignPageNumbers && !string.IsNullOrEmpty(this.AlignmentString))
                {
                    alignmentString = this.AlignmentString[0].ToString();
                }

                entryFragment.Add(new Span(alignmentString));

                // The page reference is evaluated against this.Document rather than the result
                // document, because the bookmark it points to lives in the source document. Its
                // current result text is placed as a span between the field start and end, so the
                // page number is visible right away.
                PageReferenceField refFiled = new PageReferenceField();
                refFiled.DisplayMode = FieldDisplayMode.Result;
                refFiled.BookmarkName = tableOfContentsEntryInfo.BookmarkName;
                refFiled.EvaluationContext = new Fields.EvaluationContext(this.Document);

                FieldRangeStart fieldStart = new FieldRangeStart();
                FieldRangeEnd fieldEnd = new FieldRangeEnd();
                // Pairing the markers lets fieldStart.End return this end marker when it is added
                // after the number span.
                fieldEnd.PairWithStart(fieldStart);
                fieldStart.Field = refFiled;

                entryFragment.Add(fieldStart);
                entryFragment.Add(new Span(refFiled.ResultFragment.GetText()));
                entryFragment.Add(fieldStart.End);
            }

            // Every span in the entry, the page number included, gets the hyperlink style, and the
            // whole fragment becomes the content of an anchor hyperlink to the entry's bookmark,
            // so clicking anywhere on the line jumps to the bookmarked text.
            if (this.HyperlinkEntries)
            {
                // Format the fragment as hyperlink.
                foreach (Span span in entryFragment.EnumerateChildrenOfType<Span>())
                {
                    span.StyleName = RadDocumentDefaultStyles.HyperlinkStyleName;
                }

                HyperlinkInfo info = new HyperlinkInfo() { IsAnchor = true, NavigateUri = tableOfContentsEntryInfo.BookmarkName };
                HyperlinkField hyperlinkField = new HyperlinkField(info, entryFragment);
                resultDocument.InsertFieldPublicSubstitute(hyperlinkField, FieldDisplayMode.Result);
            }
            else
            {
                resultDocument.InsertFragmentPublicSubstitute(entryFragment);
            }

            // The line break opens the paragraph for the next entry, and UpdateLayout refreshes
            // the layout so the next CreateEntry finds the caret in that new paragraph.
            resultDocument.InsertPublicSubstitute(Environment.NewLine, new StyleDefinition());
            resultDocument.UpdateLayout();
        }

        /// <summary>
        /// Picks the TOC style in order of precedence: captions mode gives the table-of-figures
        /// style; a heading style maps by its last character, so a heading style ending in "2"
        /// gives TOC level 2; an outline level from 1 to 9 maps directly; otherwise, for a
        /// non-empty entry, the paragraph's first TC field decides. A null result leaves no style
        /// name for the entry.
        /// </summary>
        private static string GetTocStyleNameEntry(bool includeCaptions, Paragraph originalDocumentParagraph, string entry)
        {
            if (includeCaptions)
            {
                // Captions predominate over the other switches in generating the table of contents entries.
                // If the \c switch is also used, Word behaves as if the other switches were not present, but built-in heading styles are present.
                return RadDocumentDefaultStyles.TofStyleName;
            }

            string paragraphStyle = originalDocumentParagraph.StyleName;
            if (FieldsHelperMethods.IsHeadingStyleName(paragraphStyle))
            {
                return RadDocumentDefaultStyles.GetTocStyleNameByIndex(int.Parse(paragraphStyle[paragraphStyle.Length - 1].ToString()));
            }

            // Else, it does not compete with our headings
            if (originalDocumentParagraph.OutlineLevel >= 1 && originalDocumentParagraph.OutlineLevel <= 9)
            {
                return RadDocumentDefaultStyles.GetTocStyleNameByIndex(originalDocumentParagraph.OutlineLevel);
            }

            // Else, it is a TC-Field
            if (!string.IsNullOrEmpty(entry))
            {
                // Only the first TC field in the paragraph is considered. Its level is 1 when it
                // has no \l switch; a \l value that is not an integer, such as "x", gives null
                // instead of a style.
                FieldRangeStart tcField = originalDocumentParagraph.EnumerateChildrenOfType<FieldRangeStart>().Where(frs => frs.Field is TCField).FirstOrDefault();
                if (tcField != null)
                {
                    TCField tcfieldCode = tcField.Field as TCField;
                    if (tcfieldCode != null)
                    {
                        int level = 1;
                        if (tcfieldCode.UseTCLevel)
                        {
                            bool success = int.TryParse(tcfieldCode.TCLevel, out level);
                            if (!success)
                            {
                                // Not a valid TC-Level argument
                                return null;
                            }
                        }

                        return RadDocumentDefaultStyles.GetTocStyleNameByIndex(level);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Compares two paragraphs.
        /// </summary>
        /// <param name="first">The first paragraph.</param>
        /// <param name="second">The second paragraph.</param>
        /// <exception cref="System.ArgumentException">Throws exception when paragraphs are from different documents.</exception>
        /// <returns>Zero if identifiers are equal, -1 if the first is less than the second and 1 otherwise.</returns>
        internal static int CompareParagraphsByPositionInDocument(Paragraph first, Paragraph second)
        {
            // Both paragraphs must share a root document, because positions are compared within
            // one document. The method places a DocumentPosition at the start of each paragraph
            // and returns -1 when the first comes earlier, otherwise 1; List.Sort in
            // GetAllParagraphEntries uses it to put entries in reading order.
            if (first.GetRootDocument() != second.GetRootDocument())
            {
                throw new ArgumentException(@"Paragraphs should belong to the same document");
            }

            RadDocument document = first.GetRootDocument();

            if (first == null)
            {
                if (second == null)
                {
                    return 0;
                }
                
                return -1;
            }
            else if (second == null)
            {
                return 1;
            }

            var docPosition1 = new DocumentPosition(document);
            docPosition1.MoveToStartOfDocumentElement(first);

            var docPosition2 = new DocumentPosition(document);
            docPosition2.MoveToStartOfDocumentElement(second);

            if (docPosition1 < docPosition2)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Turns a level range into the list of levels. An empty argument means 1 to 9. The string
        /// is split on '-', and only the first and last pieces are parsed: "2-4" gives 2, 3, 4; "3"
        /// gives 3; "1-2-5" gives 1 to 5. A non-number, a start below 1, an end above 9 or a start
        /// after the end, such as "5-2", throws InvalidHeadingLevelRangeException, which the public
        /// GetAllParagraphEntries turns into Error.
        /// </summary>
        private int[] ParseRangeString(string rangeString)
        {
            // Default switch: "1-9"
            if (string.IsNullOrEmpty(rangeString))
            {
                return new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            }

            string[] rangeEnds = rangeString.Split('-');

            int first;
            int last;
            bool isValidFirst = int.TryParse(rangeEnds[0].Trim(), out first);
            bool isValidLast = int.TryParse(rangeEnds[rangeEnds.Length - 1].Trim(), out last);

            // Invalid range argument.
            if (!isValidFirst || !isValidLast || first < 1 || last > 9 || first > last)
            {
                throw new InvalidHeadingLevelRangeException("Invaild heading level range.");                
            }

            List<int> range = new List<int>();
            for (int i = first; i <= last; i++)
            {
                range.Add(i);
            }

            return range.ToArray();
        }

        /// <summary>
        /// Decides whether a position is at the very start of its paragraph, treating annotation
        /// markers such as bookmark or field boundaries at the start as if they were not there. The
        /// loop skips leading marker boxes and records each box it steps to. The position counts as
        /// at the start only if paragraphBox.IsFirstBox holds, the current inline box is the first
        /// box, the first non-marker box or one of the recorded boxes, and the offset within the
        /// span is 0.
        /// </summary>
        internal static bool IsAtParagraphStart(DocumentPosition documentPosition)
        {
            ParagraphLayoutBox paragraphBox = documentPosition.GetCurrentParagraphBox();
            LayoutBox currentLayoutBox = documentPosition.GetCurrentInlineBox();
            List<LayoutBox> afterAnnotationLayoutBoxes = new List<LayoutBox>();
            LayoutBox layoutBox = paragraphBox.ChildLayoutBoxes.First;
            while (layoutBox is Layout.AnnotationMarkerLayoutBox)
            {
                layoutBox = DocumentStructureCollection.GetNextSibling(layoutBox);
                afterAnnotationLayoutBoxes.Add(layoutBox);
            }
            
            if (paragraphBox.IsFirstBox && 
                (layoutBox == currentLayoutBox ||
                paragraphBox.ChildLayoutBoxes.First == currentLayoutBox ||
                afterAnnotationLayoutBoxes.Contains(currentLayoutBox)))
            {
                return (documentPosition.GetCurrentPositionInSpan() == 0);
            }

            return false;
        }

        /// <summary>
        /// When pagination information is being saved, nothing is stored and the state stays as it
        /// was. Otherwise a new list is stored, so later changes to entryInfos do not alter the
        /// saved state.
        /// </summary>
        internal override void SaveState(Dictionary<string, object> state, bool savePaginationInformation)
        {
            if (savePaginationInformation)
            {
                return;
            }

            state[EntryInfosKey] = new List<TableOfContentsEntryInfo>(this.entryInfos);
            state[TabStopLeaderKey] = this.TabStopLeader;
        }

        /// <summary>
        /// The entry list is cleared before restoring, so a state without the EntryInfos key leaves
        /// the field with no entries, while a missing TabStopLeader key keeps the current leader.
        /// </summary>
        internal override void RestoreState(Dictionary<string, object> state)
        {
            this.entryInfos.Clear();

            object entryInfosObject;
            if (state.TryGetValue(EntryInfosKey, out entryInfosObject))
            {
                this.entryInfos.AddRange((List<TableOfContentsEntryInfo>)entryInfosObject);
            }

            object tabStopLeaderObject;
            if (state.TryGetValue(TabStopLeaderKey, out tabStopLeaderObject))
            {
                this.TabStopLeader = (TabStopLeader)tabStopLeaderObject;
            }
        }

        /// <summary>
        /// A TOC field's own end marker counts as outside. Otherwise the method asks the root
        /// document for field ranges around the inline whose field is a TOC, passing inclusive
        /// through; an inline with no root document is reported as outside.
        /// </summary>
        internal static bool IsInsideToc(Inline span, bool inclusive = false)
        {
            FieldRangeEnd fieldEnd = span as FieldRangeEnd;
            if (fieldEnd != null && fieldEnd.FieldRangeStart.Field is TableOfContentsField)
            {
                return false;
            }

            RadDocument parent = span.GetRootDocument();
            FieldRangeStart fieldStart = null;
            if (parent != null)
            {
                fieldStart = parent.GetContainingAnnotationRanges<FieldRangeStart>(span, f => f.Field is TableOfContentsField, inclusive).FirstOrDefault();
            }

            return fieldStart != null;
        }

        /// <summary>
        /// Resets Error, then gathers entries from the evaluation document. An invalid \o or \l
        /// range sets Error to InvalidHeadingLevelRangeErrorString and returns an empty list, which
        /// GetResultFragment then shows as the error text.
        /// </summary>
        internal List<Paragraph> GetAllParagraphEntries()
        {
            List<Paragraph> paragraphs = new List<Paragraph>();

            this.Error = null;
            try
            {
                paragraphs = this.GetAllParagraphEntries(this.EvaluationContext.Document);

            }
            catch (InvalidHeadingLevelRangeException)
            {
                this.Error = TableOfContentsField.InvalidHeadingLevelRangeErrorString;
            }

            return paragraphs;
        }

        List<Paragraph> GetAllParagraphEntries(RadDocument document)
        {
            // The heading scan runs when \o is present, or when none of \f, \l or a named \c is
            // present, so a bare TOC field falls back to headings. For example "\c Figure" alone
            // skips this scan, while "\c" without a name still runs it.
            List<Paragraph> paragraphs = new List<Paragraph>();

            // Add Paragraphs with heading styles or with outline level
            if (this.UseOutlineLevelsInRange || (!this.IncludeTCEntries && !this.UseTCLevelsInRange && (!this.IncludeCaptions || (this.IncludeCaptions && string.IsNullOrEmpty(this.CaptionName)))))
            {
                foreach (Paragraph paragraph in document.EnumerateChildrenOfType<Paragraph>())
                {
                    // Exclude empty paragraphs
                    if (paragraph.IsEmpty)
                    {
                        continue;
                    }
                    // The first inline is checked with inclusive set, so paragraphs that form the
                    // result of a TOC field, including its first paragraph, are never taken as
                    // entries.
                    Inline firstInline = paragraph.Children.First.AssociatedDocumentElement as Inline;

                    if (firstInline != null && TableOfContentsField.IsInsideToc(firstInline, true))
                    {
                        // This paragraph is inside a Toc field so it shouldn't be part of the entries
                        continue;
                    }

                    // The range is parsed inside the loop, so an invalid \o argument only throws
                    // once a non-empty paragraph outside a TOC is reached.
                    int[] headingLevelRange = ParseRangeString(this.OutlineLevelsInRange);

                    if (FieldsHelperMethods.IsHeadingStyleName(paragraph.StyleName))
                    {
                        // Chech whether the heading style fits in the specified range
                        if (headingLevelRange.Contains(int.Parse(paragraph.StyleName.Last().ToString())))
                        {
                            paragraphs.Add(paragraph);
                        }
                    }
                    else if (this.UseParagraphsOutlineLevels && 1 <= paragraph.OutlineLevel && paragraph.OutlineLevel <= 9)
                    {
                        if (headingLevelRange.Contains(paragraph.OutlineLevel))
                        {
                            paragraphs.Add(paragraph);
                        }
                    }
                }
            }

            // Add Paragraphs with TC entries
            bool includeTCFields = this.IncludeTCEntries || this.UseTCLevelsInRange;
            // TC fields are scanned when \f or \l is present, and the same loop picks up sequence
            // fields for \c. Fields inside a TOC are skipped so the TOC does not list its own
            // content.
            if (includeTCFields || this.IncludeCaptions)
            {
                foreach (FieldRangeStart fieldStart in document.EnumerateChildrenOfType<FieldRangeStart>())
                {
                    if (TableOfContentsField.IsInsideToc(fieldStart))
                    {
                        continue;
                    }
                    TCField tcField = fieldStart.Field as TCField;
                    if (tcField != null)
                    {
                        if (includeTCFields)
                        {
                            // A TC field matches when its \f identifier equals TCEntry, or when
                            // both are empty; a null and an empty value count as equal here.
                            bool isValid = (tcField.TypeIdentifier == this.TCEntry) || (string.IsNullOrEmpty(tcField.TypeIdentifier) && string.IsNullOrEmpty(this.TCEntry));
                            if (this.UseTCLevelsInRange)
                            {
                                // With \l, the TC field's own \l level must lie in the range. A TC
                                // field without \l counts as level 1, and one whose level is not
                                // an integer is rejected. For example \l "1-2" rejects a TC field
                                // with level 3.
                                int[] tcLevelRange = ParseRangeString(this.TCLevelsInRange);
                                int currentLevel = 0;
                                if (tcField.UseTCLevel)
                                {
                                    bool success = int.TryParse(tcField.TCLevel, out currentLevel);
                                    // Invalid TC-Level and InvalidHeadingLevelRange in \l arg forms the same representation
                                    if (!success)
                                    {
                                        isValid = false;
                                    }
                                }
                                else
                                {
                                    currentLevel = 1;
                                }

                                isValid = isValid && tcLevelRange.Contains(currentLevel);
                            }

                            if (isValid)
                            {
                                // The field's parent paragraph is added without a duplicate check,
                                // and its entry text is recorded in paragraphToTc for building the
                                // entry text later.
                                paragraphs.Add((Paragraph)fieldStart.Parent);
                                this.paragraphToTc[(Paragraph)fieldStart.Parent] = tcField.EntryText;
                            }
                        }
                    }

                    SequentialField sequenceField = fieldStart.Field as SequentialField;
                    if (sequenceField!=null)
                    {
                        // A sequence field counts only when \c names a sequence and its SequenceID
                        // equals that name exactly; the contains check adds its paragraph once,
                        // even if it holds several such fields or was already added.
                        if (this.IncludeCaptions && !string.IsNullOrEmpty(this.CaptionName) && sequenceField.SequenceID == CaptionName)
                        {
                            Paragraph par = (Paragraph)fieldStart.Parent;
                            if (!paragraphs.Contains(par))
                            {
                                paragraphs.Add(par);
                            }
                        }
                    }
                }
            }

            // Heading and field scans append in separate passes, so sorting by document position
            // restores reading order for the final entry list.
            paragraphs.Sort(CompareParagraphsByPositionInDocument);

            return paragraphs;
        }

        #endregion
    }
}
