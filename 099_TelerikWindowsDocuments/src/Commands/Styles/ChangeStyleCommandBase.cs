namespace Telerik.Windows.Documents.Commands.Styles
{
    using System;
    using System.Collections.Generic;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Revisions;
    using Telerik.Windows.Documents.Model.Styles;

    /// <summary>
    /// Base for undoable style commands that remember per-element old values keyed by hierarchical
    /// index. Under change tracking it also keeps and restores paragraph revision info.
    /// </summary>
    internal abstract class ChangeStyleCommandBase<TContext, TPropertyValue> : UndoableDocumentCommandBase<TContext>
        where TContext : ChangeStyleCommandBaseContext<TPropertyValue>
    {
        /// <summary>
        /// This currently supports only <see cref="Paragraph"/> elements, because they are the only elements we track 
        /// the <see cref="RevisionInfo"/> for.
        /// </summary>
        protected void PreserveOldRevisionInfos<TElement>(IEnumerable<TElement> elements, TContext context) 
            where TElement : DocumentElement
        {
            // A fresh dictionary on every call, so a re-executed command never keeps revision
            // infos from an earlier run.
            context.IndexToOldRevisionInfos = new Dictionary<HierarchicalIndex, RevisionInfo>();
            foreach (TElement element in elements)
            {
                // Elements without revisions get no entry, and undo later reads a missing entry as
                // "clear the revision info".
                if (element.Properties.HasRevisions)
                {
                    // use the start of the element to avoid issues when parent or child elements are removed
                    // (for example merging paragraphs)
                    HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0);
                    // Later duplicates at the same index overwrite earlier entries; the last
                    // element wins.
                    context.IndexToOldRevisionInfos[index] = element.Properties.RevisionInfo;
                }
            }
        }

        /// <summary>
        /// This currently supports only <see cref="Paragraph"/> and <see cref="TableRow"/> elements, because they are 
        /// the only elements we track the <see cref="RevisionInfo"/> for.
        /// </summary>
        protected void SaveOriginalProperties<TElement>(IEnumerable<TElement> elements, RevisionInfo revisionInfo) 
            where TElement : DocumentElement
        {
            // Each element receives its own deep copy, so no two elements ever share one
            // RevisionInfo instance.
            foreach (TElement element in elements)
            {
                // Set a copy of the RevisionInfo for each element, because we need to reset the values after returning 
                // there may be issues if we set the same RevisionInfo as well as issues if we set the RevisionInfo of
                // a merged element.
                element.SaveOriginalProperties(revisionInfo.CreateDeepCopy());
            }
        }

        /// <summary>
        /// This currently supports only <see cref="Paragraph"/> and <see cref="TableRow"/> elements, because they are 
        /// the only elements we track the <see cref="RevisionInfo"/> for.
        /// 
        /// Call this method only after calling <see cref="SaveOriginalProperties{TElement}(IEnumerable{TElement}, Telerik.Windows.Documents.Model.Revisions.RevisionInfo)"/>.
        /// </summary>
        protected void ClearRedunandTrackedChanges<TElement>(IEnumerable<TElement> elements) 
            where TElement : DocumentElement
        {
            foreach (TElement element in elements)
            {
                // This runs after the style change, so elements whose change cancelled out lose
                // their now-empty tracked change.
                if (element.Properties.ShouldClearRevisionInfo())
                {
                    element.ClearRevisionInfo();
                }
            }
        }

        /// <summary>
        /// This currently supports only <see cref="Paragraph"/> elements, because they are the only elements we track 
        /// the <see cref="RevisionInfo"/> for.
        /// </summary>
        protected void UndoTrackChanges<TElement>(IEnumerable<TElement> elements, TContext context) 
            where TElement : DocumentElement
        {
            foreach (TElement element in elements)
            {
                // use the start of the element to avoid issues when parent or child elements are removed
                // (for example merging paragraphs)
                HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0);

                RevisionInfo oldRevisionInfo = null;
                // Undo must run against the same structure as execute, because the key is
                // recomputed from the element's current first layout box.
                if (context.IndexToOldRevisionInfos.TryGetValue(index, out oldRevisionInfo))
                {
                    element.Properties.RevisionInfo = oldRevisionInfo;
                }
                else
                {
                    // No entry means the element had no revisions before execute, so any revision
                    // info added since is removed.
                    element.ClearRevisionInfo();
                }
            }
        }

        /// <summary>
        /// This currently supports only <see cref="Paragraph"/> elements, because they are the only elements we track 
        /// the <see cref="RevisionInfo"/> for.
        /// </summary>
        protected void RestoreClearedRevisionInfos<TElement>(IEnumerable<TElement> elements, TContext context) 
            where TElement : DocumentElement
        {
            foreach (TElement element in elements)
            {
                // use the start of the element to avoid issues when parent or child elements are removed
                // (for example merging paragraphs)
                HierarchicalIndex index = HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0);

                RevisionInfo oldRevisionInfo = null;
                // Only elements that lost their revisions during execute are restored here;
                // elements that still have revisions are left for UndoTrackChanges.
                if (context.IndexToOldRevisionInfos.TryGetValue(index, out oldRevisionInfo) && !element.Properties.HasRevisions)
                {
                    // use SavedOriginalPropertiesMethod() instead of Element.RevisionInfo = ... 
                    // copy the value in order to avoid action when the elements are merged
                    element.Properties.SaveOriginalProperties(oldRevisionInfo.CreateDeepCopy());
                }
            }
        }

        /// <summary>
        /// A null box means the value was not local before, so clearing restores inheritance
        /// instead of pinning an inherited value as local.
        /// </summary>
        protected void SetPropertyValue<TElement>(
            TElement element,
            ValueBox<TPropertyValue> valueBox,
            IStylePropertyDefinition propDefinition,
            Action<TElement, TPropertyValue> setter)
            where TElement : DocumentElement
        {
            if (valueBox == null)
            {
                element.ClearValue(propDefinition);
            }
            else
            {
                setter.Invoke(element, valueBox.Value);
            }
        }

        protected ValueBox<TPropertyValue> GetPropertyValue<TElement>(
            TElement element,
            IStylePropertyDefinition propDefinition,
            Func<TElement, TPropertyValue> getter)
            where TElement : DocumentElement
        {
            // With no property definition the value source cannot be checked, so the current value
            // is always captured.
            if (propDefinition == null)
            {
                return new ValueBox<TPropertyValue>(getter(element));
            }
            else
            {
                bool isLocalValue = element.GetPropertyValueSource(propDefinition) == RadValueSource.Local;
                if (isLocalValue)
                {
                    return new ValueBox<TPropertyValue>(getter(element));
                }
                else
                {
                    // Null marks "not set locally"; SetPropertyValue turns this back into
                    // ClearValue on undo.
                    return null;
                }
            }
        }
    }
}
