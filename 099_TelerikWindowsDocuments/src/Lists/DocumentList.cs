/*
 * Tracks which paragraphs of a document belong to one numbered list and computes the item numbers
 * they show. Member paragraphs are kept in two collections: those currently laid out, which take
 * part in numbering, and waiting ones whose first layout box is removed or that have no root
 * document. EnsureParagraphsAreSifted moves paragraphs between the two collections, and
 * EnsureParagraphsAreSorted then orders the laid-out ones by layout position, but only when new
 * ones were appended. Numbering walks that sorted order, keeping a counter per level, adding
 * per-paragraph skips and each level's starting index. The style is held locally until a document
 * is attached, after which it is registered with the document's ListManager and looked up by id.
 * Static helpers copy lists between documents and remap list ids in an element tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Lists
{
    /// <summary>
    /// Represents a document list.
    /// </summary>
    public class DocumentList
    {
        /// <summary>
        /// Paragraphs of this list that are not laid out, because their first layout box is removed
        /// or they have no root document; they are kept out of numbering until
        /// EnsureParagraphsAreSifted promotes them.
        /// </summary>
        List<Paragraph> fakeParagraphs;
        /// <summary>
        /// Laid-out member paragraphs used for numbering; their order matches layout order only
        /// after EnsureParagraphsAreSorted.
        /// </summary>
        List<Paragraph> paragraphs;
        /// <summary>
        /// Set when paragraphs are appended to the laid-out collection, so the next
        /// EnsureParagraphsAreSorted re-sorts it; cleared once sorting is done.
        /// </summary>
        bool areIndexesDirty;
        RadDocument document;
        /// <summary>
        /// Holds the style only while the list has no document; SetDocument registers it with the
        /// ListManager and then clears this field.
        /// </summary>
        ListStyle style;
        /// <summary>
        /// Id used to resolve the style through the document's ListManager; the Style setter treats
        /// -1 as having no registered style to detach from.
        /// </summary>
        int styleId;
        /// <summary>
        /// Per-paragraph offset added to that paragraph's level counter when numbers are computed;
        /// it moves to the next same-level paragraph when its own paragraph is removed.
        /// </summary>
        Dictionary<Paragraph, int> numbersToSkip;

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public int ID { get; internal set; }

        /// <summary>
        /// Gets the paragraphs count.
        /// </summary>
        /// <value>The paragraphs count.</value>
        protected int ParagraphsCount
        {
            get
            {
                // Counts both laid-out and waiting paragraphs, unlike the public ParagraphCount,
                // which counts only laid-out ones.
                return this.paragraphs.Count + this.fakeParagraphs.Count;
            }
        }

        /// <summary>
        /// One-shot flag: the Ensure...MeasureIsInvalidated methods relayout paragraphs only while
        /// it is true and then clear it, so later calls skip the work until it is set to true
        /// again.
        /// </summary>
        internal bool shouldParagraphsMeasureBeInvalidated = true;

        /// <summary>
        /// Gets the style ID.
        /// </summary>
        /// <value>The style ID.</value>
        public int StyleId
        {
            get
            {
                return this.styleId;
            }
        }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        public ListStyle Style
        {
            get
            {
                // Without a document the local field is returned; with one, the style comes from
                // the ListManager by id, because the local field is cleared on attachment.
                return this.Document == null ? this.style : this.Document.ListManager.GetListStyleById(this.styleId);
            }
            set
            {
                // Detaches the Levels handler from the previous style, either the locally held one
                // or the one registered under the current styleId.
                if (this.style != null)
                {
                    this.UnsubscribeFromLevelsEvents(this.style);
                }
                else if (this.styleId != -1 && this.Document != null)
                {
                    ListStyle listStyleById = this.Document.ListManager.GetListStyleById(this.styleId);
                    if (listStyleById != null)
                    {
                        this.UnsubscribeFromLevelsEvents(listStyleById);
                    }
                }

                // The null check runs after unsubscribing, so passing null still detaches the old
                // handler before the exception is thrown.
                if (value == null)
                {
                    throw new System.ArgumentNullException("Style");
                }

                // With no document, the style and its ID are kept locally; with a document, only
                // the id is kept after registration, and the getter resolves it.
                if (this.Document == null)
                {
                    this.style = value;
                    this.styleId = this.style.ID;
                }
                else
                {
                    this.Document.ListManager.RegisterListStyleIfNecessary(value);
                    this.styleId = value.ID;
                    this.EnsureParagraphsMeasureIsInvalidated();
                }

                // Subscribes to ActualStyle, which can be a linked style rather than value itself,
                // so edits to the levels of the resolved style refresh layout.
                this.SusbscribeToLevelsEvents(this.ActualStyle);
            }
        }

        internal void UnsubscribeFromLevelsEvents()
        {
            this.UnsubscribeFromLevelsEvents(this.Style);
        }

        void UnsubscribeFromLevelsEvents(ListStyle style)
        {
            style.Levels.ItemChanged -= this.Levels_ItemChanged;
        }

        void SusbscribeToLevelsEvents(ListStyle style)
        {
            style.Levels.ItemChanged += this.Levels_ItemChanged;
        }

        void Levels_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // Any change to a level invalidates the layout of every laid-out paragraph, since
            // numbering and indents come from the levels.
            this.InvalidateAllParagraphs();
        }

        /// <summary>
        /// Gets the actual linked style of <see cref="ListStyle" />. If the current list style does not have linked <see cref="ListStyle" />, the returned one is the same as current one.
        /// </summary>
        /// <value>The actual style.</value>
        public ListStyle ActualStyle
        {
            get
            {
                // A list without a document has no ListManager to resolve links, so the local
                // style is returned as is.
                if (this.Document == null)
                {
                    return this.style;
                }

                // A style with no NumStyleLink is its own actual style; otherwise the ListManager
                // resolves the style it links to.
                if (string.IsNullOrEmpty(this.Style.NumStyleLink))
                {
                    return this.Style;
                }

                return this.Document.ListManager.GetProperListStyle(this.StyleId);
            }
        }

        /// <summary>
        /// Gets or sets the document.
        /// </summary>
        /// <value>The document.</value>
        public RadDocument Document
        {
            get
            {
                return this.document;
            }
            set
            {
                // Routing through SetDocument means the document can be assigned only once.
                this.SetDocument(value);
            }
        }

        /// <summary>
        /// Gets the first paragraph.
        /// </summary>
        /// <value>The first paragraph.</value>
        public Paragraph FirstParagraph
        {
            get
            {
                // No sorting happens here, so this is the first paragraph in the current order,
                // which matches document order only after EnsureParagraphsAreSorted.
                return this.paragraphs.FirstOrDefault();
            }
        }

        internal bool NewListOnInsert { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentList"/> class.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="document">The document.</param>
        /// <param name="id">The id. If the id is not provided it is generated automatically.</param>
        public DocumentList(ListStyle style, RadDocument document, int? id = null)
        {
            // The ID stays -1 unless an id is passed in.
            this.ID = -1;
            this.fakeParagraphs = new List<Paragraph>();
            this.paragraphs = new List<Paragraph>();
            this.numbersToSkip = new Dictionary<Paragraph, int>();

            if (id.HasValue)
            {
                this.ID = id.Value;
            }

            // Setting styleId first lets the Style setter below find an already registered style
            // with this ID and detach its handler. Setting Document before Style makes the setter
            // register the style with the ListManager instead of keeping it locally.
            this.styleId = style.ID;
            this.Document = document;
            this.Style = style;
        }

        public DocumentList(ListStyle style, RadDocument document, int? id, bool shouldCreateNewDocumentListOnInsert)
            : this(style, document, id)
        {
            // Only adds the NewListOnInsert flag; everything else is done by the main constructor.
            this.NewListOnInsert = shouldCreateNewDocumentListOnInsert;
        }

        /// <summary>
        /// Sets the document. Document can only be set if it is null. This method sets the document without removing or adding paragraphs to document.
        /// </summary>
        /// <param name="newDocument">New document.</param>
        internal void SetDocument(RadDocument newDocument)
        {
            // Assigning a second document throws, so a list cannot move between documents; passing
            // null leaves the list unattached.
            if (this.document != null)
            {
                throw new InvalidOperationException("You can only set the document to lists which don't have one.");
            }

            this.document = newDocument;
            if (this.document != null)
            {
                // Moves a locally held style into the ListManager and keeps only its id; clearing
                // the field makes the Style getter rely on the manager from here on.
                if (this.style != null)
                {
                    this.document.ListManager.RegisterListStyleIfNecessary(this.style);
                    this.styleId = this.style.ID;
                    this.style = null;
                }
                // The list is registered even when no style was held locally.
                this.document.ListManager.RegisterDocumentList(this);
            }
        }

        /// <summary>
        /// Removes and returns the starting paragraph and every laid-out paragraph after it in
        /// sorted order. For example, with [A, B, C, D] and C as the start, it returns [C, D] and
        /// leaves [A, B]. The paragraph must be in the laid-out collection, or an ArgumentException
        /// is thrown.
        /// </summary>
        internal List<Paragraph> ExtractParagraphsToEndOfList(Paragraph startingParagraph)
        {
            if (!this.paragraphs.Contains(startingParagraph))
            {
                throw new ArgumentException("Paragraph should be in the list. (listId = " + this.ID + ")");
            }

            // Sorting sifts first; if this moves startingParagraph into the waiting collection,
            // found stays false and an empty list is returned.
            this.EnsureParagraphsAreSorted();
            List<Paragraph> extractedParagraphs = new List<Paragraph>();
            bool found = false;
            foreach (Paragraph paragraph in this.paragraphs)
            {
                if (paragraph == startingParagraph)
                {
                    found = true;
                }

                if (found)
                {
                    extractedParagraphs.Add(paragraph);
                }
            }

            foreach (Paragraph extractedParagraph in extractedParagraphs)
            {
                this.paragraphs.Remove(extractedParagraph);
            }

            return extractedParagraphs;
        }

        /// <summary>
        /// Returns the nearest laid-out paragraph of this list that comes before the given
        /// paragraph, which need not be a member. It sorts with the document-position comparer
        /// directly, so it does not sift or clear areIndexesDirty.
        /// </summary>
        internal Paragraph GetParagraphBefore(Paragraph paragraph)
        {
            if (this.paragraphs.Count == 0)
            {
                return null;
            }

            this.paragraphs.Sort(TableOfContentsField.CompareParagraphsByPositionInDocument);

            var firstParagraph = this.paragraphs.FirstOrDefault();
            // A comparer result of -1 means the paragraph comes before the first list paragraph,
            // so there is no predecessor, just as when it is the first itself.
            if (TableOfContentsField.CompareParagraphsByPositionInDocument(paragraph, firstParagraph) == -1 || firstParagraph == paragraph)
            {
                return null;
            }

            // Scanning from the end, the first paragraph that the target follows is the closest
            // one before it. For example, with [A, C, E] and target D, E compares as -1, then C
            // compares as 1, so C is returned.
            for (int i = this.paragraphs.Count - 1; i >= 0; i--)
            {
                if (TableOfContentsField.CompareParagraphsByPositionInDocument(paragraph, this.paragraphs[i]) == 1)
                {
                    return this.paragraphs[i];
                }
            }

            return null;
        }

        internal void RemoveNumberSkip(Paragraph paragraph)
        {
            // Removing a key that is absent does nothing, but all paragraphs are still
            // invalidated.
            this.numbersToSkip.Remove(paragraph);
            this.InvalidateAllParagraphs();
        }

        /// <summary>
        /// Finds the nearest earlier paragraph on the same level in the current order and returns
        /// its number on that level, as computed by GetListItemIndexOnAllLevels. If there is no
        /// such paragraph, or the paragraph is not in the list (IndexOf gives -1 and the loop does
        /// not run), it returns 0.
        /// </summary>
        internal int GetMinimumPossibleNumberForParagraph(Paragraph paragraph)
        {
            int index = this.paragraphs.IndexOf(paragraph);

            Paragraph previousParagraph = null;
            for (int i = index - 1; i >= 0; i--)
            {
                if (this.paragraphs[i].ListLevel == paragraph.ListLevel)
                {
                    previousParagraph = this.paragraphs[i];
                    break;
                }
            }

            if (previousParagraph == null)
            {
                return 0;
            }

            int[] listItemIndexOnAllLevels = this.GetListItemIndexOnAllLevels(previousParagraph);
            return listItemIndexOnAllLevels[previousParagraph.ListLevel];
        }

        /// <summary>
        /// Counts earlier paragraphs on the same level in the current order. It ignores starting
        /// indexes, skips and resets from shallower items. For example, with levels [0, 1, 1, 0,
        /// 1], the paragraph at position 4 (level 1) gets 2.
        /// </summary>
        internal int CalculateNumberOfParagraph(Paragraph paragraph)
        {
            int index = this.paragraphs.IndexOf(paragraph);
            int count = 0;

            for (int i = index - 1; i >= 0; i--)
            {
                if (this.paragraphs[i].ListLevel == paragraph.ListLevel)
                {
                    count++;
                }
            }

            return count;
        }

        internal void AddNumberSkip(Paragraph paragraph, int skipWith)
        {
            // A new skip replaces any earlier one. For the first paragraph, the skip also sets its
            // level's starting index to skipWith + 1.
            this.numbersToSkip[paragraph] = skipWith;
            if (this.FirstParagraph == paragraph)
            {
                ListLevelStyle level = this.ActualStyle.Levels[paragraph.ListLevel];
                level.StartingIndexInternal = skipWith + 1;
            }
            this.InvalidateAllParagraphs();
        }

        /// <summary>
        /// Gets the numbers to skip.
        /// </summary>
        /// <returns>The numbers to skip; 0, if no skipping.</returns>
        internal int GetNumberSkip(Paragraph paragraph)
        {
            int numberToSkip = 0;
            // TryGetValue sets the out value to 0 when there is no entry, so paragraphs without a
            // skip return 0.
            this.numbersToSkip.TryGetValue(paragraph, out numberToSkip);
            return numberToSkip;
        }

        void EnsureSubsequentParagraphsMeasureIsInvalidated(int paragraphIndex)
        {
            // Relayouts the paragraphs from paragraphIndex to the end only once, then clears the
            // flag.
            if (this.shouldParagraphsMeasureBeInvalidated)
            {
                for (int i = paragraphIndex; i < this.paragraphs.Count; i++)
                {
                    this.paragraphs[i].InvalidateAssociatedBoxesLayout();
                }

                this.shouldParagraphsMeasureBeInvalidated = false;
            }
        }

        void EnsureParagraphsMeasureIsInvalidated()
        {
            if (this.shouldParagraphsMeasureBeInvalidated)
            {
                this.InvalidateAllParagraphs();
                this.shouldParagraphsMeasureBeInvalidated = false;
            }
        }

        internal void InvalidateAllParagraphs()
        {
            foreach (var p in this.paragraphs)
            {
                p.InvalidateAssociatedBoxesLayout();
            }
        }

        void EnsureListHasDocument()
        {
            // Guards operations that need the document's ListManager or layout.
            if (this.Document == null)
            {
                throw new InvalidOperationException("The list must have a document to perform this operation.");
            }
        }

        internal bool ContainsParagraph(Paragraph par)
        {
            return this.paragraphs.Contains(par);
        }

        private void EnsureParagraphIsInThisList(Paragraph paragraph)
        {
            this.Document.ListManager.GetDocumentListById(paragraph.ListId);
        }

        /// <summary>
        /// Adds a paragraph to the list.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        public void AddParagraph(Paragraph paragraph)
        {
            // Adds the paragraph on the top level, 0.
            this.AddParagraph(paragraph, 0);
        }

        /// <summary>
        /// Adds a paragraph to the list.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        /// <param name="listLevel">The list level.</param>
        public void AddParagraph(Paragraph paragraph, int listLevel)
        {
            // This only sets ListId and ListLevel on the paragraph; it does not touch this list's
            // collections, which AddParagraphInternal fills.
            paragraph.ListId = this.ID;
            paragraph.ListLevel = listLevel;
        }

        /// <summary>
        /// Copies RightIndent from the last waiting paragraph, or else from the last laid-out one,
        /// hooks the paragraph's Removed event and files it into the waiting or laid-out
        /// collection. Adding the same paragraph twice stores it twice and subscribes twice.
        /// </summary>
        internal void AddParagraphInternal(Paragraph paragraph, int listLevel)
        {
            this.EnsureListHasDocument();

            // Levels are limited to 0 through 8 here, whatever the number of levels in the style.
            if (listLevel >= 9)
            {
                throw new ArgumentOutOfRangeException("listLevel", "The list level must be less than the number of levels in the list style.");
            }

            paragraph.GetRootDocument();

            if (this.fakeParagraphs.Count > 0)
            {
                Paragraph lastParagraph = this.fakeParagraphs[this.fakeParagraphs.Count - 1];
                paragraph.RightIndent = lastParagraph.RightIndent;
            }
            else if (this.paragraphs.Count > 0)
            {
                Paragraph lastParagraph = this.paragraphs[this.paragraphs.Count - 1];
                paragraph.RightIndent = lastParagraph.RightIndent;
            }

            // The handler lets the list drop the paragraph when it is removed from the document.
            paragraph.Removed += this.paragraph_Removed;

            if (this.IsParagraphFake(paragraph))
            {
                this.fakeParagraphs.Add(paragraph);
            }
            else
            {
                // New laid-out paragraphs are appended at the end, whatever their position, so the
                // order is marked dirty for the next sort.
                this.paragraphs.Add(paragraph);
                this.EnsureParagraphsMeasureIsInvalidated();
                this.areIndexesDirty = true;
            }
        }

        /// <summary>
        /// Searches forward in the current order for the next paragraph on the same level, without
        /// stopping at shallower items. For example, with [A(0), B(1), C(0)], the result for A is
        /// C. It returns null if the paragraph is absent or has no later match.
        /// </summary>
        internal Paragraph GetNextParagraphOnSameLevel(Paragraph paragraph)
        {
            Paragraph result = null;
            int index = this.paragraphs.IndexOf(paragraph);
            if (index > -1)
            {
                for (int i = index; i < this.paragraphs.Count; i++)
                {
                    if (this.paragraphs[i] != paragraph && this.paragraphs[i].ListLevel == paragraph.ListLevel)
                    {
                        result = this.paragraphs[i];
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For a laid-out paragraph, its skip moves to the next paragraph on the same level before
        /// removal, replacing that paragraph's own skip. For example, if A skips 3 and the next
        /// level-0 paragraph C skips 1, C ends up skipping 3. If there is no next paragraph, the
        /// entry stays in the dictionary. Other paragraphs are removed from the waiting collection,
        /// which does nothing if they are absent.
        /// </summary>
        private void RemoveParagraphInternal(Paragraph paragraph)
        {
            if (this.paragraphs.Contains(paragraph))
            {
                Paragraph next = this.GetNextParagraphOnSameLevel(paragraph);
                if (next != null)
                {
                    if (this.numbersToSkip.ContainsKey(paragraph))
                    {
                        int skipWith = this.numbersToSkip[paragraph];
                        this.numbersToSkip.Remove(paragraph);

                        // Taken together, these branches always leave next with a skip of
                        // skipWith.
                        if (!this.numbersToSkip.ContainsKey(next))
                        {
                            this.numbersToSkip.Add(next, skipWith);
                        }
                        else if (this.numbersToSkip[next] != skipWith)
                        {
                            this.numbersToSkip[next] = skipWith;
                        }
                    }
                }

                this.paragraphs.Remove(paragraph);
                this.EnsureParagraphsMeasureIsInvalidated();
            }
            else
            {
                this.fakeParagraphs.Remove(paragraph);
            }
        }

        private void paragraph_Removed(object sender, EventArgs e)
        {
            Paragraph paragraph = (Paragraph)sender;
            this.RemoveParagraphInternal(paragraph);
            // Unsubscribing after removal means each paragraph is handled once by this list.
            paragraph.Removed -= this.paragraph_Removed;
        }

        /// <summary>
        /// Removes a paragraph from the list.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        /// <param name="removingFromOldList">Whether a paragraph is being removed from an old list. By default (false), the method checks if the paragraph is in the list from which it is being removed.</param>
        public void RemoveParagraph(Paragraph paragraph, bool removingFromOldList = false)
        {
            this.EnsureListHasDocument();

            if (!removingFromOldList)
            {
                // When removingFromOldList is true, the lookup of the paragraph's ListId in the
                // ListManager is skipped.
                this.EnsureParagraphIsInThisList(paragraph);
            }

            this.RemoveParagraphInternal(paragraph);
            paragraph.Removed -= this.paragraph_Removed;
        }

        /// <summary>
        /// Returns the first paragraph, plus each paragraph whose level is deeper than that of the
        /// paragraph just before it in sorted order. For example, levels [0, 1, 1, 0, 1, 2] give
        /// the paragraphs at positions 0, 1, 4 and 5.
        /// </summary>
        internal List<Paragraph> GetFirstParagraphsForLevel()
        {
            this.EnsureParagraphsAreSorted();
            List<Paragraph> answer = new List<Paragraph>();
            int lastLevel = -1;
            for (int i = 0; i < this.paragraphs.Count; i++)
            {
                if (this.paragraphs[i].ListLevel > lastLevel)
                {
                    answer.Add(this.paragraphs[i]);
                }

                lastLevel = this.paragraphs[i].ListLevel;
            }

            return answer;
        }

        internal virtual int GetListItemIndex(Paragraph paragraph)
        {
            int[] listItemIndexOnAllLevels = this.GetListItemIndexOnAllLevels(paragraph);
            return listItemIndexOnAllLevels[paragraph.ListLevel];
        }

        /// <summary>
        /// Walks the sorted paragraphs up to and including the target, keeping one counter per
        /// style level. Going deeper leaves the new level's counter at 0, after the counters below
        /// the previous level are reset. Staying on a level or moving up increments that level's
        /// counter. Skips are added along the way, and each level's StartingIndex is added at the
        /// end. For example, with levels [0, 1, 1], start 1 and no skips, the third paragraph gets
        /// [1, 2, 1, ...].
        /// </summary>
        internal virtual int[] GetListItemIndexOnAllLevels(Paragraph paragraph)
        {
            this.EnsureListHasDocument();
            this.EnsureParagraphsAreSorted();
            int[] answer = new int[this.ActualStyle.Levels.Count];

            int lastLevel = -1;
            foreach (Paragraph currParagraph in this.paragraphs)
            {
                int level = currParagraph.ListLevel;
                // Resets only the levels deeper than the previous paragraph's level, so a
                // shallower level keeps its count across nested items.
                for (int i = lastLevel + 1; i < answer.Length; i++)
                {
                    answer[i] = 0;
                }

                if (level <= lastLevel)
                {
                    answer[level]++;
                }

                int skipWith;
                bool shouldSkip = this.numbersToSkip.TryGetValue(currParagraph, out skipWith);
                if (shouldSkip)
                {
                    answer[currParagraph.ListLevel] += skipWith;
                }

                lastLevel = currParagraph.ListLevel;
                // If the paragraph is not in the list, the walk runs to the end and returns the
                // counters after the last paragraph.
                if (currParagraph == paragraph)
                {
                    break;
                }
            }

            for (int i = 0; i < answer.Length; i++)
            {
                // A level at or beyond Levels.Count would already have failed on the array index
                // above.
                answer[i] += this.ActualStyle.Levels[i].StartingIndex;
            }

            return answer;
        }

        internal virtual int GetAbsoluteListItemIndex(Paragraph paragraph)
        {
            // Returns the zero-based position among the sorted laid-out paragraphs, or -1 if the
            // paragraph is not among them.
            this.EnsureParagraphsAreSorted();
            return this.paragraphs.IndexOf(paragraph);
        }

        bool IsParagraphFake(Paragraph p)
        {
            // A paragraph is waiting when its first layout box is removed or it is no longer under
            // a root document.
            return p.FirstLayoutBox.IsRemoved || p.GetRootDocument() == null;
        }

        /// <summary>
        /// Moves items that have fallen out of layout into the waiting state by parking them, and
        /// promotes waiting paragraphs that are now laid out.
        /// </summary>
        internal void EnsureParagraphsAreSifted()
        {
            // Iterating backwards keeps RemoveAt from shifting entries not yet visited.
            // invalidationIndex ends at the lowest position moved, so every paragraph after it is
            // relaid out, because their numbers may shift.
            int? invalidationIndex = null;
            for (int i = this.paragraphs.Count - 1; i >= 0; i--)
            {
                if (this.IsParagraphFake(this.paragraphs[i]))
                {
                    this.fakeParagraphs.Add(this.paragraphs[i]);
                    this.paragraphs.RemoveAt(i);
                    invalidationIndex = i;
                }
            }

            if (invalidationIndex.HasValue)
            {
                this.EnsureSubsequentParagraphsMeasureIsInvalidated(invalidationIndex.Value);
            }

            // Promoted paragraphs are appended at the end, so the order is marked dirty and the
            // next sort places them.
            for (int j = this.fakeParagraphs.Count - 1; j >= 0; j--)
            {
                Paragraph paragraph = this.fakeParagraphs[j];
                if (!this.IsParagraphFake(paragraph))
                {
                    this.fakeParagraphs.RemoveAt(j);
                    this.paragraphs.Add(paragraph);
                    this.EnsureParagraphsMeasureIsInvalidated();
                    this.areIndexesDirty = true;
                }
            }
        }

        internal void EnsureParagraphsAreSorted()
        {
            this.EnsureParagraphsAreSifted();
            if (!this.areIndexesDirty)
            {
                return;
            }

            // Each hierarchical index is computed once per paragraph rather than inside the
            // comparer. The cast requires each first layout box to be a ParagraphLayoutBox.
            Dictionary<Paragraph, HierarchicalIndex> indexes = new Dictionary<Paragraph, HierarchicalIndex>();
            foreach (Paragraph par in this.paragraphs)
            {
                indexes[par] = HierarchicalIndex.GetHierarhicalIndexInLayoutBoxTree((ParagraphLayoutBox)par.FirstLayoutBox);
            }

            this.paragraphs.Sort((a, b) => indexes[a].CompareTo(indexes[b]));
            this.areIndexesDirty = false;
        }

        private void CheckParagraphAreValid()
        {
            foreach (Paragraph p in this.paragraphs)
            {
            }
        }

        /// <summary>
        /// Increases the left indent.
        /// </summary>
        public void IncreaseLeftIndent()
        {
            // Each step moves every level by 24; DecreaseLeftIndent uses -24.
            this.IncreaseLeftIndent(24d);
        }

        /// <summary>
        /// Decreases the left indent.
        /// </summary>
        public void DecreaseLeftIndent()
        {
            this.IncreaseLeftIndent(-24d);
        }

        /// <summary>
        /// Gets the paragraph count.
        /// </summary>
        /// <value>The paragraph count.</value>
        public int ParagraphCount
        {
            get
            {
                return this.paragraphs.Count;
            }
        }

        /// <summary>
        /// Gets the paragraphs.
        /// </summary>
        /// <value>The paragraphs.</value>
        public IEnumerable<Paragraph> Paragraphs
        {
            get
            {
                // Returns the live internal collection in its current order, which is not sorted
                // here.
                return this.paragraphs;
            }
        }

        /// <summary>
        /// All-or-nothing check: it fails if any level would go below zero. For example, indents 12
        /// and 36 with -24 fail on the first level, so nothing changes.
        /// </summary>
        internal bool CanUpdateLeftIndent(double indent)
        {
            foreach (ListLevelStyle levelStyle in this.ActualStyle.Levels)
            {
                if (levelStyle.Indent + indent < 0)
                {
                    return false;
                }
            }

            return true;
        }

        internal void IncreaseLeftIndent(double indent)
        {
            if (!this.CanUpdateLeftIndent(indent))
            {
                return;
            }

            foreach (ListLevelStyle levelStyle in this.ActualStyle.Levels)
            {
                levelStyle.Indent += indent;
            }

            this.InvalidateAllParagraphs();
        }

        /// <summary>
        /// Changes the indent on all levels of the list to the provided value.
        /// </summary>
        /// <param name="indent">The new indent. Values under zero are ignored. </param>
        public void ChangeLeftIndent(double indent)
        {
            // Unlike IncreaseLeftIndent, this sets every level to the same value and does not
            // invalidate the paragraphs.
            if (indent < 0)
            {
                return;
            }

            foreach (ListLevelStyle levelStyle in this.ActualStyle.Levels)
            {
                levelStyle.Indent = indent;
            }
        }

        /// <summary>
        /// Gets the list containing the current paragraph or paragraph before - depending where selection is started.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static DocumentList GetProperListInfo(RadDocument document)
        {
            Paragraph currentParagraph;

            // Starts from the caret paragraph when nothing is selected, otherwise from the start
            // of the first selection range.
            if (document.Selection.IsEmpty)
            {
                currentParagraph = document.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;
            }
            else
            {
                currentParagraph = document.Selection.Ranges.First.StartPosition.GetCurrentParagraphBox().AssociatedParagraph;
            }

            Paragraph previousParagraph = currentParagraph.PreviousSibling as Paragraph;

            // Skips backwards over empty paragraphs that are not in a list; a non-empty paragraph
            // outside a list ends the backward search without a match.
            while (previousParagraph != null && !previousParagraph.IsInList && previousParagraph.IsEmpty)
            {
                previousParagraph = previousParagraph.PreviousSibling as Paragraph;
            }

            if (previousParagraph != null && previousParagraph.IsInList)
            {
                return document.ListManager.GetDocumentListById(previousParagraph.ListId);
            }

            // Only the immediate next sibling is checked. For example, with [list item, empty,
            // caret, text], the list item's list is returned.
            Paragraph nextParagraph = currentParagraph.NextSibling as Paragraph;

            if (nextParagraph != null && nextParagraph.IsInList)
            {
                return document.ListManager.GetDocumentListById(nextParagraph.ListId);
            }

            return null;
        }

        internal virtual DocumentList CreateListCopy()
        {
            // The copy shares this list's style and document and has no id passed in.
            var result = new DocumentList(this.Style, this.Document);
            // No copying of paragraphs, by design
            return result;
        }

        internal static void CopyExactLists(RadDocument documentFrom, RadDocument documentTo)
        {
            if (documentFrom == null || documentTo == null)
            {
                return;
            }

            // Under the default string comparer, null sorts before empty and empty before any
            // text, so lists without a NumStyleLink are registered first.
            var documentListsOrdered = documentFrom.DocumentLists.OrderBy(kvp => kvp.Value.Style.NumStyleLink); // Bugfix: the following code assumes that all the linked styles will appear after the primary ones

            foreach (var kvp in documentListsOrdered)
            {
                // Lists whose key or list object is already in the target are left alone; the
                // others keep their source id.
                if (!documentTo.DocumentLists.ContainsKey(kvp.Key) && !documentTo.DocumentLists.ContainsValue(kvp.Value))
                {
                    // This creates and registers the list in the document
                    var list = new DocumentList(kvp.Value.Style, documentTo, kvp.Key);
                }
            }
        }

        /// <summary>
        /// This is a lazy iterator: nothing is created until it is enumerated, and each step
        /// creates and registers a new list in documentTo, paired with its source list.
        /// </summary>
        internal static IEnumerable<Tuple<DocumentList, DocumentList>> CopyLists(RadDocument documentFrom, RadDocument documentTo, bool shouldUseDocumentFromStyle)
        {
            if (documentFrom == null || documentTo == null)
            {
                yield break;
            }
            foreach (var kvp in documentFrom.DocumentLists)
            {
                ListStyle listStyle = null;
                var fromListStyle = kvp.Value.Style;
                if (shouldUseDocumentFromStyle)
                {
                    listStyle = new ListStyle(fromListStyle);
                }
                else
                {
                    if (!string.IsNullOrEmpty(fromListStyle.StyleLink)) // Bugfix: when pasting a mixed structure of style-linked lists, try to find the corresponding list in the document (possibly it was already pasted - with the same style link, so we'll use the original list)
                    {
                        // Reuses a style already in use in the target that has the same StyleLink;
                        // otherwise the source style is cloned below.
                        listStyle = documentTo.ListStylesInUse.Values.FirstOrDefault(ls => ls.StyleLink == fromListStyle.StyleLink);
                    }
                    if (listStyle == null)
                    {
                        listStyle = new ListStyle(fromListStyle);
                    }
                }
                var listCopy = new DocumentList(listStyle, documentTo);
                yield return new Tuple<DocumentList, DocumentList>(kvp.Value, listCopy);
            }
        }

        /// <summary>
        /// Recursively remaps ListId depth-first across the whole element tree. Paragraphs whose id
        /// has no mapping keep it, and a paragraph's children are visited too.
        /// </summary>
        internal static void VisitElement(DocumentElement element, Dictionary<int, int> oldListIdsToNew)
        {
            if (element is Paragraph)
            {
                Paragraph paragraph = (Paragraph)element;
                if (oldListIdsToNew.ContainsKey(paragraph.ListId))
                {
                    paragraph.ListId = oldListIdsToNew[paragraph.ListId];
                }
            }

            foreach (DocumentElement child in element.Children)
            {
                VisitElement(child, oldListIdsToNew);
            }
        }
    }
}
