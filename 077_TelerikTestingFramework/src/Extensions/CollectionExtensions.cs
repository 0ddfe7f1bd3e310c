/*
 * Extension methods over arrays, sequences, dictionaries, hash sets, queues, stacks, concurrent
 * dictionaries, name-value collections and cookie collections, plus two helper types.
 * ComparisonToComparer turns a Comparison delegate into a comparer so the OrderBy and ThenBy
 * helpers can pass it to LINQ's comparer overloads. NonGenericDictionaryWrapper exposes a
 * non-generic IDictionary through the generic interface by casting keys and values on each access.
 * Several helpers build on each other: dictionary AddRange goes through Overwrite, AsDictionary
 * goes through AddRange, the name-value ToDictionary goes through AsDictionary, and Except uses
 * Exists. Many methods are iterators, so their null checks and callbacks run only when the result
 * is enumerated.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Collections.Specialized;
using System.Linq;
using System.Collections.ObjectModel;

namespace Telerik.TestingFramework.Extensions
{
    /// <summary>
    /// Implements an extension on a Collection Object
    /// </summary>
    public static class CollectionExtensions
    {
        #region ComparisonToComparer<T>
        /// <summary>
        /// Represents a Comparer&lt;t&gt; class to an Comparison&lt;T&gt; delegate
        /// </summary>
        /// <typeparam name="T">Required by the Comparer&lt;t&gt; class</typeparam>
        public class ComparisonToComparer<T> : Comparer<T>
        {
            /// <summary>
            /// The delegate that every Compare call forwards to, so its sign convention (negative,
            /// zero, positive) becomes the ordering LINQ uses.
            /// </summary>
            private Comparison<T> _comparisonDelegate;
  
            public ComparisonToComparer(Comparison<T> comparisonDelegate)
            {
                _comparisonDelegate = comparisonDelegate;
            }

            public override int Compare(T x, T y)
            {
                return _comparisonDelegate(x, y);
            }
        }
        #endregion

        #region Non-Generic Dictionary Wrapper
        /// <summary>
        /// A live generic view over a non-generic dictionary: reads and writes go straight to the
        /// wrapped instance, and each key and value is cast to TKey or TElement when it is read, so
        /// a stored entry of another type throws an InvalidCastException at that point.
        /// </summary>
        private class NonGenericDictionaryWrapper<TKey, TElement> : IDictionary<TKey, TElement>
        {
            IDictionary _dictionary;

            public NonGenericDictionaryWrapper(IDictionary dictionary)
            {
                _dictionary = dictionary;
            }

            #region IDictionary<TKey,TElement> Members

            public void Add(TKey key, TElement value)
            {
                _dictionary.Add(key, value);
            }

            public bool ContainsKey(TKey key)
            {
                return _dictionary.Contains(key);
            }

            public ICollection<TKey> Keys
            {
                // Keys and Values are copied into a new read-only list on each call, so they are
                // snapshots and do not follow later changes to the wrapped dictionary.
                get { return _dictionary.Keys.Cast<TKey>().AsReadOnly(); }
            }

            /// <summary>
            /// The non-generic Remove returns nothing, so presence is checked first to give the
            /// bool the generic contract asks for; a missing key returns false and leaves the
            /// dictionary unchanged.
            /// </summary>
            public bool Remove(TKey key)
            {
                bool flag = _dictionary.Contains(key);
                if (flag)
                    _dictionary.Remove(key);
                return flag;
            }

            /// <summary>
            /// Two lookups are used, Contains and then the indexer, so a key that is present but
            /// maps to null is still found and the null is cast to TElement rather than being
            /// treated as missing.
            /// </summary>
            public bool TryGetValue(TKey key, out TElement value)
            {
                value = default(TElement);
                if (!_dictionary.Contains(key))
                    return false;
                value = (TElement)_dictionary[key];
                return true;
            }

            public ICollection<TElement> Values
            {
                get { return _dictionary.Values.Cast<TElement>().AsReadOnly(); }
            }

            public TElement this[TKey key]
            {
                get { return (TElement)_dictionary[key]; }
                set { _dictionary[key] = value; }
            }

            #endregion

            #region ICollection<KeyValuePair<TKey,TElement>> Members

            public void Add(KeyValuePair<TKey, TElement> item)
            {
                _dictionary.Add(item.Key, item.Value);
            }

            public void Clear()
            {
                _dictionary.Clear();
            }

            /// <summary>
            /// A pair matches only when the key exists and the stored value equals the given value
            /// under the default equality comparer; key {"a",1} with stored value 2 gives false.
            /// </summary>
            public bool Contains(KeyValuePair<TKey, TElement> item)
            {
                TElement value;
                return TryGetValue(item.Key, out value) && EqualityComparer<TElement>.Default.Equals(value, item.Value);
            }

            /// <summary>
            /// Pairs are written in the wrapped dictionary's key order, starting at arrayIndex and
            /// advancing by one per entry.
            /// </summary>
            public void CopyTo(KeyValuePair<TKey, TElement>[] array, int arrayIndex)
            {
                foreach (var pair in this)
                    array[arrayIndex++] = pair;
            }

            public int Count { get { return _dictionary.Count; } }
            public bool IsReadOnly { get { return true; } }

            /// <summary>
            /// Removes the key only when both key and value match, through Contains and then
            /// Remove(key), so a pair whose value differs leaves the entry in place and returns
            /// false.
            /// </summary>
            public bool Remove(KeyValuePair<TKey, TElement> item)
            {
                return Contains(item) && Remove(item.Key);
            }

            #endregion

            #region IEnumerable<KeyValuePair<TKey,TElement>> Members

            /// <summary>
            /// Each pair is built by reading the key list and then indexing the dictionary again
            /// for its value, with both casts applied per entry.
            /// </summary>
            public IEnumerator<KeyValuePair<TKey, TElement>> GetEnumerator()
            {
                foreach (var key in _dictionary.Keys)
                    yield return new KeyValuePair<TKey, TElement>((TKey)key, (TElement)_dictionary[key]);
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion
        }
        #endregion

        #region AddRange
        /// <summary>
        /// Uses Overwrite rather than Add, so a key that already exists or repeats in values is
        /// replaced; the last value for a key wins and no duplicate-key exception is raised.
        /// </summary>
        public static void AddRange<Tkey, Tvalue>(this IDictionary<Tkey, Tvalue> dict, IEnumerable<KeyValuePair<Tkey, Tvalue>> values)
        {
            foreach (var pair in values)
            {
                dict.Overwrite(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// HashSet.Add ignores items already present, so duplicates in the input or set leave the
        /// set unchanged.
        /// </summary>
        public static void AddRange<T>(this HashSet<T> set, params T[] newItemArray)
        {
            foreach (var item in newItemArray)
                set.Add(item);
        }

        public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> newItems)
        {
            foreach (T item in newItems)
                set.Add(item);
        }

        #endregion

        #region AsDictionary
        /// <summary>
        /// A source that is already a Dictionary is returned as the same instance rather than
        /// copied, so changes to the result change the source; any other sequence is copied into a
        /// new dictionary via AddRange, where a repeated key keeps its last value.
        /// </summary>
        public static Dictionary<TKey, TElement> AsDictionary<TKey, TElement>(this IEnumerable<KeyValuePair<TKey, TElement>> source)
        {
            if (source == null)
                return null;
            if (source is Dictionary<TKey, TElement>)
                return source as Dictionary<TKey, TElement>;
            var dictionary = new Dictionary<TKey, TElement>();
            dictionary.AddRange(source);
            return dictionary;
        }
        #endregion

        #region AsReadOnly
        /// <summary>
        /// Copies the sequence into a new list before wrapping it, so the result does not follow
        /// later changes to source; a null source gives null rather than an empty collection.
        /// </summary>
        public static ReadOnlyCollection<T> AsReadOnly<T>(this IEnumerable<T> source)
        {
            if (source == null)
                return null;
            return new List<T>(source).AsReadOnly();
        }
        #endregion

        #region ChangeKey
        /// <summary>
        /// The value is read before anything else, so a missing old key fails at the indexer before
        /// the new key is checked. Passing the same key for both hits the ContainsKey check and
        /// throws ArgumentException, since that key is in use.
        /// </summary>
        public static void ChangeKey<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey oldKey, TKey newKey)
        {
            var value = source[oldKey];
            if (source.ContainsKey(newKey))
                throw new ArgumentException("The new key argument is already in use.", "newKey");
            source.Remove(oldKey);
            source.Add(newKey, value);
        }
        #endregion

        #region Concat
        /// <summary>
        /// Items come out lazily in order: first all of first, then each sequence in others in
        /// turn; a null first, a null others array or a null entry within it is skipped rather than
        /// throwing.
        /// </summary>
        public static IEnumerable<TSource> Concat<TSource>(this IEnumerable<TSource> first, params IEnumerable<TSource>[] others)
        {
            if (first != null)
            {
                foreach (TSource item in first)
                {
                    yield return item;
                }
            }
            if (others != null)
            {
                foreach (var item in others)
                {
                    if (item != null)
                    {
                        foreach (TSource subItem in item)
                        {
                            yield return subItem;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Null entries are dropped and the rest are unwrapped; with others null or empty, first
        /// itself is returned unchanged. For first {1,2} and others {3,null,4} the result is
        /// 1,2,3,4.
        /// </summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> first, params T?[] others)
            where T : struct
        {
            if (others == null || others.Length == 0)
                return first;
            // The call resolves to the params-of-sequences overload above, with the filtered
            // values passed as its single extra sequence.
            return Concat(first, others.Where(n => n.HasValue).Select(n => n.Value));
        }
        #endregion

        #region ConvertAll
        /// <summary>
        /// The output array has the same length and order as the input, with func applied once per
        /// element; a null array1 throws when its Length is read.
        /// </summary>
        public static T2[] ConvertAll<T1, T2>(this T1[] array1, Func<T1, T2> func)
        {
            T2[] array2 = new T2[array1.Length];
            for (var i = 0; i < array1.Length; i++)
                array2[i] = func(array1[i]);
            return array2;
        }
        #endregion

        #region Copy
        /// <summary>
        /// The initializer calls CookieCollection.Add with the whole source, giving a new
        /// collection that holds the same Cookie objects.
        /// </summary>
        public static CookieCollection Copy(this CookieCollection source)
        {
            if (source == null)
                return null;
            return new CookieCollection() { source };
        }
        #endregion

        #region Dictionary Method Copy
        /// <summary>
        /// The Dictionary constructor copies all entries into a new dictionary with the default key
        /// comparer.
        /// </summary>
        public static Dictionary<TKey, TValue> Copy<TKey, TValue>(this IDictionary<TKey, TValue> source)
        {
            return new Dictionary<TKey, TValue>(source);
        }
        #endregion

        #region Distinct
        /// <summary>
        /// Keeps the first item for each key and drops later ones with an equal key, because
        /// HashSet.Add returns false for a key already seen. For words "ant","bee","ape" keyed by
        /// first letter, the result is "ant","bee".
        /// </summary>
        public static IEnumerable<Tinput> Distinct<Tinput, Tkey>(this IEnumerable<Tinput> source, Func<Tinput, Tkey> func)
        {
            var uniqueKeySet = new HashSet<Tkey>();
            foreach (var value in source)
            {
                var thisKey = func(value);
                if (uniqueKeySet.Add(thisKey))
                    yield return value;
            }
        }
        #endregion

        #region Distinct
        /// <summary>
        /// Each new item is tested against every item already kept, so the cost grows with the
        /// square of the distinct count; the first item of each equivalent group is the one
        /// returned.
        /// </summary>
        public static IEnumerable<TInput> Distinct<TInput>(this IEnumerable<TInput> source, Func<TInput, TInput, bool> func)
        {
            var list = new List<TInput>();
            foreach (var value in source)
            {
                if (list.Exists(oldValue => func(oldValue, value)))
                    continue;
                list.Add(value);
                yield return value;
            }

        }
        #endregion

        #region Duplicated
        /// <summary>
        /// Yields every item after the first one for a key, so an item whose key appears three
        /// times is returned twice; for {1,2,1,3,1} the result is 1,1.
        /// </summary>
        public static IEnumerable<TInput> Duplicated<TInput, TKey>(this IEnumerable<TInput> source, Func<TInput, TKey> func)
        {
            var uniqueKeySet = new HashSet<TKey>();
            foreach (var value in source)
            {
                var thisKey = func(value);
                if (!uniqueKeySet.Add(thisKey))
                    yield return value;
            }
        }
        /// <summary>
        /// Uses the item itself as the key, so duplicates follow the item type's default equality.
        /// </summary>
        public static IEnumerable<TInput> Duplicated<TInput>(this IEnumerable<TInput> source)
        {
            return source.Duplicated(i => i);
        }
        #endregion

        #region EnqueueRange
        /// <summary>
        /// Items are enqueued in source order, so the first source item is dequeued first.
        /// </summary>
        public static void EnqueueRange<T>(this Queue<T> queue, IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                queue.Enqueue(item);
            }
        }
        #endregion

        #region Except
        /// <summary>
        /// Items from source are kept unless func matches them against some forbidden item;
        /// forbidden is enumerated again for each source item, and func receives the forbidden item
        /// first.
        /// </summary>
        public static IEnumerable<TInput> Except<TInput>(this IEnumerable<TInput> source, IEnumerable<TInput> forbidden, Func<TInput, TInput, bool> func)
        {
            foreach (var value in source)
            {
                if (forbidden.Exists(blockedValue => func(blockedValue, value)))
                    continue;
                yield return value;
            }
        }
        #endregion

        #region Exists
        /// <summary>
        /// Stops at the first match, so items after it are never enumerated; an empty sequence
        /// gives false.
        /// </summary>
        public static bool Exists<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
        {
            foreach (T item in enumerable)
            {
                if (predicate(item))
                    return true;
            }
            return false;
        }
        #endregion

        #region FirstOrDefault
        /// <summary>
        /// Should be used for the cases when we are dynamically reflecting and are working with an IEnumerable. 
        /// For all the fluent API there is a System.. library function which handles it.
        /// </summary> 
        /// <typeparam name="T"></typeparam>
        /// <param name="enumerable"></param>
        /// <returns>returns the first value or default </returns>
        public static T FirstOrDefault<T>(this IEnumerable enumerable)
        {
            // Only the first element is moved to, so the rest of the sequence is never read; a
            // first element that is not a T fails at the cast.
            IEnumerator enumerator = enumerable.GetEnumerator();
            if (enumerator.MoveNext())
                return (T)enumerator.Current;
            return default(T);
        }

        /// <summary>
        /// The foreach casts every element it reaches to T, so an element of another type ahead of
        /// the match throws rather than being skipped.
        /// </summary>
        public static T FirstOrDefault<T>(this IEnumerable enumerable, Func<T, bool> predicate)
        {
            foreach (T value in enumerable)
            {
                if (predicate(value))
                    return value;
            }
            return default(T);
        }
        #endregion

        #region FirstOrNull
        /// <summary>
        /// Selects the first item or null (if the collection is empty).
        /// </summary>
        public static T? FirstOrNull<T>(this IEnumerable<T> enumerable)
            where T : struct
        {
            // A null sequence gives null as well as an empty one, so null does not tell the two
            // apart.
            if (enumerable == null)
                return null;
            IEnumerator<T> enumerator = enumerable.GetEnumerator();
            if (!enumerator.MoveNext())
                return null;
            return enumerator.Current;
        }


        /// <summary>
        /// Selects the first element that matches the predicate and returns it - or null if no element matches.
        /// </summary>
        public static T? FirstOrNull<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
            where T : struct
        {
            // The predicate is not called for a null sequence; the result is null both then and
            // when nothing matches.
            if (enumerable != null)
            {
                foreach (T item in enumerable)
                {
                    if (predicate(item))
                        return item;
                }
            }
            return null;
        }
        #endregion

        #region ForEach
        /// <summary>
        /// Each element is cast to T by the foreach, so a non-generic source holding other types
        /// throws at the first such element.
        /// </summary>
        public static void ForEach<T>(this IEnumerable source, Action<T> action)
        {
            foreach (T item in source)
                action(item);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
                action(item);
        }

        /// <summary>
        /// The index passed to action is zero-based and counts every item, in enumeration order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            var index = 0;
            foreach (T item in source)
                action(item, index++);
        }

        /// <summary>
        /// Enumerates the whole sequence and discards every item, which forces a lazy sequence to
        /// run its side effects.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source)
        {
            foreach (T item in source)
                ;
        }
        #endregion

        #region GetValueOrDefault
        /// <summary>
        /// Gets the value for a given key, or the type default if the key has not been added to the dictionary.
        /// </summary>
        public static TValue GetValueOrDefault<Tkey, TValue>(this IDictionary<Tkey, TValue> dict, Tkey key)
        {
            TValue value;
            // TryGetValue avoids the exception the indexer throws for a missing key; a key that is
            // present with a default value returns the same result as a missing key.
            if (!dict.TryGetValue(key, out value))
                return default(TValue);
            return value;
        }
        #endregion

        #region IndexOf
        /// <summary>
        /// Returns the index of the first item matching the condition, or -1 if no item matches the condition.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable enumerable, Func<T, bool> func)
        {
            // Every element reached is cast to T, and the index counts every element before the
            // match, starting at zero.
            var index = 0;
            foreach (T item in enumerable)
            {
                if (func(item))
                    return index;
                index++;
            }
            return -1;
        }
        /// <summary>
        /// For {5,7,9} and a test for 9 the loop returns 2; with no match it runs to the end and
        /// returns -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> enumerable, Func<T, bool> func)
        {
            var index = 0;
            foreach (var item in enumerable)
            {
                if (func(item))
                    return index;
                index++;
            }
            return -1;
        }
        #endregion

        #region IsNullOrEmpty
        public static bool IsNullOrEmpty<TKey, TValue>(this IDictionary<TKey, TValue> dict)
        {
            // Checks Count, so the entries are not enumerated.
            return dict == null || dict.Count == 0;
        }
        public static bool IsNullOrEmpty<T>(this IEnumerable enumerable)
        {
            if (enumerable != null)
            {
                // Only one MoveNext is made, so at most the first element is produced.
                return !enumerable.GetEnumerator().MoveNext();
            }
            return true;
        }
        public static bool IsNullOrEmpty<T>(this Queue<T> queue)
        {
            return queue == null || queue.Count == 0;
        }
        #endregion

        #region LastOrNull
        /// <summary>
        /// The whole sequence is always read, since any later match replaces the earlier one; with
        /// no match the result stays null.
        /// </summary>
        public static T? LastOrNull<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
            where T : struct
        {
            var lastItem = (T?)null;
            foreach (var item in enumerable)
            {
                if (predicate(item))
                    lastItem = item;
            }
            return lastItem;
        }
        #endregion

        #region MaxOrDefault
        /// <summary>
        /// Null items are skipped, and the first non-null item sets the starting maximum even when
        /// its key is lower than default(TKey). A later item replaces it only when its key is
        /// strictly greater, so among equal keys the earliest wins. With no non-null items the
        /// result is default(T).
        /// </summary>
        public static T MaxOrDefault<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : IComparable<TKey>
        {
            var maxItem = default(T);
            var maxKey = default(TKey);
            var found = false;
            if (enumerable != null)
            {
                foreach (var item in enumerable)
                {
                    if (item == null)
                        continue;
                    var key = selector(item);
                    if (!found || (item != null && key.CompareTo(maxKey) > 0))
                    {
                        found = true;
                        maxItem = item;
                        maxKey = key;
                    }
                }
            }
            return maxItem;
        }
        /// <summary>
        /// Calls selector a second time on the winning item to get its key; when no item was found
        /// and T is a reference type, the result is default(TKey).
        /// </summary>
        public static TKey MaxKeyOrDefault<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : IComparable<TKey>
        {
            var item = enumerable.MaxOrDefault(selector);
            if (item != null)
                return selector(item);
            return default(TKey);
        }
        #endregion

        #region MaxOrNull
        public static T? MaxOrNull<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector)
            where T : struct
            where TKey : IComparable<TKey>
        {
            // A null maxItem marks that nothing has been seen, so the first item always wins the
            // first comparison; after that only a strictly greater key replaces it, keeping the
            // earliest of equal keys.
            var maxItem = (T?)null;
            var maxKey = default(TKey);
            if (enumerable != null)
            {
                foreach (var item in enumerable)
                {
                    var key = selector(item);
                    if (!maxItem.HasValue || key.CompareTo(maxKey) > 0)
                    {
                        maxItem = item;
                        maxKey = key;
                    }
                }
            }
            return maxItem;
        }

        /// <summary>
        /// Returns the largest key itself rather than the item; null items are skipped, and the
        /// result is null for a null or empty sequence or one holding only nulls.
        /// </summary>
        public static TKey? MaxKeyOrNull<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector)
            where TKey : struct, IComparable<TKey>
        {
            var maxItem = default(T);
            var maxKey = (TKey?)null;
            if (enumerable != null)
            {
                foreach (var item in enumerable)
                {
                    if (item == null)
                        continue;
                    var key = selector(item);
                    if (!maxKey.HasValue || key.CompareTo(maxKey.Value) > 0)
                    {
                        maxItem = item;
                        maxKey = key;
                    }
                }
            }
            return maxKey;
        }
        #endregion

        #region MinOrDefault
        /// <summary>
        /// Mirror of MaxOrDefault with the comparison reversed: null items are skipped, only a
        /// strictly smaller key replaces the current minimum, and the earliest of equal keys is
        /// kept.
        /// </summary>
        public static T MinOrDefault<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : IComparable<TKey>
        {
            var minItem = default(T);
            var minKey = default(TKey);
            var found = false;
            if (enumerable != null)
            {
                foreach (var item in enumerable)
                {
                    if (item == null)
                        continue;
                    var key = selector(item);
                    if (!found || (item != null && key.CompareTo(minKey) < 0))
                    {
                        found = true;
                        minItem = item;
                        minKey = key;
                    }
                }
            }
            return minItem;
        }
        /// <summary>
        /// Calls selector again on the item MinOrDefault picked; when none was found and T is a
        /// reference type, the result is default(TKey).
        /// </summary>
        public static TKey MinKeyOrDefault<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : IComparable<TKey>
        {
            var item = enumerable.MinOrDefault(selector);
            if (item != null)
                return selector(item);
            return default(TKey);
        }
        #endregion

        #region MinOrNull
        public static T? MinOrNull<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector)
            where T : struct
            where TKey : IComparable<TKey>
        {
            // For items with keys 4,2,2 the second item is returned, since the third key is not
            // strictly smaller.
            var minItem = (T?)null;
            var minKey = default(TKey);
            if (enumerable != null)
            {
                foreach (var item in enumerable)
                {
                    var key = selector(item);
                    if (!minItem.HasValue || key.CompareTo(minKey) < 0)
                    {
                        minItem = item;
                        minKey = key;
                    }
                }
            }
            return minItem;
        }

        /// <summary>
        /// Returns the smallest key rather than its item, or null when no non-null item was seen.
        /// </summary>
        public static TKey? MinKeyOrNull<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector)
            where TKey : struct, IComparable<TKey>
        {
            var minItem = default(T);
            var minKey = (TKey?)null;
            if (enumerable != null)
            {
                foreach (var item in enumerable)
                {
                    if (item == null)
                        continue;
                    var key = selector(item);
                    if (!minKey.HasValue || key.CompareTo(minKey.Value) < 0)
                    {
                        minItem = item;
                        minKey = key;
                    }
                }
            }
            return minKey;
        }
        #endregion

        #region NullToEmpty
        public static IEnumerable<T> NullToEmpty<T>(this IEnumerable<T> source)
        {
            // Lets callers enumerate a possibly null sequence without a separate null check; a
            // non-null source is returned as the same instance.
            return source ?? Enumerable.Empty<T>();
        }
        #endregion

        #region OrderBy
        public static IOrderedEnumerable<T> OrderBy<T>(this IEnumerable<T> source, Comparison<T> comparison)
        {
            // Each item is its own sort key, and the comparison decides the order through the
            // comparer adapter; the sort is stable, so items that compare as zero keep their
            // source order.
            return source.OrderBy<T, T>(input => input, new ComparisonToComparer<T>(comparison));
        }
        public static IOrderedEnumerable<T> OrderBy<T>(this IEnumerable<T> source)
        {
            // Uses the default comparer for T, so T must be comparable for the sort to succeed
            // when it runs.
            return source.OrderBy<T, T>(input => input);
        }
        #endregion

        #region OrderByDescending
        public static IOrderedEnumerable<T> OrderByDescending<T>(this IEnumerable<T> source)
        {
            return source.OrderByDescending<T, T>(input => input);
        }

        /// <summary>
        /// Descending with a custom comparison reverses the delegate's order, so a comparison that
        /// puts 1 before 2 makes 2 come first.
        /// </summary>
        public static IOrderedEnumerable<T> OrderByDescending<T>(this IEnumerable<T> source, Comparison<T> comparison)
        {
            return source.OrderByDescending<T, T>(input => input, new ComparisonToComparer<T>(comparison));
        }
        
        #endregion

        #region Overwrite
        /// <summary>
        /// Replaces the value when the key is present and adds it otherwise, so no duplicate-key
        /// exception is raised; this overload is chosen over the IDictionary one for a Hashtable
        /// receiver.
        /// </summary>
        public static void Overwrite(this Hashtable ht, object key, object value)
        {
            if (ht.ContainsKey(key))
            {
                ht[key] = value;
                return;
            }
            ht.Add(key, value);
        }
        /// <summary>
        /// Same add-or-replace rule through the non-generic Contains check.
        /// </summary>
        public static void Overwrite(this IDictionary dict, object key, object value)
        {
            if (dict.Contains(key))
            {
                dict[key] = value;
                return;
            }
            dict.Add(key, value);
        }
        /// <summary>
        /// Same add-or-replace rule for generic dictionaries; AddRange relies on it to let later
        /// pairs replace earlier ones.
        /// </summary>
        public static void Overwrite<Tkey, Tvalue>(this IDictionary<Tkey, Tvalue> dict, Tkey key, Tvalue value)
        {
            if (dict.ContainsKey(key))
            {
                dict[key] = value;
                return;
            }
            dict.Add(key, value);
        }
        #endregion

        #region PushRange
        /// <summary>
        /// Items are pushed in source order, so the last source item ends on top of the stack.
        /// </summary>
        public static void PushRange<T>(this Stack<T> stack, IEnumerable<T> source)
        {
            foreach (T item in source)
            {
                stack.Push(item);
            }
        }
        #endregion

        #region Remove
        /// <summary>
        /// Pops every item into a temporary stack, drops the first one from the top whose
        /// comparison with value is zero, then pushes the rest back, which restores their original
        /// order. For a stack holding 3,2,3 from top down, removing 3 leaves 2,3 from top down.
        /// Items that compare as zero count as a match even when they are not equal objects.
        /// </summary>
        public static void Remove<T>(this Stack<T> source, T value)
        {
            Func<T, T, int> comparer = Comparer<T>.Default.Compare;
            bool found = false;
            var stack = new Stack<T>();
            while (source.Count > 0)
            {
                var item = source.Pop();
                if (!found)
                {
                    found = 0 == comparer(value, item);
                    if (found)
                        continue;
                }
                stack.Push(item);
            }
            while (stack.Count > 0)
            {
                source.Push(stack.Pop());
            }
        }
        #endregion

        #region RemoveAll
        /// <summary>
        /// Same pop-and-restore pattern as Remove, but every item matching func is dropped; order
        /// among the survivors is kept.
        /// </summary>
        public static void RemoveAll<T>(this Stack<T> source, Func<T, bool> func)
        {
            var stack = new Stack<T>();
            while (source.Count > 0)
            {
                var item = source.Pop();
                if (!func(item))
                    stack.Push(item);
            }
            while (stack.Count > 0)
            {
                source.Push(stack.Pop());
            }
        }
        #endregion

        #region SingleOrNull
        public static T? SingleOrNull<T>(this IEnumerable<T> enumerable)
            where T : struct
        {
            // A null result marks that nothing has been seen yet, so a second item returns null at
            // once.
            var result = (T?) null;
            foreach (var item in enumerable)
            {
                // Null is returned for both an empty sequence and one with more than one item; {7}
                // gives 7, while {} and {7,8} give null.
                if (result.HasValue)
                    return null;
                result = item;
            }
            return result;
        }

        /// <summary>
        /// Only matching items count: {1,4,5} with a test for even numbers gives 4, while {2,4}
        /// gives null as soon as the second match is found.
        /// </summary>
        public static T? SingleOrNull<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
            where T : struct
        {
            var result = (T?) null;
            foreach (var item in enumerable)
            {
                if (predicate(item))
                {
                    if (result.HasValue)
                        return null;
                    result = item;
                }
            }
            return result;
        }
        #endregion

        #region Subarray
        public static T[] Subarray<T>(this T[] source, long lStart = 0, long lLength = -1)
        {
            // A length of -1 means up to the end: length 10 with start 3 gives a length of 7.
            if (lLength == -1)
                lLength = source.Length - lStart;
            // The destination always has the requested length; when that runs past the end of
            // source, only the remaining items are copied and the rest stay default. Length 10,
            // start 8, length 5 gives five slots with two copied and three default.
            var destination = new T[lLength];
            Array.Copy(source, (int)lStart, destination, 0, Math.Min(source.Length - lStart, lLength));
            return destination;
        }
        #endregion

        #region ThenBy
        public static IOrderedEnumerable<T> ThenBy<T>(this IOrderedEnumerable<T> source)
        {
            // Breaks ties left by the earlier ordering with the items' own default comparison.
            return source.ThenBy<T, T>(input => input);
        }

        /// <summary>
        /// Ties from the earlier ordering are broken with the given comparison through the comparer
        /// adapter.
        /// </summary>
        public static IOrderedEnumerable<T> ThenBy<T>(this IOrderedEnumerable<T> source, Comparison<T> comparison)
        {
            return source.ThenBy<T, T>(input => input, new ComparisonToComparer<T>(comparison));
        }
        #endregion

        #region ThenByDescending
        public static IOrderedEnumerable<T> ThenByDescending<T>(this IOrderedEnumerable<T> source)
        {
            // Breaks earlier ties with the default comparison in descending order.
            return source.ThenByDescending<T, T>(input => input);
        }

        /// <summary>
        /// Breaks earlier ties with the given comparison, reversed.
        /// </summary>
        public static IOrderedEnumerable<T> ThenByDescending<T>(this IOrderedEnumerable<T> source, Comparison<T> comparison)
        {
            return source.ThenByDescending<T, T>(input => input, new ComparisonToComparer<T>(comparison));
        }
        #endregion

        #region To Dictionary
        /// <summary>
        /// GetValues returns every value stored under a key as one array, so a key added twice with
        /// "a" and "b" becomes a single pair holding {"a","b"}; entries keep the collection's index
        /// order.
        /// </summary>
        public static KeyValuePair<string, string[]>[] ToKeyValuePairs(this NameValueCollection source)
        {
            var kvp = new KeyValuePair<string, string[]>[source.Count];
            for (var i = 0; i < source.Count; i++)
            {
                kvp[i] = new KeyValuePair<string, string[]>(source.GetKey(i), source.GetValues(i));
            }
            return kvp;
        }
        public static Dictionary<string, string[]> ToDictionary(this NameValueCollection source)
        {
            // Goes through AsDictionary, whose AddRange uses Overwrite, so each key maps to its
            // array of values.
            return source.ToKeyValuePairs().AsDictionary();
        }
        /// <summary>
        /// Builds an independent copy, casting each key and value; an entry of another type throws
        /// InvalidCastException, unlike the wrapper, which fails only when that entry is read.
        /// </summary>
        public static Dictionary<TKey, TElement> ToDictionary<TKey, TElement>(this IDictionary source)
        {
            var dictionary = new Dictionary<TKey, TElement>();
            foreach (object key in source.Keys)
                dictionary.Add((TKey)key, (TElement)source[key]);
            return dictionary;
        }
        /// <summary>
        /// Returns a live view rather than a copy, so writes through the result change source and
        /// later changes to source are visible.
        /// </summary>
        public static IDictionary<TKey, TElement> ToGenericDictionaryWrapper<TKey, TElement>(this IDictionary source)
        {
            return new NonGenericDictionaryWrapper<TKey, TElement>(source);
        }
        #endregion

        #region ToHashSet
        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
        {
            // An existing HashSet is returned as the same instance, so adding to the result also
            // adds to source; other sequences are copied with the default equality comparer,
            // dropping duplicates.
            if (source is HashSet<T>)
                return source as HashSet<T>;
            return new HashSet<T>(source);
        }
        #endregion

        #region ToList
        /// <summary>
        /// Should be used for the cases when we are dynamically reflecting and are working with an IEnumerable. 
        /// For all the fluent API there is a System.. library function (ToList) which handles it).
        /// </summary> 
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns>a list based on the matched types</returns>
        public static List<T> ToList<T>(this IEnumerable source)
        {
            // A List<T> is returned as the same instance; otherwise OfType keeps only elements
            // that are T, so nulls and elements of other types are dropped rather than throwing.
            if (source is List<T>)
                return source as List<T>;
            return Enumerable.ToList(source.OfType<T>());
        }
        #endregion

        #region Remove
        public static bool Add<TKey, TElement>(this ConcurrentDictionary<TKey, TElement> source, TKey key, TElement element)
        {
            // TryAdd returns false when the key is already present instead of throwing, leaving
            // the existing value in place.
            return source.TryAdd(key, element);
        }

        public static bool Remove<TKey, TElement>(this ConcurrentDictionary<TKey, TElement> source, TKey key)
        {
            // The removed value is discarded; the bool only tells whether the key was present and
            // removed.
            TElement value;
            return source.TryRemove(key, out value);
        }
        #endregion

        #region Split
        /// <summary>
        /// Each chunk is a lazy Skip/Take over source, so source is enumerated again for every
        /// chunk checked and again when each chunk is read. For five items and chunk size 2 the
        /// chunks are items 0-1, 2-3 and 4.
        /// </summary>
        public static IEnumerable<IEnumerable<TSource>> Split<TSource>(this IEnumerable<TSource> source, int chunkSize)
        {
            var pos = 0;

            while (source.Skip(pos).Any())
            {
                yield return source.Skip(pos).Take(chunkSize);
                pos += chunkSize;
            }
        }
        #endregion

        /// <summary>
        /// Lazily wraps each value so it can be combined with nullable sequences, for example in
        /// the nullable Concat overload.
        /// </summary>
        public static IEnumerable<T?> ToNullables<T>(this IEnumerable<T> source) where T : struct
        {
            return source.Select(value => (T?)value);
        }

        /// <summary>
        /// Every element is cast to T by the foreach before func sees it, so an element of another
        /// type throws rather than being filtered out, unlike ToList&lt;T&gt;.
        /// </summary>
        public static IEnumerable<T> Where<T>(this IEnumerable source, Func<T, bool> func)
        {
            foreach (T value in source)
            {
                if (func(value))
                    yield return value;
            }
        }
        /// <summary>
        /// A null source yields an empty result rather than throwing, and since this is an iterator
        /// that check runs only when enumeration starts.
        /// </summary>
        public static IEnumerable<T> WithoutNulls<T>(this IEnumerable<T> source) where T : class
        {
            if (source == null)
                yield break;
            foreach (var item in source)
            {
                if (item != null)
                    yield return item;
            }
        }
    }

}
