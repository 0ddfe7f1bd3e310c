/*
 * Extension methods for the standard collection types add bulk insertion, null-tolerant
 * conversions, lookups that return null or default instead of throwing, key-based de-duplication,
 * min/max by selector and in-place stack removal. Many of the sequence methods run lazily through
 * yield or LINQ, so no work happens until the caller enumerates, and it happens again on each
 * enumeration. Several helpers build on one another: the dictionary AddRange writes through
 * Overwrite, AsDictionary goes through AddRange, the NameValueCollection ToDictionary goes through
 * ToKeyValuePairs and AsDictionary, and the Max/MinKeyOrDefault methods go through
 * Max/MinOrDefault. The Comparison-based ordering overloads wrap the delegate in the nested
 * ComparisonToComparer. ToGenericDictionaryWrapper returns a nested adapter that casts a
 * non-generic IDictionary's keys and values when they are read.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Net;

namespace Telerik.TestingFramework.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Writes each pair through Overwrite rather than Add, so a key already in the dictionary
        /// or repeated in values takes the last value instead of throwing; pairs (a,1),(a,2) leave
        /// a mapped to 2.
        /// </summary>
        public static void AddRange<Tkey, Tvalue>(this IDictionary<Tkey, Tvalue> dict, IEnumerable<KeyValuePair<Tkey, Tvalue>> values)
        {
            foreach (KeyValuePair<Tkey, Tvalue> pair in values)
            {
                dict.Overwrite(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Adds the items to the collection, in order.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> newItems)
        {
            // Uses the collection's own Add, so duplicate handling and ordering follow the target
            // type.
            foreach (T item in newItems)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// This method adds the given items to the HashSet.
        /// </summary>
        public static void AddRange<T>(this HashSet<T> set, params T[] newItemArray)
        {
            // HashSet.Add returns false for an item already present, so duplicates are skipped
            // silently rather than throwing.
            foreach (T t in newItemArray)
            {
                set.Add(t);
            }            
        }

        /// <summary>
        /// This method adds the given items to the HashSet.
        /// </summary>
        public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> newItems)
        {
            foreach (T t in newItems)
            {
                set.Add(t);
            }
        }

        /// <summary>
        /// Returns null for a null source. Returns the same instance, not a copy, when the source
        /// already is a Dictionary, so changes made through the result reach the caller's
        /// dictionary.
        /// </summary>
        public static Dictionary<TKey, TElement> AsDictionary<TKey, TElement>(this IEnumerable<KeyValuePair<TKey, TElement>> source)
        {
            if (source == null)
            {
                return null;
            }
            if (source is Dictionary<TKey, TElement>)
            {
                return source as Dictionary<TKey, TElement>;
            }

            // A new dictionary uses the default key comparer, and AddRange lets a later pair with
            // a repeated key overwrite an earlier one.
            Dictionary<TKey, TElement> dict = new Dictionary<TKey, TElement>();
            dict.AddRange(source);
            return dict;
        }

        /// <summary>
        /// Copies the items into a new List before wrapping it, so later changes to the source are
        /// not seen through the returned view; null gives null.
        /// </summary>
        public static ReadOnlyCollection<T> AsReadOnly<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                return null;
            }
            return (new List<T>(source)).AsReadOnly();
        }

        public static void ChangeKey<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey oldKey, TKey newKey)
        {
            // The indexer read comes first, so an absent oldKey fails here before the dictionary
            // is touched.
            TValue value = source[oldKey];

            // Passing the same key as oldKey and newKey also lands here, because that key is still
            // present at this point.
            if (source.ContainsKey(newKey))
            {
                throw new ArgumentException("The new key argument is already in use.", "newKey");
            }

            // Remove and Add run only after both checks pass, so the entry is never lost halfway
            // through.
            source.Remove(oldKey);
            source.Add(newKey, value);
        }

        /// <summary>
        /// Lazily yields first, then each of the others in argument order. A null entry in others
        /// is skipped, but a null first fails once enumeration starts.
        /// </summary>
        public static IEnumerable<TSource> Concat<TSource>(this IEnumerable<TSource> first, params IEnumerable<TSource>[] others)
        {
            foreach (TSource item in first)
            {
                yield return item;
            }

            foreach (IEnumerable<TSource> other in others)
            {
                if (other != null)
                {
                    foreach (TSource otherItem in other)
                    {
                        yield return otherItem;
                    }
                }
            }
        }

        /// <summary>
        /// Nullable values in others are unwrapped and nulls dropped: first {1,2} with others (3,
        /// null, 4) yields 1,2,3,4. With no others the original sequence instance is returned.
        /// </summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> first, params T?[] others) where T : struct
        {
            if (others == null || others.Length == 0)
            {
                return first;
            }

            // The one-element array matches the params IEnumerable<TSource>[] overload above, so
            // the filtered values are appended after first.
            return Concat(first, new IEnumerable<T>[] { others.Where(n => n.HasValue).Select(n => n.Value) });
        }

        /// <summary>
        /// Builds a new array of the same length and fills it index by index, so order is kept and
        /// an empty array gives an empty array.
        /// </summary>
        public static T2[] ConvertAll<T1, T2>(this T1[] array1, Func<T1, T2> func)
        {
            T2[] converted = new T2[array1.Length];

            for (int i = 0; i < array1.Length; i++)
            {
                converted[i] = func.Invoke(array1[i]);
            }

            return converted;
        }

        /// <summary>
        /// This method returns a copy of a given CookieCollection object.
        /// </summary>
        /// <param name="source">CookieCollection</param>
        /// <returns>copy of a given CookieCollection object</returns>
        public static CookieCollection Copy(this CookieCollection source)
        {
            if (source == null)
            {
                return null;
            }

            // The result is a new collection, so adding or removing cookies on it does not change
            // which cookies the source holds.
            CookieCollection cookieCollection = new CookieCollection();
            cookieCollection.Add(source);

            return cookieCollection;
        }

        public static Dictionary<TKey, TValue> Copy<TKey, TValue>(this IDictionary<TKey, TValue> source)
        {
            // The copy uses the default comparer for TKey, whatever comparer the source was built
            // with.
            return new Dictionary<TKey, TValue>(source);
        }

        /// <summary>
        /// Keeps the first item for each key the selector gives, lazily and in source order; by
        /// length, "a","bb","c" yields "a","bb".
        /// </summary>
        public static IEnumerable<Tinput> Distinct<Tinput, Tkey>(this IEnumerable<Tinput> source, Func<Tinput, Tkey> func)
        {
            HashSet<Tkey> uniqueKeySet = new HashSet<Tkey>();

            foreach (Tinput inputValue in source)
            {
                Tkey keyToTest = func.Invoke(inputValue);
                // HashSet.Add returns false for a key already seen, which is what drops later
                // items with that key.
                if (uniqueKeySet.Add(keyToTest))
                {
                    yield return inputValue;
                }
            }
        }        

        /// <summary>
        /// Compares each new item with every item already yielded by calling func(kept, candidate),
        /// so the cost grows with the square of the count and argument order matters for a
        /// one-sided test.
        /// </summary>
        public static IEnumerable<TInput> Distinct<TInput>(this IEnumerable<TInput> source, Func<TInput, TInput, bool> func)
        {            
            List<TInput> inputItemsNoLongerValid = new List<TInput>();
            using (IEnumerator<TInput> iterator = source.GetEnumerator())
            {
                while (iterator.MoveNext())
                {
                    var value = iterator.Current;
                    // List.Exists takes a Predicate, so the anonymous method binds to the List
                    // instance method rather than the Exists extension below.
                    if (!inputItemsNoLongerValid.Exists(delegate(TInput oldValue) { return func.Invoke(oldValue, value); }))
                    {
                        yield return value;
                        // The item is recorded only after the caller resumes the iterator, so
                        // later items are compared with it from then on.
                        inputItemsNoLongerValid.Add(value);
                    }
                }
            }
        }

        /// <summary>
        /// Yields each item whose key has already been seen, so a key occurring n times yields n-1
        /// items; {1,2,1,1} gives 1,1.
        /// </summary>
        public static IEnumerable<TInput> Duplicated<TInput, TKey>(this IEnumerable<TInput> source, Func<TInput, TKey> func)
        {
            HashSet<TKey> uniqueKeySet = new HashSet<TKey>();

            foreach (TInput inputValue in source)
            {
                TKey keyToTest = func.Invoke(inputValue);
                if (!uniqueKeySet.Add(keyToTest))
                {
                    yield return inputValue;
                }
            }
        }

        /// <summary>
        /// Uses each item as its own key, with the default equality of TInput.
        /// </summary>
        public static IEnumerable<TInput> Duplicated<TInput>(this IEnumerable<TInput> source)
        {
            return Duplicated<TInput, TInput>(source, i => i);
        }

        //shortcut method for adding an entire collection of items all at once to a queue.
        public static void EnqueueRange<T>(this Queue<T> queue, IEnumerable<T> source)
        {
            foreach (T value in source)
            {
                queue.Enqueue(value);
            }
        }

        /// <summary>
        /// Keeps each source item for which func(blocked, value) is false for every item in
        /// forbidden. forbidden is scanned again for every source item, so it should be a sequence
        /// that can be enumerated more than once.
        /// </summary>
        public static IEnumerable<TInput> Except<TInput>(this IEnumerable<TInput> source, IEnumerable<TInput> forbidden, Func<TInput, TInput, bool> func)
        {
            using (IEnumerator<TInput> iterator = source.GetEnumerator())
            {
                while (iterator.MoveNext())
                {
                    var value = iterator.Current;
                    // forbidden is an IEnumerable, so this resolves to the Exists extension below
                    // with a Func predicate.
                    if (!forbidden.Exists(delegate(TInput blockedValue) { return func.Invoke(blockedValue, value); }))
                    {
                        yield return value;
                    }
                }
            }
        }

        /// <param name="predicate">function that takes an item and returns true/false</param>
        public static bool Exists<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
        {
            // Stops at the first match, so the predicate never sees later items; an empty sequence
            // gives false.
            foreach (T value in enumerable)
            {
                if (predicate.Invoke(value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each item is cast to T, so an item of another type throws InvalidCastException; an empty
        /// sequence gives default(T).
        /// </summary>
        public static T FirstOrDefault<T>(this IEnumerable enumerable)
        {
            // Get the enumerator first, because IEnumerable doesn't allow reset
            IEnumerator enumerator = enumerable.GetEnumerator();
            if (enumerator.MoveNext())
            {
                return (T)enumerator.Current;
            }

            return default(T);
        }

        public static T FirstOrDefault<T>(this IEnumerable enumerable, Func<T, bool> predicate)
        {
            // foreach casts every visited item to T, so a mismatched item before the first match
            // throws.
            foreach (T value in enumerable)
            {
                if (predicate.Invoke(value))
                {
                    return value;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Unlike default(T), null here tells the caller that there was no item, even when the
        /// first item is the struct's zero value. A null sequence also gives null.
        /// </summary>
        public static T? FirstOrNull<T>(this IEnumerable<T> enumerable) where T : struct 
        {
            if (enumerable == null)
            {
                return null;
            }

            // Get the enumerator first, because IEnumerable doesn't allow reset
            var enumerator = enumerable.GetEnumerator();
            if (enumerator.MoveNext())
            {
                return enumerator.Current;
            }
            return null;
        }

        /// <summary>
        /// Returns the first match, or null when the sequence is null or nothing matches.
        /// </summary>
        public static T? FirstOrNull<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate) where T : struct
        {
            if (enumerable != null)
            {
                foreach (T value in enumerable)
                {
                    if (predicate.Invoke(value))
                    {
                        return value;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The non-generic overload casts each item to T as it goes, so a mismatched item throws at
        /// that point after earlier actions have already run.
        /// </summary>
        public static void ForEach<T>(this IEnumerable source, Action<T> action)
        {
            foreach (T value in source)
            {
                action.Invoke(value);
            }
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T value in source)
            {
                action.Invoke(value);
            }
        }

        /// <summary>
        /// The index passed to action counts from zero in enumeration order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            int index = 0;
            foreach (T value in source)
            {
                action.Invoke(value, index);
                index++;
            }
        }

        /// <summary>
        /// Enumerates without acting on the items, which forces any deferred work or side effects
        /// inside the sequence to run.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source)
        {
            foreach (T value in source)
            {
                //empty...
            }
        }

        /// <summary>
        /// This simply tries to get the value for the given key, and if it doesn't exist it just returns the default(TValue)...
        /// </summary>
        public static TValue GetValueOrDefault<Tkey, TValue>(this IDictionary<Tkey, TValue> dict, Tkey key)
        {
            // A single TryGetValue lookup serves both the existence test and the read.
            TValue value;
            if (dict.TryGetValue(key, out value))
            {
                return value;
            }
            return default(TValue);
        }

        /// <summary>
        /// Uses a "Predicate" to find the index of the item...
        /// </summary>
        public static int IndexOf<T>(this IEnumerable enumerable, Func<T, bool> func)
        {
            // Zero-based position of the first match, or -1 when none matches; each item is cast
            // to T on the way.
            int index = 0;
            foreach (T value in enumerable)
            {
                if (func.Invoke(value))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Uses a "Predicate" to find the index of the item...
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> enumerable, Func<T, bool> func)
        {
            // Zero-based position of the first match, or -1 when none matches, including for an
            // empty sequence.
            int index = 0;
            foreach (T value in enumerable)
            {
                if (func.Invoke(value))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// The items in an observable collection (a new one; null gives an empty one).
        /// </summary>
        public static ObservableCollection<T> AsObservableCollection<T>(this IEnumerable<T> items)
        {
            return items == null ? new ObservableCollection<T>() : new ObservableCollection<T>(items);
        }

        /// <summary>
        /// Returns true if null or Count == 0, otherwise false.
        /// </summary>
        public static bool IsNullOrEmpty<TKey, TValue>(this IDictionary<TKey, TValue> dict)
        {
            return (dict == null || dict.Count == 0);
        }

        /// <summary>
        /// Returns true if the sequence is null or has no item.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            // Any() reads at most one item, so an unbounded or lazy sequence is not walked in
            // full.
            return items == null || !items.Any();
        }

        /// <summary>
        /// Only the first item is read: a sequence with any item, even a null or zero one, is not empty.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable enumerable)
        {
            // The type argument plays no part in the check, so callers must name it explicitly.
            if (enumerable == null)
            {
                return true;
            }

            return !enumerable.GetEnumerator().MoveNext();
        }

        /// <summary>
        /// Reads Count directly instead of enumerating.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this Queue<T> queue)
        {
            return (queue == null || queue.Count == 0);
        }

        /// <summary>
        /// Walks the whole sequence, replacing the result on every match, so the last match wins;
        /// no match gives null.
        /// </summary>
        public static T? LastOrNull<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate) where T : struct
        {
            T? result = null;
            foreach (T value in enumerable)
            {
                if (predicate.Invoke(value))
                {
                    result = value;
                }
            }
            return result;
        }

        /// <summary>
        /// This version returns the object itself, which is the "max" object in the collection, based on the given selection func applied to each object in the list...
        /// </summary>
        public static T MaxOrDefault<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : IComparable<TKey>
        {
            // bFound, not maxValue, marks that a candidate exists, because default(TKey) could be
            // a real key value.
            T maxItem = default(T);
            TKey maxValue = default(TKey);
            bool bFound = false;

            if (enumerable != null)
            {
                foreach (T item in enumerable)
                {
                    // Null items are skipped and never reach the selector, so a sequence of only
                    // nulls gives default(T).
                    if (item != null)
                    {
                        TKey currentValue = selector.Invoke(item);

                        // The comparison is strictly greater, so on a tie the earlier item is
                        // kept: lengths of "ab","cd","x" give "ab".
                        if (!bFound ||
                            (item != null && currentValue.CompareTo(maxValue) > 0))
                        {
                            bFound = true;
                            maxItem = item;
                            maxValue = currentValue;
                        }
                    }
                }
            }

            return maxItem;
        }

        /// <summary>
        /// This version returns the key value of the max item in the collection, which is the selection func applied to the max object in the collection...
        /// </summary>
        public static TKey MaxKeyOrDefault<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : IComparable<TKey>
        {
            // Runs the selector again on the chosen item to get its key; an empty or all-null
            // sequence gives default(TKey).
            T maxItem = enumerable.MaxOrDefault(selector);
            if (maxItem != null)
            {
                return selector.Invoke(maxItem);
            }
            return default(TKey);
        }

        /// <summary>
        /// T is a struct, so every item counts; null is returned only for a null or empty sequence.
        /// </summary>
        public static T? MaxOrNull<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where T : struct
                                                                                                    where TKey : IComparable<TKey>
        {
            T? maxItem = null;
            TKey maxValue = default(TKey);

            if (enumerable != null)
            {
                foreach (T item in enumerable)
                {
                    TKey currentValue = selector.Invoke(item);

                    // maxItem being null marks the first item, which is taken without comparing
                    // against default(TKey).
                    if (maxItem == null || currentValue.CompareTo(maxValue) > 0)
                    {
                        maxItem = item;
                        maxValue = currentValue;
                    }
                }
            }

            return maxItem;
        }

        /// <summary>
        /// This version returns the key value of the max item in the collection, which is the selection func applied to the max object in the collection...
        /// </summary>
        public static TKey? MaxKeyOrNull<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : struct, IComparable<TKey>
        {
            // Returns the largest key itself rather than the item. Null items are skipped, and
            // null means no item was seen.
            T maxItem = default(T);
            TKey? maxValue = null;

            if (enumerable != null)
            {
                foreach (T item in enumerable)
                {
                    if (item != null)
                    {
                        TKey currentValue = selector.Invoke(item);

                        // Strictly greater, so equal keys keep the value already held.
                        if (!maxValue.HasValue || currentValue.CompareTo(maxValue.Value) > 0)
                        {
                            maxItem = item;
                            maxValue = currentValue;
                        }
                    }
                }
            }

            return maxValue;
        }

        /// <summary>
        /// This version returns the object itself, which is the "min" object in the collection, based on the given selection func applied to each object in the list...
        /// </summary>
        public static T MinOrDefault<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : IComparable<TKey>
        {
            // Mirrors MaxOrDefault with a strict less-than test, so on a tie the earlier item is
            // kept and null items are skipped.
            T minItem = default(T);
            TKey minValue = default(TKey);
            bool bFound = false;

            if (enumerable != null)
            {
                foreach (T item in enumerable)
                {
                    if (item != null)
                    {
                        TKey currentValue = selector.Invoke(item);

                        if (!bFound ||
                            (item != null && currentValue.CompareTo(minValue) < 0))
                        {
                            bFound = true;
                            minItem = item;
                            minValue = currentValue;
                        }
                    }
                }
            }

            return minItem;
        }

        /// <summary>
        /// This version returns the key value of the min item in the collection, which is the selection func applied to the min object in the collection...
        /// </summary>
        public static TKey MinKeyOrDefault<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : IComparable<TKey>
        {
            // Runs the selector again on the chosen item; an empty or all-null sequence gives
            // default(TKey).
            T minItem = enumerable.MinOrDefault(selector);
            if (minItem != null)
            {
                return selector.Invoke(minItem);
            }
            return default(TKey);
        }

        /// <summary>
        /// For structs every item counts; the first item is taken without comparison and later ties
        /// keep it.
        /// </summary>
        public static T? MinOrNull<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where T : struct
                                                                                                    where TKey : IComparable<TKey>
        {
            T? minItem = null;
            TKey minValue = default(TKey);

            if (enumerable != null)
            {
                foreach (T item in enumerable)
                {
                    TKey currentValue = selector.Invoke(item);

                    if (minItem == null || currentValue.CompareTo(minValue) < 0)
                    {
                        minItem = item;
                        minValue = currentValue;
                    }
                }
            }

            return minItem;
        }

        /// <summary>
        /// This version returns the key value of the min item in the collection, which is the selection func applied to the min object in the collection...
        /// </summary>
        public static TKey? MinKeyOrNull<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector) where TKey : struct, IComparable<TKey>
        {
            // Returns the smallest key, or null when the sequence is null or has no non-null item.
            T minItem = default(T);
            TKey? minValue = null;

            if (enumerable != null)
            {
                foreach (T item in enumerable)
                {
                    if (item != null)
                    {
                        TKey currentValue = selector.Invoke(item);

                        if (!minValue.HasValue || currentValue.CompareTo(minValue.Value) < 0)
                        {
                            minItem = item;
                            minValue = currentValue;
                        }
                    }
                }
            }

            return minValue;
        }

        public static IEnumerable<T> NullToEmpty<T>(this IEnumerable<T> source)
        {
            // Returns the same instance when source is not null, so no copy is made.
            return (source ?? Enumerable.Empty<T>());
        }

        /// <summary>
        /// Sorts the items themselves by the given delegate through ComparisonToComparer;
        /// Enumerable.OrderBy is stable, so items that compare equal keep their source order.
        /// </summary>
        public static IOrderedEnumerable<T> OrderBy<T>(this IEnumerable<T> source, Comparison<T> comparison)
        {
            return source.OrderBy((input) => input, new ComparisonToComparer<T>(comparison));
        }

        public static IOrderedEnumerable<T> OrderBy<T>(this IEnumerable<T> source)
        {
            // Sorts items by themselves with the default comparer of T.
            return source.OrderBy((input) => input);
        }

        public static IOrderedEnumerable<T> OrderByDescending<T>(this IEnumerable<T> source)
        {
            return source.OrderByDescending((input) => input);
        }

        public static IOrderedEnumerable<T> OrderByDescending<T>(this IEnumerable<T> source, Comparison<T> comparison)
        {
            return source.OrderByDescending((input) => input, new ComparisonToComparer<T>(comparison));
        }

        /// <summary>
        /// Tests first and then chooses assignment or Add, so an existing key is replaced rather
        /// than throwing.
        /// </summary>
        public static void Overwrite(this Hashtable ht, object key, object value)
        {
            if (ht.ContainsKey(key))
            {
                ht[key] = value;
            }
            else
            {
                ht.Add(key, value);
            }
        }

        /// <summary>
        /// The non-generic IDictionary uses Contains for the key test.
        /// </summary>
        public static void Overwrite(this IDictionary dict, object key, object value)
        {
            if (dict.Contains(key))
            {
                dict[key] = value;
            }
            else
            {
                dict.Add(key, value);
            }
        }

        /// <summary>
        /// Replaces the value for an existing key, otherwise adds it; the dictionary AddRange above
        /// depends on this to let later pairs win.
        /// </summary>
        public static void Overwrite<Tkey, Tvalue>(this IDictionary<Tkey, Tvalue> dict, Tkey key, Tvalue value)
        {
            if (dict.ContainsKey(key))
            {
                dict[key] = value;
            }
            else
            {
                dict.Add(key, value);
            }
        }

        /// <summary>
        /// Pushes in source order, so the last item of source ends on top: [1,2,3] pops as 3,2,1.
        /// </summary>
        public static void PushRange<T>(this Stack<T> stack, IEnumerable<T> source)
        {
            foreach (T value in source)
            {
                stack.Push(value);
            }
        }

        /// <summary>
        /// Removes only the topmost item that compares equal to value, with equality meaning
        /// Comparer&lt;T&gt;.Default.Compare returns zero; the other items keep their order.
        /// </summary>
        public static void Remove<T>(this Stack<T> source, T value)
        {
            Func<T, T, int> comparisonFunc = System.Collections.Generic.Comparer<T>.Default.Compare;

            bool removed = false;
            Stack<T> copyStack = new Stack<T>();
            // Empties the stack into copyStack, which reverses the order for the moment.
            while (source.Count > 0)
            {
                T currentValue = source.Pop();
                if (!removed)
                {
                    // Once removed is true the test is skipped, so later equal items are kept.
                    if ((removed = comparisonFunc.Invoke(value, currentValue) == 0))
                    {
                        continue;
                    }
                }
                copyStack.Push(currentValue);
            }
            // Pushing back from copyStack reverses the order again: top-to-bottom [A,B,A] with A
            // removed ends as [B,A].
            while (copyStack.Count > 0)
            {
                source.Push(copyStack.Pop());
            }
        }

        /// <summary>
        /// Same pop-and-restore scheme as Remove, but every item matching func is dropped, and the
        /// remaining order is preserved.
        /// </summary>
        public static void RemoveAll<T>(this Stack<T> source, Func<T, bool> func)
        {
            Stack<T> copyStack = new Stack<T>();
            while (source.Count > 0)
            {
                T value = source.Pop();
                if (!func.Invoke(value))
                {
                    copyStack.Push(value);
                }
            }
            while (copyStack.Count > 0)
            {
                source.Push(copyStack.Pop());
            }
        }

        /// <summary>
        /// Null stands for both an empty sequence and more than one item; {5} gives 5, while {5,6}
        /// gives null and stops reading at the second item.
        /// </summary>
        public static T? SingleOrNull<T>(this IEnumerable<T> enumerable) where T : struct
        {
            T? foundValue = null;
            foreach (T value in enumerable)
            {
                if (foundValue.HasValue)
                {
                    return null;
                }
                foundValue = value;
            }
            return foundValue;
        }

        /// <summary>
        /// Counts only matching items, returning null as soon as a second match is seen or when
        /// none is found.
        /// </summary>
        public static T? SingleOrNull<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate) where T : struct
        {
            T? foundValue = null;
            foreach (T value in enumerable)
            {
                if (predicate.Invoke(value))
                {
                    if (foundValue.HasValue)
                    {
                        return null;
                    }
                    foundValue = value;
                }
            }
            return foundValue;
        }

        /// <summary>
        /// A length of -1 means through the end: a 5-item array from lStart 2 gives 3 items,
        /// indices 2 to 4.
        /// </summary>
        public static T[] Subarray<T>(this T[] source, long lStart = 0, long lLength = -1)
        {
            if (lLength == -1)
            {
                lLength = source.Length - lStart;
            }
            // The result has the requested length even when fewer items remain; lLength 10 from
            // lStart 2 on 5 items copies 3 and leaves 7 default slots.
            T[] result = new T[lLength];

            // Math.Min caps the copy at the items left after lStart, so Array.Copy never reads
            // past the end of source.
            Array.Copy(source, lStart, result, 0, Math.Min(source.Length - lStart, lLength));
            return result;
        }

        /// <summary>
        /// The sum of the time spans that the selector gives for each item (zero for none).
        /// </summary>
        public static TimeSpan Sum<T>(this IEnumerable<T> source, Func<T, TimeSpan> selector)
        {
            // Starting from TimeSpan.Zero gives zero for an empty source; TimeSpan addition throws
            // OverflowException if the total goes out of range.
            TimeSpan sum = TimeSpan.Zero;
            foreach (T item in source)
            {
                sum += selector(item);
            }
            return sum;
        }

        public static IOrderedEnumerable<T> ThenBy<T>(this IOrderedEnumerable<T> source)
        {
            // Adds a secondary ordering by the items themselves with the default comparer of T.
            return source.ThenBy((input) => input);
        }

        public static IOrderedEnumerable<T> ThenBy<T>(this IOrderedEnumerable<T> source, Comparison<T> comparison)
        {
            // Adds a secondary ordering through the given delegate, wrapped by
            // ComparisonToComparer.
            return source.ThenBy((input) => input, new ComparisonToComparer<T>(comparison));
        }

        public static IOrderedEnumerable<T> ThenByDescending<T>(this IOrderedEnumerable<T> source)
        {
            return source.ThenByDescending((input) => input);
        }

        public static IOrderedEnumerable<T> ThenByDescending<T>(this IOrderedEnumerable<T> source, Comparison<T> comparison)
        {
            return source.ThenByDescending((input) => input, new ComparisonToComparer<T>(comparison));
        }

        /// <summary>
        /// This just converts the name value collection to a bunch of key-value pairs...
        /// </summary>
        public static KeyValuePair<string, string[]>[] ToKeyValuePairs(this NameValueCollection source)
        {
            // One pair per distinct key, in collection order; GetValues gives all the values
            // stored under that key as an array.
            KeyValuePair<string, string[]>[] KeyValuePairList = new KeyValuePair<string, string[]>[source.Count];
            for (int index = 0; index < source.Count; index++)
            {
                KeyValuePairList[index] = (new KeyValuePair<string, string[]>(source.GetKey(index), source.GetValues(index)));
            }
            return KeyValuePairList;
        }

        public static Dictionary<string, string[]> ToDictionary(this NameValueCollection source)
        {
            // Goes through AsDictionary, so the result is always a new Dictionary here, since an
            // array is never one.
            return source.ToKeyValuePairs().AsDictionary();
        }

        public static Dictionary<TKey, TElement> ToDictionary<TKey, TElement>(this IDictionary source)
        {
            Dictionary<TKey, TElement> dict = new Dictionary<TKey, TElement>();

            // Each key and value is cast as it is added, so a mismatched type throws
            // InvalidCastException partway through, after earlier entries are in dict.
            foreach (object key in source.Keys)
            {
                dict.Add((TKey)key, (TElement)source[key]);
            }

            return dict;
        }

        /// <summary>
        /// This simply takes a old non-generic IDictionary and creates a wrapper around it to present in a generic format...
        /// </summary>
        public static IDictionary<TKey, TElement> ToGenericDictionaryWrapper<TKey, TElement>(this IDictionary source)
        {
            // Returns a live adapter, not a copy, so reads and writes go straight to source.
            return new NonGenericDictionaryWrapper<TKey, TElement>(source);
        }

        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
        {
            // Returns the same set when source already is one, so changes to the result also
            // change the caller's set.
            if (source is HashSet<T>)
            {
                return source as HashSet<T>;
            }
            return new HashSet<T>(source);
        }

        /// <summary>
        /// Returns the same list when source already is a List&lt;T&gt;. Otherwise OfType drops
        /// items that are not T, including nulls, instead of throwing.
        /// </summary>
        public static List<T> ToList<T>(this IEnumerable source)
        {
            if (source is List<T>)
            {
                return source as List<T>;
            }
            return source.OfType<T>().ToList();
        }

        /// <summary>
        /// The same List instance when the sequence already is one; otherwise a new List of its items.
        /// </summary>
        public static List<T> AsList<T>(this IEnumerable<T> source)
        {
            // New lists are filled with every item of source in order.
            return source as List<T> ?? new List<T>(source);
        }

        /// <summary>
        /// Yields chunks of chunkSize items, with a shorter last chunk: 5 items in chunks of 2 give
        /// [0,1],[2,3],[4].
        /// </summary>
        public static IEnumerable<IEnumerable<TSource>> Split<TSource>(this IEnumerable<TSource> source, int chunkSize)
        {
            int pos = 0;
            // Each chunk is a deferred Skip/Take over source, so source is read again from the
            // start for every chunk and for every pass over a chunk.
            while (source.Skip(pos).Any())
            {
                yield return source.Skip(pos).Take(chunkSize);
                pos += chunkSize;
            }
        }

        public static IEnumerable<T?> ToNullables<T>(this IEnumerable<T> source) where T : struct
        {
            // Lazily wraps every value; none of the results is null.
            return source.Select((value) => new T?(value));
        }

        public static IEnumerable<T> Where<T>(this IEnumerable source, Func<T, bool> func)
        {
            // Casts each item to T, so a mismatched item throws when it is reached.
            foreach (T value in source)
            {
                if (func.Invoke(value))
                {
                    yield return value;
                }
            }
        }

        /// <summary>
        /// Removes all null items from the list or queue
        /// </summary>
        public static IEnumerable<T> WithoutNulls<T>(this IEnumerable<T> source) where T : class
        {
            // A null source yields an empty sequence rather than throwing.
            if (source != null)
            {
                foreach (T value in source)
                {
                    if (value != null)
                    {
                        yield return value;
                    }
                }
            }
        }

        /// <summary>
        /// Wrapper to make the Concurrent Dictionary more like the Dictionary in its API
        /// </summary>
        /// <returns>True if element was added successfully, false otherwise</returns>
        public static bool Add<TKey, TElement>(this ConcurrentDictionary<TKey, TElement> source, TKey key, TElement element)
        {
            // Returns false rather than throwing when the key already exists, unlike
            // Dictionary.Add.
            return source.TryAdd(key, element);
        }

        /// <summary>
        /// Wrapper to make the Concurrent Dictionary alike the Dictionary in its API
        /// </summary>
        /// <returns>True if element was removed successfully, false otherwise</returns>
        public static bool Remove<TKey, TElement>(this ConcurrentDictionary<TKey, TElement> source, TKey key)
        {
            TElement element;
            // The removed value is discarded; false means the key was absent.
            return source.TryRemove(key, out element);
        }

        /// <summary>
        /// Adapts a Comparison delegate to a Comparer so the ordering overloads above can pass it
        /// to the LINQ methods that take an IComparer.
        /// </summary>
        public class ComparisonToComparer<T> : Comparer<T>
        {
            private Comparison<T> _comparisonDelegate;

            public ComparisonToComparer(Comparison<T> comparisonDelegate)
            {
                _comparisonDelegate = comparisonDelegate;
            }

            public override int Compare(T x, T y)
            {
                return _comparisonDelegate.Invoke(x, y);
            }
        }

        /// <summary>
        /// Presents a non-generic IDictionary as IDictionary&lt;TKey, TElement&gt;, casting keys
        /// and values to the generic types on each read.
        /// </summary>
        private class NonGenericDictionaryWrapper<TKey, TElement> : IDictionary<TKey, TElement>
        {
            private IDictionary _dictionary;

            public NonGenericDictionaryWrapper(IDictionary dictionary)
            {
                _dictionary = dictionary;
            }

            public void Add(TKey key, TElement value)
            {
                _dictionary.Add(key, value);
            }

            public bool ContainsKey(TKey key)
            {
                // The non-generic dictionary's Contains checks keys, matching the generic
                // ContainsKey.
                return _dictionary.Contains(key);
            }

            public ICollection<TKey> Keys
            {
                get
                {
                    // Cast and AsReadOnly build a snapshot, so the returned collection does not
                    // track later changes, and a key of the wrong type throws here.
                    return _dictionary.Keys.Cast<TKey>().AsReadOnly();
                }
            }

            public bool Remove(TKey key)
            {
                // Contains is checked first because the non-generic Remove returns nothing, so the
                // result has to come from this check.
                bool exists = _dictionary.Contains(key);
                if (exists)
                {
                    _dictionary.Remove(key);
                }
                return exists;
            }

            public bool TryGetValue(TKey key, out TElement value)
            {
                // Sets value before the lookup so the out parameter holds default(TElement) on a
                // miss.
                value = default(TElement);
                if (_dictionary.Contains(key))
                {
                    value = (TElement)_dictionary[key];
                    return true;
                }

                return false;
            }

            public ICollection<TElement> Values
            {
                get
                {
                    // A snapshot of the values, cast to TElement when the property is read.
                    return _dictionary.Values.Cast<TElement>().AsReadOnly();
                }
            }

            public TElement this[TKey key]
            {
                get
                {
                    return (TElement)_dictionary[key];
                }
                set
                {
                    _dictionary[key] = value;
                }
            }

            public void Add(KeyValuePair<TKey, TElement> item)
            {
                _dictionary.Add(item.Key, item.Value);
            }

            public void Clear()
            {
                _dictionary.Clear();
            }

            public bool Contains(KeyValuePair<TKey, TElement> item)
            {
                TElement value;
                // A pair counts as contained only when its key exists and the stored value equals
                // the given one under the default equality comparer.
                return TryGetValue(item.Key, out value) && EqualityComparer<TElement>.Default.Equals(value, item.Value);
            }

            public void CopyTo(KeyValuePair<TKey, TElement>[] array, int arrayIndex)
            {
                // Writes pairs one after another from arrayIndex, in the order of the wrapped
                // dictionary's keys.
                foreach (KeyValuePair<TKey, TElement> pair in this)
                {
                    array[arrayIndex++] = pair;
                }
            }

            public int Count
            {
                get
                {
                    return _dictionary.Count;
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            public bool Remove(KeyValuePair<TKey, TElement> item)
            {
                // Removes the key only when the value also matches, so a pair with a stale value
                // leaves the entry in place.
                return Contains(item) && Remove(item.Key);
            }

            public IEnumerator<KeyValuePair<TKey, TElement>> GetEnumerator()
            {
                // Looks up and casts each value per key while enumerating, so the pairs reflect
                // the wrapped dictionary at that moment.
                foreach (TKey key in this._dictionary.Keys)
                {
                    yield return new KeyValuePair<TKey, TElement>(key, (TElement)this._dictionary[key]);
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }

    }
}
