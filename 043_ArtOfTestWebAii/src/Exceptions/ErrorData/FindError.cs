using System;
using System.Text;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Exceptions.ErrorData
{
    /// <summary>
    /// What a failed find looked for (its find parameters), where it started, and the log of the
    /// search.
    /// </summary>
    [Serializable]
    public class FindError
    {
        public FindError(FindParam[] findParams, Element searchRoot, string searchLog)
        {
            FindParams = findParams;
            SearchRootDescription = searchRoot == null ? "(no DOM)" : searchRoot.ToString();
            SearchLog = searchLog ?? string.Empty;
        }

        public FindParam[] FindParams { get; private set; }

        public string SearchRootDescription { get; private set; }

        public string SearchLog { get; private set; }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            text.AppendFormat("Element not found starting at '{0}'.", SearchRootDescription);
            foreach (FindParam p in FindParams ?? new FindParam[0])
            {
                text.AppendLine();
                text.Append("Find: ").Append(p.ToExpression());
            }
            if (SearchLog.Length > 0)
            {
                text.AppendLine();
                text.Append(SearchLog);
            }
            return text.ToString();
        }
    }
}
