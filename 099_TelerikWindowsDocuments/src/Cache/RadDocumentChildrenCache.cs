/*
 * Collects annotation markers from every paragraph under the owning element into per-type lists.
 * It also indexes each annotation range that has an end in an interval tree keyed by hierarchical
 * layout indexes. Rebuild walks the element tree and copies each paragraph's own cache;
 * RebuildTree then turns the cached range starts into intervals. The query methods call
 * EnsureValid before they read the tree or the caches, then filter the tree's hits to the
 * requested start type. A per-type yes/no dictionary lets queries return at once when no marker of
 * that type exists, and Clear empties it together with the base caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Cache.IntervalTree;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Cache
{
    internal class RadDocumentChildrenCache : DocumentElementChildrenCacheBase
    {
        /// <summary>
        /// The constructor creates this tree empty, and RebuildTree replaces the whole tree rather
        /// than editing it in place.
        /// </summary>
        private IntervalTree<AnnotationRangeInterval<AnnotationRangeStart>, HierarchicalIndexStruct> intervalTree;

        public RadDocumentChildrenCache(DocumentElement owner)
            : base(owner)
        {
            this.intervalTree = new IntervalTree<AnnotationRangeInterval<AnnotationRangeStart>, HierarchicalIndexStruct>();
        }

        /// <summary>
        /// Returns the range starts of type T whose intervals contain the position of the inline's
        /// first layout box. The inclusive flag only switches the stab mode from Contains to
        /// ContainsStartAndEnd. Results keep the order in which the tree yields them.
        /// </summary>
        public IEnumerable<T> GetContainingAnnotationRanges<T>(Inline inline, bool inclusive = false)
            where T : AnnotationRangeStart
        {
            LinkedList<T> result = new LinkedList<T>();
            // If no marker of type T exists, the method returns the empty list without reading the
            // inline's layout box or querying the tree.
            if (!this.ContainsAnnotationMarkersOfType<T>())
            {
                return result;
            }

            this.EnsureValid();

            // The stab point is the hierarchical index of the inline's first layout box at offset
            // 0, wrapped in HierarchicalIndexStruct, which is the point type the tree compares.
            HierarchicalIndex hierarchicalIndex = HierarchicalIndex.GetHierarchicalIndexByBox(inline.FirstLayoutBox, 0);
            HierarchicalIndexStruct hierarchicalIndexStruct = new HierarchicalIndexStruct() { Index = hierarchicalIndex };
            StabMode stabMode;
            if (inclusive)
            {
                stabMode = StabMode.ContainsStartAndEnd;
            }
            else
            {
                stabMode = StabMode.Contains;
            }

            foreach (var item in this.intervalTree.Get(hierarchicalIndexStruct, stabMode))
            {
                // The tree holds range starts of every annotation type, so the cast drops every
                // hit that is not a T.
                T casted = item.AnnotationStart as T;
                if (casted != null)
                {
                    result.AddLast(casted);
                }
            }

            return result;
        }

        /// <summary>
        /// Converts both inlines to the indexes of their first layout boxes at offset 0 and
        /// delegates to the index-based overload.
        /// </summary>
        public IEnumerable<T> GetContainingAnnotationRanges<T>(Inline start, Inline end)
            where T : AnnotationRangeStart
        {
            if (!this.ContainsAnnotationMarkersOfType<T>())
            {
                return new LinkedList<T>();
            }

            HierarchicalIndex startIndex = HierarchicalIndex.GetHierarchicalIndexByBox(start.FirstLayoutBox, 0);
            HierarchicalIndex endIndex = HierarchicalIndex.GetHierarchicalIndexByBox(end.FirstLayoutBox, 0);

            return this.GetContainingAnnotationRanges<T>(startIndex, endIndex);
        }

        /// <summary>
        /// Returns the range starts of type T that the tree reports for the query range from start
        /// to end. Unlike the inline overloads, this one does not check
        /// ContainsAnnotationMarkersOfType first, so it always queries the tree.
        /// </summary>
        public IEnumerable<T> GetContainingAnnotationRanges<T>(HierarchicalIndex start, HierarchicalIndex end)
            where T : AnnotationRangeStart
        {
            //// we use the hierarchical indexes to be able to query the interval tree, because the indexes
            //// contain a special comparer which we need, in order to determine the order of the intervals.
            this.EnsureValid();

            HierarchicalIndexStruct hierarchicalIndexStructStart = new HierarchicalIndexStruct() { Index = start };
            HierarchicalIndexStruct hierarchicalIndexStructEnd = new HierarchicalIndexStruct() { Index = end };

            List<T> result = new List<T>();
            foreach (var item in this.intervalTree.Get(hierarchicalIndexStructStart, hierarchicalIndexStructEnd))
            {
                T casted = item.AnnotationStart as T;
                if (casted != null)
                {
                    result.Add(casted);
                }
            }

            return result;
        }

        /// <summary>
        /// The order matters: RebuildTree reads the AnnotationMarkerBase list, which Rebuild(Owner)
        /// fills, so the caches must be filled before the tree is built.
        /// </summary>
        protected override void Rebuild()
        {
            this.Rebuild(this.Owner);
            this.RebuildTree();
        }

        /// <summary>
        /// Only markers that are AnnotationRangeStart with a non-null End become intervals. A start
        /// without an end, or any other marker kind, is left out of the tree but stays in the
        /// marker cache.
        /// </summary>
        internal void RebuildTree()
        {
            List<AnnotationRangeInterval<AnnotationRangeStart>> intervals = new List<AnnotationRangeInterval<AnnotationRangeStart>>();

            IList<DocumentElement> annotationMarkers = this.GetCacheOfType(typeof(AnnotationMarkerBase));
            foreach (var documentElement in annotationMarkers)
            {
                AnnotationRangeStart annotationRangeStart = documentElement as AnnotationRangeStart;
                if (annotationRangeStart != null && annotationRangeStart.End != null)
                {
                    AnnotationRangeInterval<AnnotationRangeStart> interval = new AnnotationRangeInterval<AnnotationRangeStart>(annotationRangeStart);
                    intervals.Add(interval);
                }
            }
            this.intervalTree = new IntervalTree<AnnotationRangeInterval<AnnotationRangeStart>, HierarchicalIndexStruct>(intervals);
        }

        /// <summary>
        /// The recursion stops at paragraphs and appends each paragraph's per-type lists to this
        /// cache; it never descends into a paragraph's children. Other elements recurse into all
        /// their children, so paragraphs are gathered in document-tree order. Each paragraph's
        /// cache is validated before it is read.
        /// </summary>
        private void Rebuild(DocumentElement documentElement)
        {
            Paragraph paragraph = documentElement as Paragraph;
            if (paragraph != null)
            {
                foreach (Type type in this.GetTypesToCache())
                {
                    paragraph.Cache.EnsureValid();
                    this.GetCacheOfType(type).AddRange(paragraph.Cache.GetCacheOfType(type));
                }

                return;
            }

            foreach (var item in documentElement.Children)
            {
                this.Rebuild(item);
            }
        }

        /// <summary>
        /// Remembers the per-type answer of ContainsAnnotationMarkersOfType. It stays null until
        /// the first query and is emptied by Clear.
        /// </summary>
        private Dictionary<Type, bool> containsAnnotationMarkersOfTypeCache;

        /// <summary>
        /// Determines whether there is at least one annotation marker from the specified <typeparamref name="T"/>.
        /// </summary>
        public bool ContainsAnnotationMarkersOfType<T>()
            where T : AnnotationMarkerBase
        {
            this.EnsureValid();

            if (this.containsAnnotationMarkersOfTypeCache == null)
            {
                this.containsAnnotationMarkersOfTypeCache = new Dictionary<Type, bool>();
            }

            bool returnValue;
            // Once a type has been answered, later calls return the stored value without scanning
            // the marker list.
            if (this.containsAnnotationMarkersOfTypeCache.TryGetValue(typeof(T), out returnValue))
            {
                return returnValue;
            }

            var annotationMarkers = this.GetCacheOfType(typeof(AnnotationMarkerBase));

            // The scan stops at the first match; for example, with 50 markers and the first T at
            // position 2, only two elements are checked.
            foreach (var documentElement in annotationMarkers)
            {
                T marker = documentElement as T;

                if (marker != null)
                {
                    this.containsAnnotationMarkersOfTypeCache[typeof(T)] = true;
                    return true;
                }
            }

            this.containsAnnotationMarkersOfTypeCache[typeof(T)] = false;
            return false;
        }

        /// <summary>
        /// Dropping the remembered answers together with the base caches keeps them from describing
        /// marker lists that no longer exist.
        /// </summary>
        protected override void Clear()
        {
            base.Clear();

            if (this.containsAnnotationMarkersOfTypeCache != null)
            {
                this.containsAnnotationMarkersOfTypeCache.Clear();
            }
        }
    }
}
