/*
 * Splits grid search text into lowercase terms and keeps them in static fields shared by every
 * caller, along with a cache of terms already converted to member types. Parse resets the word
 * list, Split chooses plain or quoted splitting, and GenerateSearchValueInfos turns the distinct
 * terms into SearchValueInfo objects that the getters serve until the next Parse. The conversion
 * cache survives Parse and is emptied only by ClearSearchValuesParsedToTypes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    internal static class SearchTextParser
    {
        private static List<string> values;
        private static readonly char[] DelimiterChars = new char[] { ' ', '"' };
        private static bool containsQuotation = false;
        private static List<SearchValueInfo> searchValueInfos;
        private static Dictionary<string, Dictionary<Type, object>> searchValuesParsedToTypes = new Dictionary<string, Dictionary<Type, object>>();

        internal static void Parse(string searchText)
        {
            values = new List<string>();
            // TrimEnd(null) strips trailing whitespace, so "abc  " and "abc" give the same terms.
            Split(searchText.ToLowerInvariant().TrimEnd(null));
        }

        private static void Split(string searchText)
        {
            var totalQuotes = searchText.Where(x => x == '\"').Count();
            // Phrases are built only when the count of quote marks is even and nonzero. With an
            // odd count, as in a "b c, every quote acts as a plain delimiter, giving a, b, c.
            containsQuotation = totalQuotes > 0 && totalQuotes % 2 == 0;
            if (!containsQuotation)
            {
                ParseSeparateValues(searchText, DelimiterChars);
            }
            else
            {
                ParseQuotationValues(searchText);
            }
            GenerateSearchValueInfos(values);
        }

        private static void ParseQuotationValues(string searchText)
        {
            // No delimiters are passed, so string.Split breaks on whitespace and the quote marks
            // stay attached to the words.
            ParseSeparateValues(searchText);
            var tempValues = new List<string>();
            bool stack = false;
            var stackPosition = -1;
            var itemIndex = -1;

            foreach (var item in values)
            {
                itemIndex++;
                if (item.StartsWith("\"") || (StartsWithSpecialCharacter(item) && HasInitialQuotationElement(item)))
                {
                    // The phrase range starts at the position of this opening word.
                    stackPosition = itemIndex;
                    stack = true;
                }
                if (!stack)
                {
                    tempValues.Add(item);
                }
                // Words inside an open phrase are held back until a word ending in a quote closes
                // it. They are then rejoined with spaces and stripped of quotes. For example, a "b
                // c" d splits into a, "b, c", d and becomes a, b c, d. Likewise -"x y" becomes -x
                // y, so SearchValueInfo still sees the sign. A lone "b" opens and closes at once
                // and becomes b.
                if (stack && item.EndsWith("\""))
                {
                    var stackValuesInQuotation = new StringBuilder();
                    for (int i = stackPosition; i < itemIndex; i++)
                    {
                        stackValuesInQuotation.Append(values[i] + " ");
                    }
                    stackValuesInQuotation.Append(item);
                    tempValues.Add(stackValuesInQuotation.Replace("\"", null).ToString());
                    stack = false;
                }
            }
            values = tempValues;
        }

        private static bool StartsWithSpecialCharacter(string item)
        {
            return TokenTypeHelper.IsCharToken(item.FirstOrDefault());
        }

        private static bool HasInitialQuotationElement(string item)
        {
            return item.Length > 1 && item.ElementAt(1) == '\"';
        }

        private static void ParseSeparateValues(string searchText, params char[] delimiters)
        {
            values = searchText.ToLowerInvariant().Split(delimiters, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static void GenerateSearchValueInfos(List<string> values)
        {
            searchValueInfos = new List<SearchValueInfo>();
            // Duplicates collapse first, and each term's index is its position in the distinct
            // list: a b a gives a at 0 and b at 1.
            var distinctValues = values.Distinct().ToList();
            foreach (var value in distinctValues)
            {
                searchValueInfos.Add(new SearchValueInfo(distinctValues.IndexOf(value), value));
            }
        }

        internal static int GetSearchValueInfoCount()
        {
            // Returns zero before the first Parse, while the list is still null.
            if (searchValueInfos != null)
            {
                return searchValueInfos.Count;
            }
            else
            {
                return 0;
            }
        }

        internal static List<SearchValueInfo> GetSearchValueInfos()
        {
            return searchValueInfos;
        }

        internal static SearchValueInfo GetCurrentSearchValueInfo(int index)
        {
            if (searchValueInfos != null)
            {
                // An index past the end yields the last term, or null when the list is empty.
                // Before any Parse, a fresh info with index -1 is returned.
                if (searchValueInfos.Count > index)
                {
                    return searchValueInfos[index];
                }
                else
                {
                    return searchValueInfos.LastOrDefault();
                }
            }
            else
            {
                return new SearchValueInfo(-1);
            }
        }

        internal static void SaveParsedValueForDataType(string searchValue, Type evaluatedMemberType, object convertedValue)
        {
            // The cache is keyed first by search term and then by member type; saving again for
            // the same pair overwrites the earlier value.
            if (!searchValuesParsedToTypes.ContainsKey(searchValue))
            {
                var dataTypeValue = new Dictionary<Type, object>();
                dataTypeValue.Add(evaluatedMemberType, convertedValue);
                searchValuesParsedToTypes.Add(searchValue, dataTypeValue);
            }
            else
            {
                var dataTypeValue = searchValuesParsedToTypes[searchValue];
                if (dataTypeValue.ContainsKey(evaluatedMemberType))
                {
                    dataTypeValue[evaluatedMemberType] = convertedValue;
                }
                else
                {
                    dataTypeValue.Add(evaluatedMemberType, convertedValue);
                }
            }
        }

        internal static object TryFindParsedValue(string searchValue, Type dataType)
        {
            if (searchValuesParsedToTypes.ContainsKey(searchValue))
            {
                var dataTypeValue = searchValuesParsedToTypes[searchValue];
                if (dataTypeValue.ContainsKey(dataType))
                {
                    return dataTypeValue[dataType];
                }
            }
            // Null means no entry, but it is also what comes back when null itself was stored.
            return null;
        }

        internal static void ClearSearchValuesParsedToTypes()
        {
            searchValuesParsedToTypes.Clear();
        }
    }
}
