/*
 * Turns a comma-separated sort expression into a JSON-style object that maps each field path,
 * rooted under Data, to 1 for ascending or -1 for descending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class CloudStorageSortingKeysBuilder
    {
        /// <summary>
        /// Example: "Name desc, Age" with tokens {Data: Item} and unwind field Steps gives
        /// {"Data.Item.Steps.__value.Name":-1, "Data.Item.Steps.__value.Age":1}; null or empty
        /// input gives an empty string, not {}.
        /// </summary>
        public string BuildSortingKeysFromExpression(string sortingKeys, Dictionary<string, string> memberInjectionTokens = null, string unwindField = null)
        {
            if (String.IsNullOrEmpty(sortingKeys))
            {
                return String.Empty;
            }

            var sBuilder = new StringBuilder();
            var rootPath = "Data"; // we always care about the Data object within a storage document
            string nestedPath;
            if (memberInjectionTokens != null)
            {
                if (memberInjectionTokens.TryGetValue(rootPath, out nestedPath))
                {
                    rootPath = rootPath + "." + nestedPath;
                }
            }

            if (!String.IsNullOrEmpty(unwindField))
            {
                rootPath = rootPath + "." + unwindField + ".__value";
            }

            // Empty entries are dropped, so a trailing comma adds nothing; input holding only
            // blank keys yields {}.
            var keys = sortingKeys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var isFirstKey = true;
            sBuilder.Append("{");
            for (int i = 0; i < keys.Length; i++)
            {
                var keyElements = keys[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (keyElements.Length == 0 || String.IsNullOrWhiteSpace(keyElements[0]))
                {
                    // skipping invalid sorting keys
                    continue;
                }

                var isAsc = true;
                // Only the exact lowercase word desc flips the order; any other or missing second
                // word means ascending, and further words are ignored.
                if (keyElements.Length > 1 && keyElements[1] == "desc")
                {
                    isAsc = false;
                }

                if (!isFirstKey)
                {
                    sBuilder.Append(", ");
                }

                sBuilder.Append("\"" + rootPath + "." + keyElements[0] + "\":" + (isAsc ? "1" : "-1"));
                isFirstKey = false;
            }

            sBuilder.Append("}");
            return sBuilder.ToString();
        }
    }
}
