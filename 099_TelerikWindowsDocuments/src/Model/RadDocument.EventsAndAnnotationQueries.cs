using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Cache;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Utils;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a text document that contains paragraphs, lists, tables , fields, etc.
    /// </summary>
    public partial class RadDocument : DocumentElement, ISupportShouldSerialize, ISupportInitialize, INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// Occurs when the document is clicked.
        /// </summary>
        public event EventHandler<HyperlinkClickedEventArgs> HyperlinkClicked;

        internal void OnHyperlinkClicked(object sender, HyperlinkClickedEventArgs eventArgs)
        {
            EventHandler<HyperlinkClickedEventArgs> handler = this.HyperlinkClicked;
            if (handler != null)
            {
                handler(sender, eventArgs);
            }
        }

        /// <summary>
        /// Occurs when a child element has been added to this document.
        /// </summary>
        public event EventHandler<DocumentElementAddedEventArgs> DocumentElementAdded;

        private void OnDocumentElementAdded(DocumentElement documentElement)
        {
            EventHandler<DocumentElementAddedEventArgs> handler = this.DocumentElementAdded;
            if (handler != null)
            {
                handler(this, new DocumentElementAddedEventArgs(documentElement));
            }
        }

        /// <summary>
        /// The handlers run first, then every descendant element is checked for its styles and
        /// linked to this document. A child document can then resolve styles and state through the
        /// main document.
        /// </summary>
        internal void RaiseDocumentElementAdded(DocumentElement documentElement)
        {
            this.OnDocumentElementAdded(documentElement);

            foreach (DocumentElement child in documentElement.EnumerateChildrenOfType<DocumentElement>())
            {
                this.CheckForNotRegisteredStyles(child);

                ParagraphProperties paragraphProperties = child.Properties as ParagraphProperties;
                if (paragraphProperties != null)
                {
                    // The paragraph-mark properties carry a style of their own and are not
                    // enumerated as elements, so they are updated separately.
                    this.UpdateStyleOfElement(paragraphProperties.ParagraphSymbolProperties);
                }

                IContainChildDocument countChildDocument = child as IContainChildDocument;
                if (countChildDocument != null)
                {
                    countChildDocument.SetMainDocument(this);
                }
            }
        }

        private void CheckForNotRegisteredStyles(DocumentElement documentElement)
        {
            // An element that already holds a style object only needs that style checked for
            // ownership and registration. Name resolution is skipped.
            if (documentElement.Style != null)
            {
                this.EnsureElementStyleInDocument(documentElement.Properties);
                return;
            }

            if (!string.IsNullOrEmpty(documentElement.StyleName))
            {
                // The inner IsNullOrEmpty test always fails here because the outer if has already
                // ruled it out, so the lookup always runs.
                StyleDefinition style = string.IsNullOrEmpty(documentElement.StyleName) ? null : this.StyleRepository.GetValueOrNull(documentElement.StyleName, true);
                System.Nullable<StyleType> elementStyleType = StyleDefinition.GetStyleTypeForElement(documentElement.Properties);
                // A name that matches no style type for this element, or that points to a style of
                // a different type, is dropped rather than bound.
                if (elementStyleType == null || (style != null && elementStyleType.Value != style.Type))
                {
                    documentElement.StyleName = null;
                    return;
                }

                documentElement.Style = style;

                // The name is valid but the style is not in the repository yet. The element is
                // queued so it can be bound once a style with that name is registered.
                if (documentElement.Style == null)
                {
                    this.StyleRepository.RegisterElementWaitingForStyle(documentElement.Properties);
                }
            }
            else
            {
                this.UpdateElementDefaultStyle(documentElement);
            }
        }

        private void EnsureElementStyleInDocument(IElementWithStyle documentElement)
        {
            if (documentElement.Style != null)
            {
                // We must not create a new style since no other element must be bound to other style.
                if (documentElement.Style.Document != null &&
                    this != documentElement.Style.Document)
                {
                    if (this.MainDocument == null ||
                        this.MainDocument != null && this.MainDocument != documentElement.Style.Document)
                    {
                        // Clearing Style can affect StyleName, so the name is saved first and
                        // written back afterwards.
                        string styleName = documentElement.StyleName;
                        documentElement.Style = null;
                        documentElement.StyleName = styleName;

                        return;
                    }
                }

                // Only named styles go into the repository. An unnamed style stays local to the
                // element.
                if (!String.IsNullOrEmpty(documentElement.Style.Name))
                {
                    this.StyleRepository.EnsureStyleRegistered(documentElement.Style);
                }
            }
        }

        private void EnsureContentChangedExecutorInitialized()
        {
            if (this.contentChangedExecutor == null)
            {
                // The executor is created on first use with the interval read at that moment.
                // Changing DocumentContentChangedInterval later does not affect an executor that
                // already exists.
                this.contentChangedExecutor = new DelayedExecution(() => this.OnDocumentContentChanged(), (long)this.DocumentContentChangedInterval.TotalMilliseconds);
            }
        }

        /// <summary>
        /// Occurs when a child element has been removed from this document.
        /// </summary>
        public event EventHandler<DocumentElementRemovedEventArgs> DocumentElementRemoved;

        private void OnDocumentElementRemoved(DocumentElement documentElement)
        {
            EventHandler<DocumentElementRemovedEventArgs> handler = this.DocumentElementRemoved;
            if (handler != null)
            {
                handler(this, new DocumentElementRemovedEventArgs(documentElement));
            }

            foreach (DocumentElement child in documentElement.EnumerateChildrenOfType<DocumentElement>())
            {
                IContainChildDocument countChildDocument = child as IContainChildDocument;
                if (countChildDocument != null)
                {
                    countChildDocument.SetMainDocument(null);
                }
            }
        }

        /// <summary>
        /// The handlers run, child documents are unlinked from this document, and then the removed
        /// element's own style binding is released.
        /// </summary>
        internal void RaiseDocumentElementRemoved(DocumentElement documentElement)
        {
            this.OnDocumentElementRemoved(documentElement);

            if (documentElement.Style != null)
            {
                // The style object belongs to this document. The name is kept, so the element can
                // be bound again by name if it is inserted into another document.
                string styleName = documentElement.StyleName;
                documentElement.Style = null;
                documentElement.StyleName = styleName;
            }
            else if (documentElement.StyleName != null)
            {
                // The element has a name but no style object, so it is still on the repository's
                // waiting list and must come off it. Otherwise the repository would keep pointing
                // at an element that was removed.
                this.StyleRepository.UnregisterElementWaitingForStyle(documentElement.Properties);
            }
        }

        /// <summary>
        /// Occurs when a merge field is converted to a <see cref="string"/> value to be inserted back into the document instead of it.
        /// </summary>
        public event EventHandler<MergeFieldToStringConvertingEventArgs> MergeFieldToStringConverting;

        /// <summary>
        /// Raises the <see cref="MergeFieldToStringConverting"/> event.
        /// </summary>
        /// <param name="e">The <see cref="MergeFieldToStringConvertingEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnMergeFieldToStringConverting(MergeFieldToStringConvertingEventArgs e)
        {
            EventHandler<MergeFieldToStringConvertingEventArgs> handler = this.MergeFieldToStringConverting;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Occurs when a picture with URI source needs to resolve its stream content.
        /// </summary>
        public event EventHandler<StreamFromUriResolvingEventArgs> StreamFromUriResolving;

        /// <summary>
        /// Raises the <see cref="StreamFromUriResolving"/> event.
        /// </summary>
        /// <param name="e">The <see cref="StreamFromUriResolvingEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnStreamFromUriResolving(StreamFromUriResolvingEventArgs e)
        {
            EventHandler<StreamFromUriResolvingEventArgs> handler = this.StreamFromUriResolving;

            if (handler != null)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// Occurs when a user is authenticated in order to open a permission range.
        /// </summary>
        public event EventHandler<UserAuthenticationRequestEventArgs> UserAuthenticationRequest;

        /// <summary>
        /// Raises the <see cref="UserAuthenticationRequest"/> event.
        /// </summary>
        /// <param name="e">The <see cref="UserAuthenticationRequestEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnUserAuthenticationRequest(UserAuthenticationRequestEventArgs e)
        {
            EventHandler<UserAuthenticationRequestEventArgs> handler = this.UserAuthenticationRequest;

            if(handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="ProtectionSettings"/> property changed.
        /// </summary>
        public event EventHandler ProtectionSettingsChanged;

        /// <summary>
        /// Called when the <see cref="ProtectionSettings"/> property changed.
        /// </summary>
        protected virtual void OnProtectionSettingsChanged()
        {
            // Undo history is cleared whenever protection changes, so operations recorded under
            // the old permissions cannot be replayed.
            this.History.Clear();

            this.InvalidatePermissions();

            EventHandler handler = this.ProtectionSettingsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when the document needs the current user's information.
        /// </summary>
        public event EventHandler<RequestCurrentUserInfoEventArgs> RequestCurrentUserInfo;

        /// <summary>
        /// Raises the <see cref="RequestCurrentUserInfo"/> event.
        /// </summary>
        /// <param name="e">The <see cref="RequestCurrentUserInfoEventArgs"/> instance containing the event data.</param>
        protected virtual void OnRequestCurrentUserInfo(RequestCurrentUserInfoEventArgs e)
        {
            var handler = this.RequestCurrentUserInfo;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region ISupportShouldSerialize implementation

        /// <summary>
        /// Empty documents are not serialized.
        /// </summary>
        bool ISupportShouldSerialize.ShouldSerialize()
        {
            return !this.IsEmpty;
        }

        #endregion

        #region ISupportInitialize implementation

        void ISupportInitialize.BeginInit()
        {
            this.BeginInitialization();
        }

        /// <summary>
        /// The caption definitions, styles, lists and variables are rebuilt before the annotation
        /// ranges are paired. Initialization ends only after all of these are consistent.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            this.RebuildCaptionDefinitions(this);
            this.RebuildStyleRepository(this);
            this.RebuildListsData(this);
            this.RebuildDocumentVariables(this);

            this.PairAnnotationRanges();

            this.EndInitialization();
        }

        #endregion

        #region DocumentElement implementation

        /// <summary>
        /// Any measure invalidation also drops the annotation and revision caches, so range queries
        /// rebuild from the current content.
        /// </summary>
        internal override void OnInvalidateMeasure()
        {
            base.OnInvalidateMeasure();
            this.cache.Invalidate();
            InvalidateRevisionsCache();
        }

        #endregion

        /// <summary>
        /// The order matters. Child indexes must be current before ranges are paired, and the
        /// pairing must be done before the cache tree is rebuilt. The bookmarks cache reads markers
        /// from that rebuilt cache.
        /// </summary>
        internal void UpdateGlobalProperties()
        {
            this.UpdateChildIndexes();
            this.PairAnnotationRanges();
            this.cache.RebuildTree();
            this.UpdateBookmarksCache();
        }

        private void UpdateBookmarksCache()
        {
            this.bookmarksCache.Clear();
            foreach (BookmarkRangeStart bookmarkRangeStart in this.cache.GetAnnotationMarkersOfType<BookmarkRangeStart>())
            {
                // When bookmark names repeat, the first start marker in cache order wins and later
                // ones are ignored.
                if (!this.bookmarksCache.ContainsKey(bookmarkRangeStart.Name))
                {
                    this.bookmarksCache.Add(bookmarkRangeStart.Name, bookmarkRangeStart);
                }
            }
        }

        internal bool UpdateNotesCacheAfterMeasure()
        {
            return this.notesCache.Update();
        }

        #region Annotations

        internal void PairAnnotationRanges()
        {
            PairAnnotationRanges(this.cache.GetAnnotationMarkersOfType<AnnotationRangeMarkerBase>());
        }

        /// <summary>
        /// Gets all annotation range starts that contain the specified inline.
        /// </summary>
        /// <typeparam name="TRangeStart">Type of AnnotationRangeStart to search for.</typeparam>
        /// <param name="inline">Inline that belongs to the corresponding range.</param>
        /// <param name="filter">A function that returns whether the range should be considered.</param>
        /// <param name="inclusive">Controls whether inlines that are range start or range end should be considered. Such inline will be considered ONLY if <code>inclusive</code> is true.</param>
        /// <returns>IEnumerable where TRangeStart : AnnotationRangeStart</returns>
        public IEnumerable<TRangeStart> GetContainingAnnotationRanges<TRangeStart>(Inline inline, Predicate<TRangeStart> filter, bool inclusive = false) where TRangeStart : AnnotationRangeStart
        {
            Guard.ThrowExceptionIfNull(inline, "inline");

            // The query uses this document's cache, so an inline from another document, or from a
            // detached tree, is rejected.
            if (inline.GetRootDocument() != this)
            {
                throw new InvalidOperationException("inline does not belong to this document.");
            }

            var elements = this.cache.GetContainingAnnotationRanges<TRangeStart>(inline, inclusive);

            var result = new List<TRangeStart>();
            foreach (var element in elements)
            {
                // A null filter accepts every range.
                if (filter == null || filter(element))
                {
                    result.Add(element);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets all annotation range starts that contain the specified inline.
        /// </summary>
        /// <typeparam name="TRangeStart">Type of AnnotationRangeStart to search for.</typeparam>
        /// <param name="inline">Inline that belongs to the corresponding range.</param>
        /// <param name="inclusive">Controls whether inlines that are range start or range end should be considered. Such inline will be considered ONLY if <code>inclusive</code> is true.</param>
        /// <returns>IEnumerable where TRangeStart : AnnotationRangeStart</returns>
        public IEnumerable<TRangeStart> GetContainingAnnotationRanges<TRangeStart>(Inline inline, bool inclusive = false) where TRangeStart : AnnotationRangeStart
        {
            return this.GetContainingAnnotationRanges<TRangeStart>(inline, null, inclusive);
        }

        /// <summary>
        /// Gets all annotation range starts that contain the specified range.
        /// </summary>
        /// <typeparam name="TRangeStart">Type of AnnotationRangeStart to search for.</typeparam>
        /// <param name="start">The start index of the specified range.</param>
        /// <param name="end">The end index of the specified range.</param>
        /// <returns>IEnumerable where TRangeStart : AnnotationRangeStart</returns>
        public IEnumerable<TRangeStart> GetContainingAnnotationRanges<TRangeStart>(HierarchicalIndex start, HierarchicalIndex end) where TRangeStart : AnnotationRangeStart
        {
            return this.cache.GetContainingAnnotationRanges<TRangeStart>(start, end);
        }

        /// <summary>
        /// Checks if the specified inline is in a any range that matches the specified filter.
        /// </summary>
        /// <typeparam name="TRangeStart">Type of AnnotationRangeStart to search for.</typeparam>
        /// <param name="inline">The inline to check.</param>
        /// <param name="filter">The filter to apply to the ranges.</param>
        /// <param name="inclusive">Controls whether inlines that are range start or range end should be considered.</param>
        /// <returns>True or false.</returns>
        public bool IsInAnnotationRange<TRangeStart>(Inline inline, Predicate<TRangeStart> filter, bool inclusive = false) where TRangeStart : AnnotationRangeStart
        {
            var ranges = this.GetContainingAnnotationRanges<TRangeStart>(inline, filter, inclusive);
            return ranges.Any();
        }

        /// <summary>
        /// Checks if the specified inline is at least in one range of the specified type.
        /// </summary>
        /// <typeparam name="TRangeStart">Type of AnnotationRangeStart to search for.</typeparam>
        /// <param name="inline">The inline to check.</param>
        /// <param name="inclusive">Controls whether inlines that are range start or range end should be considered.</param>
        /// <returns>True or false.</returns>
        public bool IsInAnnotationRange<TRangeStart>(Inline inline, bool inclusive = false) where TRangeStart : AnnotationRangeStart
        {
            return this.IsInAnnotationRange<TRangeStart>(inline, null, inclusive);
        }

        internal T GetCurrentRevisionRange<T>(Inline inline, bool inclusive) where T : RevisionRangeStart
        {
            var ranges = this.GetContainingAnnotationRanges<T>(inline, inclusive);
            return ranges.FirstOrDefault();
        }

        internal T GetCurrentRevisionRangeInBlockContainer<T>(Inline inline, bool inclusive) where T : RevisionRangeStart
        {
            // Only revision ranges whose start marker sits in the same block container as the
            // inline are accepted. Both inlines must have a parent and a grandparent.
            Predicate<T> sameContainer = (otherInline) =>
            {
                return otherInline.Parent.Parent == inline.Parent.Parent;
            };

            var ranges = this.GetContainingAnnotationRanges(inline, sameContainer, inclusive);
            return ranges.FirstOrDefault();
        }

        internal bool IsInHyperlink(Inline inline)
        {
            Guard.ThrowExceptionIfNull(inline, "inline");

            return this.IsInAnnotationRange<HyperlinkRangeStart>(inline);
        }

        /// <summary>
        /// The query is inclusive, so the comment's own start and end markers count as inside the
        /// comment.
        /// </summary>
        internal bool IsInComment(Inline inline)
        {
            return this.IsInAnnotationRange<CommentRangeStart>(inline, true);
        }

        internal bool IsInNonEditableRange(Inline inline)
        {
            var ranges = this.GetContainingAnnotationRanges<AnnotationRangeStart>(inline, rangeStart =>
            {
                return !rangeStart.IsRangeEditable;
            }).ToList();

            if (ranges.Count > 0)
            {
                return true;
            }
            
            // No non-editable range holds the inline strictly inside it, so the query is repeated
            // with markers included. This catches an inline that is itself the start or end marker
            // of a non-editable range.
            var exclusiveRanges = this.GetContainingAnnotationRanges<AnnotationRangeStart>(inline, rangeStart =>
            {
                return !rangeStart.IsRangeEditable;
            }, true).ToList();

            if (exclusiveRanges.Count == 0)
            {
                return false;
            }

            // Taking the non-inclusive matches away from the inclusive ones leaves the ranges that
            // the inline only bounds as their start or end marker. Single() assumes there is
            // exactly one such range and throws if there are none or several.
            AnnotationRangeStart specificRange = exclusiveRanges.Except(ranges).Single();

            AnnotationRangeStart inlineAsStart = inline as AnnotationRangeStart;
            if (inlineAsStart != null && inlineAsStart == specificRange)
            {
                // On the start marker, the answer follows the marker's own SkipPositionBefore
                // flag.
                return inlineAsStart.SkipPositionBefore;
            }

            AnnotationRangeEnd inlineAsEnd = inline as AnnotationRangeEnd;
            if (inlineAsEnd != null && inlineAsEnd == specificRange.End)
            {
                // On the end marker the flag is inverted, so the two boundaries of the same range
                // are judged in opposite directions.
                return !inlineAsEnd.SkipPositionBefore;
            }

            return false;
        }

        internal bool ContainsNonEditableRange(HierarchicalIndex start, HierarchicalIndex end)
        {
            return this.GetContainingAnnotationRanges<AnnotationRangeStart>(start, end).Any(rangeStart => { return !rangeStart.IsRangeEditable; });
        }

        internal IEnumerable<AnnotationRangeStart> GetContainingNonDeletableRanges(HierarchicalIndex start, HierarchicalIndex end)
        {
            return this.GetContainingAnnotationRanges<AnnotationRangeStart>(start, end).Where(rangeStart => { return !rangeStart.IsRangeDeletable; });
        }

        internal IEnumerable<AnnotationRangeStart> GetContainingNonDeletableRanges(Inline inline)
        {
            return this.GetContainingAnnotationRanges<AnnotationRangeStart>(inline).Where(rangeStart => { return !rangeStart.IsRangeDeletable; });
        }

        internal bool IsInMergeField(Inline inline)
        {
            return this.IsInAnnotationRange<FieldRangeStart>(inline, f => f.Field is MergeField);
        }

        internal bool IsInAnyField(Inline inline, bool inclusive = false)
        {
            return this.IsInAnnotationRange<FieldRangeStart>(inline, f => f.Field != null, inclusive);
        }

        internal bool ShouldColorizePermissions(Inline inline)
        {
            // While protection is enforced, highlighting depends on whether the user may edit the
            // inline. Otherwise any permission range that strictly contains the inline is
            // highlighted.
            if (this.ProtectionSettings.Enforce)
            {
                return this.IsInEditablePermissionRange(inline);
            }
            else
            {
                return this.IsInAnnotationRange<PermissionRangeStart>(inline, false);
            }
        }

        internal Color GetPermissionRegionColor(Inline inline)
        {
            if (this.ProtectionSettings.Enforce)
            {
                return DocumentDefaultSettings.PERMISSION_RANGE_ENFORCED_COLOR;
            }

            // With no containing range, the color stays transparent. With several ranges, their
            // colors are blended in cache order, the first range's color being the base.
            Color color = Colors.Transparent;

            var isFirst = true;
            foreach (var range in this.cache.GetContainingAnnotationRanges<PermissionRangeStart>(inline, true))
            {
                if (isFirst)
                {
                    color = range.Info.Color;
                    isFirst = false;
                }
                else
                {
                    color = color.BlendWith(range.Info.Color);
                }
            }

            return color;
        }

        internal bool IsInEditablePermissionRange(Inline inline)
        {
            // Unless protection is both enabled and enforced, everything counts as editable.
            if (!this.ProtectionSettings.EnableDocumentProtection ||
                !this.ProtectionSettings.Enforce)
            {
                return true;
            }

            // UserAuthenticationRequest is raised once for each containing permission range until
            // one of them authenticates. Handlers therefore decide editability on every call.
            bool isInEditableRange = this.IsInAnnotationRange<PermissionRangeStart>(inline, rangeStart =>
            {
                UserAuthenticationRequestEventArgs e = new UserAuthenticationRequestEventArgs(rangeStart.Info);
                this.OnUserAuthenticationRequest(e);
                return e.IsAuthenticated;
            }, true);

            return isInEditableRange;
        }

        internal FieldRangeStartBase GetFieldStart(Inline inline)
        {
            // The last range in cache order is taken, which is treated as the innermost field that
            // contains the inline.
            foreach (var fieldRangeStart in this.cache.GetContainingAnnotationRanges<FieldRangeStartBase>(inline).Reverse())
            {
                return fieldRangeStart;
            }

            return null;
        }

        /// <summary>
        /// Gets the AnnotationMarkers stored in the annotationIndex.
        /// </summary>
        /// <typeparam name="T">Type of AnnotationMarkerBase.</typeparam>
        /// <returns>IEnumerable where T : AnnotationMarkerBase.</returns>
        public IEnumerable<T> GetAnnotationMarkersOfType<T>() where T : AnnotationMarkerBase
        {
            return this.cache.GetAnnotationMarkersOfType<T>();
        }

        /// <summary>
        /// Determines whether this document contains at least one <see cref="AnnotationMarkerBase"/> of the specified type.
        /// </summary>
        /// <typeparam name="T">The specified type.</typeparam>
        /// <returns>
        /// <c>true</c> if this document contains at least one <see cref="AnnotationMarkerBase"/> of the specified type; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsAnnotationMarkersOfType<T>() where T : AnnotationMarkerBase
        {
            return this.cache.ContainsAnnotationMarkersOfType<T>();
        }

        #endregion

        #region Line Breaking

        /// <summary>
        /// A custom rule is used only if one exists for the current language. Otherwise the
        /// built-in rule is taken for that language and strictness.
        /// </summary>
        internal LineBreakingRule GetLineBreakingRule(LineBreakingRuleType lineBreakingRuleType)
        {
            LineBreakingRule lineBreakingRule = this.GetCustomLineBreakingRule(lineBreakingRuleType);

            if (lineBreakingRule == null)
            {
                lineBreakingRule = DefaultLineBreakingRules.GetLineBreakingRule(this.LineBreakingRuleLanguage, lineBreakingRuleType, this.IsStrictLineBreakingRuleEnabled);
            }

            return lineBreakingRule;
        }

        /// <summary>
        /// Gets the line breaking rule that is custom defined; otherwise; null;
        /// </summary>
        /// <param name="lineBreakingRuleType">Type of the line breaking rule.</param>
        /// <returns></returns>
        private LineBreakingRule GetCustomLineBreakingRule(LineBreakingRuleType lineBreakingRuleType)
        {
            switch (lineBreakingRuleType)
            {
                case LineBreakingRuleType.NoLineBreaksBefore:
                    if (this.RuleIsMatchingDocumentLanguage(this.NoLineBreaksBeforeRule))
                    {
                        return this.NoLineBreaksBeforeRule;
                    }

                    break;
                case LineBreakingRuleType.NoLineBreaksAfter:
                    if (this.RuleIsMatchingDocumentLanguage(this.NoLineBreaksAfterRule))
                    {
                        return this.NoLineBreaksAfterRule;
                    }

                    break;
                // Overflow rules are never custom, so they always fall back to the defaults.
                case LineBreakingRuleType.OverflowRule:
                    break;
                default:
                    throw new NotSupportedException("Unsupported line breaking characters rule type.");
            }

            return null;
        }

        /// <summary>
        /// A custom rule written for a different language is ignored rather than applied.
        /// </summary>
        private bool RuleIsMatchingDocumentLanguage(LineBreakingRule rule)
        {
            return rule != null &&
                rule.Language == this.LineBreakingRuleLanguage;
        }

        private void InvalidateAllParagraphsLayout()
        {
            foreach (Paragraph paragraph in this.EnumerateChildrenOfType<Paragraph>())
            {
                paragraph.InvalidateAssociatedBoxesLayout();
            }
        }

        #endregion
    }
}
